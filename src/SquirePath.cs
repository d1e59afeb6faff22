/*
 * Slides the object XaxisDistance along X and back, repeating, over CompletionTime seconds each
 * way, and names Rotate as the completion callback for a 0.3-second -90 degree Y turn.
 */
using UnityEngine;

public class SquirePath : MonoBehaviour {
	public float XaxisDistance;
	public float ZaxisDistance;
	public int CompletionTime;
	// Use this for initialization
	void Start () {
		
		iTween.MoveAdd(this.gameObject, iTween.Hash("x", XaxisDistance, "easeType", "linear","loopType","pingpong","time",CompletionTime,"oncomplete","Rotate"));
		
	}
	void Rotate()
	{
		iTween.RotateAdd(this.gameObject, iTween.Hash("x", 0,"y", -90f,"z", 0, "easeType", "linear","loopType","once","time", 0.3f));
	}
	// Update is called once per frame
	void Update () {
	}
}
