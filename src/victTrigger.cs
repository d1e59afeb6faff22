/*
 * Handles a diamond pickup. While the magnet is on, it pulls the diamond toward a player within 7
 * units. Contact with a Player or BallMove object then shows a points popup under the panel, hides
 * the diamond and spawns a pickup effect above the player. One second later the diamond adds
 * itself to the count and is destroyed.
 */
using UnityEngine;

public class victTrigger : MonoBehaviour {
	GameObject totalCoins;
	GameObject animatedCoin;
	GameObject popUpScoreHUD;
	GameObject popUpLabel;
	GameObject panel;
    Transform Player;
	string playerTag = "Player";
    int[] posArray = new int[]{ 300, 400, 500 };
    static int posIndex = 0;
	// Use this for initialization
	void Start () {

		totalCoins = GameObject.FindGameObjectWithTag ("coinLabel");
		panel = GameObject.FindGameObjectWithTag ("panel");
        Player = GameObject.FindWithTag("Player").transform;
    }
	
	// Update is called once per frame
	void Update () {
        if(GameConstants.magnet && Vector3.Distance(transform.position, Player.position) < 7f) {
            // MoveTowards at 50 units per second never overshoots the player's position.
            transform.position = Vector3.MoveTowards(transform.position, Player.position, Time.deltaTime * 50f);
        }
	}

	public void OnTriggerEnter(Collider col){
		if ((col.gameObject.tag.Equals (playerTag)) || (col.gameObject.tag.Equals ("BallMove"))) {
				popUpScoreHUD =  (GameObject)Instantiate (Resources.Load ("Prefabs/PointsDialog"));
				popUpScoreHUD.transform.parent = panel.transform;
			// Turning the collider off keeps one diamond from being counted twice during the
			// one-second delay.
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			// Only y is a local value taken from posArray; x and z copy the popup's world position
			// into local space.
			popUpScoreHUD.transform.localPosition = new Vector3 (popUpScoreHUD.transform.position.x, posArray[posIndex], popUpScoreHUD.transform.position.z);
			popUpScoreHUD.transform.localScale = new Vector3 (1f, 1f, 1f);
            // posIndex is static, so all diamonds' popups cycle through the heights 300, 400 and 500.
            // The fourth pickup wraps back to 300.
            posIndex++;
            if(posIndex == posArray.Length) {
                posIndex = 0;
            }
			gameObject.GetComponent<SpriteRenderer>().enabled = false;
			GameObject player = GameObject.FindGameObjectWithTag ("Player");
			GameObject star   = (GameObject)Instantiate(Resources.Load("Prefabs/PickupDiamond"));
			star.transform.position = new Vector3(player.transform.position.x,player.transform.position.y+2f,player.transform.position.z+0.2f);
			Invoke ("dest", 1f);
		}
		
	}

	public void dest(){
		// The count rises only when dest runs, one second after the pickup.
		GameConstants.Diamondspick += 1;
		Debug.Log ("Diamond Picker" + GameConstants.Diamondspick);
		Destroy (gameObject);
	}
	
}
