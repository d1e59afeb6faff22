/*
 * Attaches to a GameObject, but its empty Start and Update do nothing.
 */
using UnityEngine;

public class MiniMapCam : MonoBehaviour {
	
	void Start () {
	
	}
	void Update () {
	
	}
}
