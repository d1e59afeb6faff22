using UnityEngine;

public class textureReplacer : MonoBehaviour {
	public Material[] Mats;
	int i;
	float time = 0;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		time -= Time.deltaTime;
		// Time starts at 0, so the first material is applied on the first frame, then one more
		// each second.
		if (time <0) {
			time = 1;
			gameObject.GetComponent<MeshRenderer>().material = Mats[i];
						i++;
						// Mats needs at least three entries. After the third, the component
						// disables itself.
						if (i == 3) {
								gameObject.GetComponent<textureReplacer>().enabled = false;
						}
		}

	}
}
