using UnityEngine;

public class RandomePath : MonoBehaviour {
	public int time=5;
	// Use this for initialization
	void Start () {
		
		iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath("path1"), "time", 5f,"easeType", "linear", "loopType","pingpong","oncomplete","Rotate180"));
		
	}
	void Rotate180()
	{
		// RotateBy counts in full turns, so 0.5 on y is a 180 degree turn over 2 seconds.
		iTween.RotateBy(this.gameObject, iTween.Hash("x", 0,"y", 0.5f,"z", 0, "easeType", "linear","loopType","once","time", 2f));
	}
	// Update is called once per frame
	void Update () {
		
	}
}
