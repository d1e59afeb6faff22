using UnityEngine;

public class ControllerScript : MonoBehaviour {
	// Top speed and stamina of each dog, by the number that the dog menu saves.
	static float[] DogSpeed = { 5f, 5.5f, 6f };
	static float[] DogStamina = { 1f, 1.05f, 1.1f };

	public static int getPlayer () {
		return PlayerPrefs.GetInt ("Player", 0);
	}

	public static float GetDogSpeed (int dog) {
		return DogSpeed [dog];
	}

	public static float GetDogStamina (int dog) {
		return DogStamina [dog];
	}

	public static bool isSoundOn () {
		return PlayerPrefs.GetInt ("Sound", 1) == 1;
	}
}
