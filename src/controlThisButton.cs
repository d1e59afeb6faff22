using UnityEngine;

public class controlThisButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Level 24 is the last level; LevelNumber is read only once, at Start.
		if(GameConstants.LevelNumber == 24)
		{
			gameObject.SetActive (false);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
