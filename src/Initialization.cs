using UnityEngine;

public class Initialization : MonoBehaviour {
	// The ring course: its first child holds the rings in passing order.
	public GameObject Level;
	public static Initialization Share;

	void Awake () {
		if (Share == null) {
			Share = this;
		}
	}
}
