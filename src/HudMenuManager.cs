/*
 * Each UpdateRingStatus call adds one to the shared ring count and shows the new total on
 * RingLabel.
 */
using UnityEngine;

public class HudMenuManager : MonoBehaviour {
	public UILabel RingLabel;
	public static HudMenuManager Share;

	void Awake () {
		if (Share == null) {
			Share = this;
		}
	}

	public void UpdateRingStatus () {
		GameConstants.CurrentRing++;
		RingLabel.text = GameConstants.CurrentRing.ToString ();
	}
}
