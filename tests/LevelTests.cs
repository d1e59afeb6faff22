using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class LevelTests {
	static Transform Player => PlayerController.Share.transform;

	static void RunTo (float z) {
		while (Player.position.z < z) Scene.Wait (0.02f);
	}

	static StringWriter Console () {
		var output = new StringWriter ();
		System.Console.SetOut (output);
		return output;
	}

	[Theory]
	[InlineData (1, GameConstants.GameState.STRIGHTMOVE)]
	[InlineData (3, GameConstants.GameState.START)]
	public void LevelStartPlacesThePlayerAndStartsPlayAfterTheOverview (int level, GameConstants.GameState play) {
		PlayerPrefs.SetInt ("Player", 2);
		Scene.Load (level);
		Scene.Wait (1);
		PlayerPrefs.SetInt ("Player", 0);
		Assert.Equal (GameConstants.GameState.OVERVIEW, GameConstants.state);
		Assert.Equal ((2f, 0f, 5f), (Player.position.x, Player.position.y, Player.position.z));
		Assert.Equal ((6f, 1.1f), (PlayerController.Share.maxSpeed, PlayerController.Share.maxStamina));
		Assert.Equal (5f / 6, HudManager.Share.speedSlider.value, 3);
		Assert.Equal (1f / 1.1f, HudManager.Share.staminaSlider.value, 3);
		Scene.Wait (1.1f);
		Assert.Equal (play, GameConstants.state);
		Assert.True (PlayerController.Share.AnimatorPlayer.GetCurrentAnimatorStateInfo (0).IsName ("Run"));
		Assert.True (Player.position.z > 5);
	}
}
