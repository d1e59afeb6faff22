using UnityEngine;

public class controllEffe : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Exact name match checked once; renaming MenuScene means the effect stays visible there.
		if(Application.loadedLevelName == "MenuScene"){
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
