using UnityEngine;

public class Pointer : MonoBehaviour {

	GameObject LevelPosition;
	// Use this for initialization
	void Start () {
		LevelPosition=Initialization.Share.Level;
	}
	
	// Update is called once per frame
	void Update () {
		// Aims every frame at the first grandchild of Level, which is always the next ring to
		// pass.
		transform.LookAt(LevelPosition.transform.GetChild (0).transform.GetChild (0));
	}
}
