using UnityEngine;

public class TrailRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// iTween RotateBy counts whole turns, so 0.5 swings half a turn on y and back, forever.
		iTween.RotateBy(gameObject, iTween.Hash("y", 0.5, "easeType", "linear", "loopType", "pingpong"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
