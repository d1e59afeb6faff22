/*
 * Moves the object around an endless chain of iTween paths linked by oncomplete callbacks: path1
 * for 5 seconds, a quarter turn, path2, a half turn, then path1 again.
 */
using UnityEngine;

public class ThreeNodePath : MonoBehaviour {

	// Use this for initialization
	void Start () {
		FirstMove();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void FirstMove()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath("path1"), "time", 5f,"easeType", "linear", "loopType","once","oncomplete","Rotate90"));
	}
	
	void SecondMove()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath("path2"), "time", 5f,"easeType", "linear", "loopType","once","oncomplete","Rotate180"));
	}
	
	void ThirdMove()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("path", iTweenPath.GetPath("path3"), "time", 5f,"easeType", "linear", "loopType","once","oncomplete","Rotate90"));
	}
	
	void Rotate180()
	{
		// RotateBy counts in full turns, so y 0.5 is 180 degrees; finishing restarts the cycle at
		// FirstMove.
		iTween.RotateBy(this.gameObject, iTween.Hash("x", 0,"y", 0.5f,"z", 0,"easeType", "linear","loopType","once", "time", 0.3f,"oncomplete","FirstMove"));
	}
	void Rotate90()
	{
		iTween.RotateBy(this.gameObject, iTween.Hash("x", 0,"y", 0.25f,"z", 0,"easeType", "linear","loopType","once", "time", 0.3f,"oncomplete","SecondMove"));
	}
}
