/*
 * Holds HUD objects and handles the run buttons, which set PlayerController's FastRun and SlowRun
 * as opposites. Share stays the first instance to Awake until that one is destroyed. The fast
 * button also ends the TUTORIAL_1 pause, restoring timeScale 1 and going on to the slow-run
 * prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudManager : MonoBehaviour {
	public GameObject JumpInstruction;
	public GameObject ExcelntLable;
	public Slider speedSlider;
	public Slider staminaSlider;
	public static HudManager Share;

	void Awake () {
		if (Share == null) {
			Share = this;
		}
	}

	public void FastRunNguiOnClick () {
		PlayerController.Share.FastRun = true;
		PlayerController.Share.SlowRun = false;
		if (GameConstants.state == GameConstants.GameState.TUTORIAL_1) {
			Time.timeScale = 1;
			GameConstants.state = GameConstants.GameState.STRIGHTMOVE;
			tutorialMenu.Share.RunFastmsg.SetActive (false);
			tutorialMenu.Share.SlowRunAlert ();
		}
	}

	public void SlowRunNguiOnClick () {
		PlayerController.Share.SlowRun = true;
		PlayerController.Share.FastRun = false;
		tutorialMenu.Share.RunSlowmsg.SetActive (false);
	}
}
