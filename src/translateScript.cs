using UnityEngine;

public class translateScript : MonoBehaviour {
	public GameObject enviorment;
	float time = 350;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Waits for the environment clone, then moves forward 1 unit/s for 350 s of scaled time
		// before stopping.
		if (!enviorment) {
						enviorment = GameObject.Find ("Enviormnet selection(Clone)");
				} else{
					if (time > 0) {
						transform.Translate (Vector3.forward * Time.deltaTime);
						time -= Time.deltaTime;
					} 
				}
	}
}
