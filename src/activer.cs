using UnityEngine;

public class activer : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Invoked by name string, so renaming activate breaks the blinking.
        InvokeRepeating("activate", 2.0f, 1.0f);
    }

    private void activate()
    {
        // Requires a SpriteRenderer on this object.
        GetComponent<SpriteRenderer>().enabled = !GetComponent<SpriteRenderer>().enabled;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
