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
}
