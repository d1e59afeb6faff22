/*
 * Reacts when the player enters this ring's trigger: if the ring's name matches the level's
 * expected ring, it plays a sound, spawns a blue firework at the player, updates the HUD and
 * destroys itself.
 */
using UnityEngine;

public class Rings : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="Player")
		{
				// The expected ring is the first child of the level's first child; entering any
				// other ring does nothing.
				string strRingName=Initialization.Share.Level.transform.GetChild(0).transform.GetChild(0).name;
				if(strRingName==transform.name)
				{
					SoundEffectManager.instance.PlayRingSound();

					GameObject player;
					player = GameObject.FindGameObjectWithTag("Player");

					GameObject Fire;
					Fire = Instantiate (Resources.Load ("Effects/FireworkBlue")) as GameObject;
					Fire.transform.position = new Vector3 (player.transform.position.x, player.transform.position.y, player.transform.position.z);

					HudMenuManager.Share.UpdateRingStatus();
					Destroy(this.gameObject);
					Debug.Log("////////////////////////////////////GameConstants.CurrentObj............"+GameConstants.CurrentRing);
				}
		}
	}
}
