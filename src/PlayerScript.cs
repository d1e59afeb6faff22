using UnityEngine;

public class PlayerScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other)
	{
		// Only objects tagged EnemyCar are reported. Other trigger contacts are ignored.
		if(other.tag=="EnemyCar")
		{
			Debug.Log("////////////////////////////////////Collision............");
		}
	}
}
