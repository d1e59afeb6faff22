using UnityEngine;

public class SimpleDestroy : MonoBehaviour {
	public UILabel TotalCoins;
	int coins = 1;

	/// <summary>
	/// The label shows the diamond total at Awake only. Later pickups don't refresh it.
	/// </summary>
	void Awake () {
		TotalCoins.text = GameConstants.Diamondspick.ToString ();

	}
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Destroying()
	{
		Destroy( gameObject );
	}
}
