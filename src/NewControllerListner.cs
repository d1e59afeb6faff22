/*
 * Holds inspector-set driving fields; at start it only clears ReverseCheck and logs it, leaving
 * the other fields unused here.
 */
using UnityEngine;
using UnityEngine.UI;


public class NewControllerListner : MonoBehaviour {


	GameObject Car;
	public bool BreakCheck;
	public bool ReverseCheck;
	public GameObject Forword;
	public GameObject Backword;
	public string axisName = "Vertical";
	public string axisNameHorizontal="Horizontal";
	public float responseSpeed  = 3.0f;


	void OnEnable ()
	{

	}


	void Start () {
		// Overrides any inspector value, so reversing always starts off.
		ReverseCheck = false;

		Debug.Log ("////////////////////***ReverseCheck  "+ReverseCheck);
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if (BreakCheck) {
		}
	}
}
