/*
 * xUnit tests that play levels through Scene: each loads one, steps 0.02-second frames with
 * Scene.Wait or RunTo, sets input or PlayerController fields, and checks the shared statics,
 * positions and animator states. GameConstants, Input, PlayerPrefs, Time and the engine's object
 * list are static and outlive every test, so tests run one at a time and several put back a flag
 * they change. Level 3 reaches START right after its overview, while levels 1 and 2 stop for
 * tutorial steps.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Assets.Plugins.SmartLevelsMap.Scripts;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	static Transform Player => PlayerController.Share.transform;
	static PlayerController Pc => PlayerController.Share;
	/// <summary>
	/// Compares with the state left by the animator's last Step, which runs after each frame's
	/// Update; a disabled Animator is not stepped, so its state stays.
	/// </summary>
	static bool Dog (string state) => Pc.AnimatorPlayer.GetCurrentAnimatorStateInfo (0).IsName (state);
	static bool Rider (string state) => Pc.RiderAnimator.GetCurrentAnimatorStateInfo (0).IsName (state);

	/// <summary>
	/// Steps one frame at a time, so it never returns if the player stops short of z.
	/// </summary>
	static void RunTo (float z) {
		while (Player.position.z < z) Scene.Wait (0.02f);
	}

	/// <summary>
	/// Only expected's length counts; each pair is compared as floats within 5e-4.
	/// </summary>
	static void Near (ITuple expected, ITuple actual) {
		for (int i = 0; i < expected.Length; i++) Assert.Equal (System.Convert.ToSingle (expected[i]), System.Convert.ToSingle (actual[i]), 5e-4f);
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
		// Dog 2 has top speed 6 and stamina 1.1 in ControllerScript; the sliders show the starting
		// 5 and 1 as 5/6 and 1/1.1.
		PlayerPrefs.SetInt ("Player", 2);
		Scene.Load (level);
		Scene.Wait (1);
		// Put back so later tests run on dog 0.
		PlayerPrefs.SetInt ("Player", 0);
		Assert.Equal (GameConstants.GameState.OVERVIEW, GameConstants.state);
		Assert.Equal ((2f, 0f, 5f), (Player.position.x, Player.position.y, Player.position.z));
		Assert.Equal ((6f, 1.1f), (Pc.maxSpeed, Pc.maxStamina));
		Assert.Equal (5f / 6, HudManager.Share.speedSlider.value, 3);
		Assert.Equal (1f / 1.1f, HudManager.Share.staminaSlider.value, 3);
		Scene.Wait (1.1f);
		// Play starts between 1 and 2.1 seconds after Load: level 1 moves straight, level 3
		// reaches START.
		Assert.Equal (play, GameConstants.state);
		Assert.True (Dog ("Run"));
		Assert.True (Player.position.z > 5);
	}

	static void Play (int level) {
		Scene.Load (level);
		Scene.Wait (2.1f);
	}

	[Fact]
	public void RunningMovesAheadAtTheSpeedWhileCruisingEasesItAndRestoresStamina () {
		Play (3);
		Scene.Wait (1);
		Assert.Equal (GameConstants.GameState.START, GameConstants.state);
		(Pc.accerlation, Pc.stamina) = (4.5f, 0.5f);
		var z = Player.position.z;
		Scene.Wait (0.2f);
		// Ten frames: speed eases from 4.5 to 4.455 and stamina gains 0.0001 a frame, and the
		// expected CurrentDistance is one frame's step at the final speed, 4.455 × 0.02 = 0.0891.
		Assert.Equal (z + 0.02f * (45 - 0.005f * 45), Player.position.z, 2);
		Assert.Equal ((4.5f - 0.045f) * 0.02f, GameConstants.CurrentDistance, 4);
		Assert.Equal (4.455f / 5, HudManager.Share.speedSlider.value, 2);
		Assert.Equal (0.501f, Pc.stamina, 4);
		Assert.Equal (0.501f, HudManager.Share.staminaSlider.value, 3);
		Scene.Wait (2);
		// Two seconds on, the speed sits within 0.005 under 5 / 1.2 ≈ 4.17, dog 0's top speed of 5
		// divided by 1.2.
		Assert.InRange (Pc.accerlation, 5 / 1.2f - 0.005f, 5 / 1.2f);
	}

	[Fact]
	public void FastRunTradesStaminaForSpeedUntilTheTopOrTheFloor () {
		Play (3);
		var (speed, stamina) = (Pc.accerlation, Pc.stamina);
		HudManager.Share.FastRunNguiOnClick ();
		Scene.Wait (0.2f);
		// Fast run adds 0.003 speed and takes 0.0005 stamina a frame: ten frames give +0.06 and
		// -0.01.
		Near ((speed + 0.06f, stamina - 0.01f), (Pc.accerlation, Pc.stamina));
		Assert.True (Rider ("Strength"));
		(Pc.accerlation, stamina) = (Pc.maxSpeed - 0.003f, Pc.stamina);
		Scene.Wait (0.1f);
		// From 0.003 under the top, two more steps run, leaving speed 0.003 over it and stamina
		// 0.001 lower.
		Near ((Pc.maxSpeed + 0.003f, stamina - 0.001f), (Pc.accerlation, Pc.stamina));
		(Pc.accerlation, Pc.stamina) = (4.5f, Pc.minStamina + 0.0025f);
		Scene.Wait (0.1f);
		// 0.0025 over the floor is five 0.0005 steps, so fast run has ended within these five
		// frames.
		Assert.False (Pc.FastRun);
		Assert.False (Rider ("Strength"));
	}

	[Fact]
	public void SlowRunTradesSpeedForStaminaDownToTheLowestSpeed () {
		Play (3);
		tutorialMenu.Share.RunSlowmsg.SetActive (true);
		(Pc.accerlation, Pc.stamina) = (4, 0.5f);
		HudManager.Share.SlowRunNguiOnClick ();
		Scene.Wait (0.2f);
		// Slow run takes 0.005 speed and gives 0.001 stamina a frame: ten frames turn 4 and 0.5
		// into 3.95 and 0.51.
		Near ((3.95f, 0.51f), (Pc.accerlation, Pc.stamina));
		Assert.False (tutorialMenu.Share.RunSlowmsg.activeSelf);
		(Pc.accerlation, Pc.stamina) = (2.003f, Pc.maxStamina - 0.0005f);
		Scene.Wait (0.1f);
		// One step takes 2.003 to 1.998, under the floor of 2, and stamina 0.0005 past its top;
		// nothing moves in the four frames after.
		Near ((1.998f, Pc.maxStamina + 0.0005f), (Pc.accerlation, Pc.stamina));
	}

	[Fact]
	public void SteeringTurnsByArrowKeysInTheEditorAndByTiltOnADevice () {
		Play (3);
		Input.keys.Add (KeyCode.LeftArrow);
		Scene.Wait (1);
		Assert.True (Rider ("BendLeft"));
		Input.keys.Clear ();
		// A second of left arrow turns 50 degrees: 360 - 50 = 310.
		Assert.Equal (310, Player.eulerAngles.y, 1);
		Application.isEditor = false;
		Input.acceleration = new Vector3 (0.5f, 0, 0);
		Scene.Wait (1);
		Assert.True (Rider ("BendRight"));
		Input.acceleration = new Vector3 (0.05f, 0, 0);
		Scene.Wait (1);
		Assert.False (Rider ("BendRight"));
		// The two tilted seconds together turn 27.5 degrees right.
		Assert.Equal (337.5f, Player.eulerAngles.y, 1);
		Scene.Tilt (0.02f, 1);
		// A 0.02 tilt turns nothing; Tilt leaves isEditor false, so it is set back here.
		Application.isEditor = true;
		Assert.Equal (337.5f, Player.eulerAngles.y, 1);
	}

	[Fact]
	public void AnUpwardSwipeOfMoreThan60PixelsJumps () {
		Play (3);
		var rider = GameObject.FindWithTag ("Rider").transform;
		foreach (var up in new[] { 50f, -100f }) {
			Scene.Swipe (up);
			Scene.Wait (0.02f);
			Assert.False (PlayerController.isJumping || Dog ("Jumping") || Rider ("Jump"));
		}
		Scene.Swipe (100);
		Scene.Wait (0.02f);
		Assert.True (Dog ("Jumping") && Rider ("Jump"));
		Scene.Wait (0.02f);
		// The jump animations show for a single frame.
		Assert.False (Dog ("Jumping") || Rider ("Jump"));
		Scene.Wait (0.5f);
		Assert.True (rider.position.y > 0.1f);
		Scene.Wait (2);
		Assert.False (PlayerController.isJumping);
		Assert.Equal (0, rider.position.y, 3);
	}

	[Fact]
	public void Level1TeachesTheJumpThenFastAndSlowRun () {
		Scene.Load (1);
		Scene.Wait (3.1f);
		var tm = tutorialMenu.Share;
		Assert.False (tm.Push.activeSelf || tm.SlowRun.activeSelf);
		Assert.Equal ((GameConstants.GameState.TUTORIAL, 0f), (GameConstants.state, Time.timeScale));
		Assert.True (HudManager.Share.JumpInstruction.activeSelf);
		Scene.Swipe (100);
		Scene.Wait (0.1f);
		Assert.Equal ((GameConstants.GameState.STRIGHTMOVE, 1f), (GameConstants.state, Time.timeScale));
		Assert.False (HudManager.Share.JumpInstruction.activeSelf);
		Scene.Wait (4);
		// Level 1 next pauses for the fast-run lesson; in the paused second frames run but z stays
		// put.
		Assert.Equal ((GameConstants.GameState.TUTORIAL_1, 0f), (GameConstants.state, Time.timeScale));
		Assert.True (tm.RunFastmsg.activeSelf && tm.Push.activeSelf);
		var z = Player.position.z;
		Scene.Wait (1);
		Assert.Equal (z, Player.position.z);
		HudManager.Share.FastRunNguiOnClick ();
		Assert.Equal ((GameConstants.GameState.STRIGHTMOVE, 1f), (GameConstants.state, Time.timeScale));
		Assert.True (Pc.FastRun && !tm.RunFastmsg.activeSelf);
		Scene.Wait (3);
		Assert.True (tm.SlowRun.activeSelf && tm.RunSlowmsg.activeSelf && !tm.StaminaPerformence.activeSelf);
		Scene.Wait (3);
		Assert.True (tm.StaminaPerformence.activeSelf);
	}

	[Fact]
	public void Level2HoldsAtTheTurnSignUntilThePlayerSteers () {
		Scene.Load (2);
		Scene.Wait (3.1f);
		Assert.Equal (GameConstants.GameState.TURN, GameConstants.state);
		Assert.True (!Pc.AnimatorPlayer.enabled && tutorialMenu.Share.TurnSign.activeSelf);
		var z = Player.position.z;
		Scene.Wait (1);
		Assert.Equal (z, Player.position.z);
		Scene.Hold (KeyCode.LeftArrow, 0.1f);
		Scene.Wait (1);
		Assert.Equal (GameConstants.GameState.START, GameConstants.state);
		Assert.True (Pc.AnimatorPlayer.enabled && !tutorialMenu.Share.TurnSign.activeSelf);
		Scene.Wait (0.1f);
		Assert.True (Dog ("Run") && Player.position.z > z);
	}

	[Fact]
	public void AHurdleCostsSpeedAndStaminaAndHidesItsBar () {
		Play (3);
		// The hurdle at z 20 is entered once within 1, the two 0.5 radii added, so as the player
		// passes z 19.
		RunTo (18.8f);
		var (speed, stamina, bar) = (Pc.accerlation, Pc.stamina, GameObject.Find ("Bar"));
		RunTo (19.1f);
		Near ((speed - 0.4f, stamina - 0.09f), (Pc.accerlation, Pc.stamina));
		Assert.False (bar.activeSelf);
	}

	[Fact]
	public void APerfectJumpMarkAwardsStaminaOnceAndShowsExcellentFor2Seconds () {
		Play (3);
		RunTo (13.8f);
		var (stamina, mark) = (Pc.stamina, GameObject.Find ("PerfectJump"));
		RunTo (14.1f);
		Assert.Equal (stamina + 0.04f, Pc.stamina, 3);
		Assert.True (HudManager.Share.ExcelntLable.activeSelf && !mark.activeSelf);
		Scene.Wait (2);
		Assert.False (HudManager.Share.ExcelntLable.activeSelf);
	}

	[Fact]
	public void RingsCountOnlyInOrderAndThePointerFacesTheNext () {
		Play (3);
		var (output, rings, pointer) = (Console (), GameConstants.CurrentRing, GameObject.Find ("Pointer").transform);
		RunTo (39.02f);
		// From the Pointer at the origin, Ring1 at (2, 40) lies atan(2 / 40) ≈ 2.86 degrees right
		// of ahead; a frame after the pickup it turns to Ring2 at (14, 45), atan(14 / 45) ≈ 17.3.
		Assert.Equal (2.86f, pointer.eulerAngles.y, 1);
		Assert.Equal ((rings + 1).ToString (), GameObject.Find ("RingLabel").GetComponent<UILabel> ().text);
		Assert.Equal (rings + 1, GameConstants.CurrentRing);
		Assert.Null (GameObject.Find ("Ring1"));
		Assert.Contains ("sound: ring", output.ToString ());
		Assert.Equal (39, GameObject.Find ("FireworkBlue(Clone)").transform.position.z, 0);
		Scene.Wait (0.02f);
		Assert.Equal (17.1f, pointer.eulerAngles.y, 0);
		RunTo (51);
		// Ring3 comes before Ring2, which sits 12 aside and is never touched, so the count holds
		// and Ring3 stays.
		Assert.Equal (rings + 1, GameConstants.CurrentRing);
		Assert.NotNull (GameObject.Find ("Ring3"));
	}

	[Fact]
	public void DiamondsPopUpPointsAndCountASecondAfterThePickup () {
		Play (3);
		var (picked, diamond) = (GameConstants.Diamondspick, GameObject.Find ("Diamond1"));
		RunTo (29.02f);
		Assert.False (diamond.GetComponent<BoxCollider> ().enabled || diamond.GetComponent<SpriteRenderer> ().enabled);
		var star = GameObject.Find ("PickupDiamond(Clone)").transform.position;
		Assert.Equal ((2, 2, Player.position.z + 0.2f), (star.x, star.y, star.z));
		Scene.Wait (1);
		Assert.Equal (picked + 1, GameConstants.Diamondspick);
		Assert.False (diamond);
		RunTo (34);
		var panel = GameObject.FindWithTag ("panel").transform;
		// By z 34 all three diamonds at 30, 32 and 34 are taken: the Panel's child 0 is CoinLabel,
		// and children 1 to 3 are their points dialogs.
		Assert.Equal (new[] { 300f, 400f, 500f }, new[] { 1, 2, 3 }.Select (i => panel.GetChild (i).localPosition.y).OrderBy (y => y));
		Assert.Equal ("PointsDialog(Clone)", panel.GetChild (3).name);
	}

	[Fact]
	public void WithTheMagnetOnADiamondWithin7FliesToThePlayer () {
		GameConstants.magnet = true;
		Play (3);
		RunTo (22.9f);
		var (near, far) = (GameObject.Find ("Diamond1").transform, GameObject.Find ("Diamond3").transform);
		var z = near.position.z;
		Scene.Wait (0.02f);
		GameConstants.magnet = false;
		// Diamond1 at z 30 is within 7 of the player near z 23 and Diamond3 at 34 is not; in one
		// frame the near one closes 1 and the far one holds.
		Assert.Equal ((z - 1, 34), (near.position.z, far.position.z));
	}

	[Fact]
	public void TheDiamondTotalShowsThePicksWhenItWakesAndGoesWhenDestroying () {
		GameConstants.Diamondspick = 7;
		Scene.Load (3);
		Scene.Wait (0.02f);
		var total = GameObject.Find ("CoinLabel");
		Assert.Equal ("7", total.GetComponent<UILabel> ().text);
		total.GetComponent<SimpleDestroy> ().Destroying ();
		Scene.Wait (0.02f);
		// Destroy takes effect at the end of the frame, after which the label tests false.
		Assert.False (total);
	}

	[Fact]
	public void OnlyAnEnemyCarContactPrintsTheCollisionLine () {
		Play (3);
		var output = Console ();
		RunTo (23.9f);
		Assert.DoesNotContain ("Collision", output.ToString ());
		RunTo (24.1f);
		Assert.Single (output.ToString ().Split ('\n'), l => l.EndsWith ("Collision............"));
	}

	[Fact]
	public void ObstaclesFollowTheirITweenPathsAndTurns () {
		Scene.Load (3);
		Scene.Wait (0.02f);
		float clock = 0;
		foreach (var (time, name, x, z, yaw) in new (float, string, float, float, float)[] {
			(1, "SquireObstacle", -1, 60, 0), (1, "Trail", 2, 75, 180), (1.5f, "Trail", 2, 75, 90), (2, "Trail", 2, 75, 0f),
			(2.3f, "SquireObstacle", 0.4f, 60f, 270), (2.5f, "ThreeNodeObstacle", 10, 65, 0), (4.3f, "SquireObstacle", -2.4f, 60, 180),
			(7.5f, "ThreeNodeObstacle", 7, 74.3f, 90), (7.5f, "RandomeObstacle", 10, 65, 180),
			(11.5f, "ThreeNodeObstacle", 8.08f, 61.8f, 270), (12.1f, "RandomeObstacle", 9.52f, 64.2f, 0) }) {
			// Times count from the first frame, so only the gap since the last row is waited.
			Scene.Wait (time - clock);
			clock = time;
			var t = GameObject.Find (name).transform;
			Assert.True (Vector3.Distance (new Vector3 (x, 0, z), t.position) < 0.15f, name + " at " + time);
			// Adding 360.5 and taking the rest mod 360 accepts headings within half a degree
			// across the wrap: 359.8 against 0 gives 0.3.
			Assert.InRange ((t.eulerAngles.y - yaw + 360.5f) % 360, 0, 1);
		}
	}

	[Fact]
	public void BlinkSwapAndMoveHelpersRunOnTheirClocks () {
		Scene.Load (3);
		Scene.Wait (0.02f);
		var (sprite, mesh, mover) = (GameObject.Find ("Blink").GetComponent<SpriteRenderer> (), GameObject.Find ("Swapper").GetComponent<MeshRenderer> (), GameObject.Find ("Mover").transform);
		Scene.Wait (1.96f);
		Assert.True (sprite.enabled);
		Assert.Equal ("Sand", mesh.material.name);
		Scene.Wait (0.1f);
		Assert.False (sprite.enabled);
		Scene.Wait (1);
		Assert.True (sprite.enabled);
		Assert.Equal ("Snow", mesh.material.name);
		Assert.False (mesh.GetComponent<textureReplacer> ().enabled);
		Assert.Equal (93.06f, mover.position.z, 1);
		Scene.Wait (350);
		Assert.Equal (440, mover.position.z, 1);
	}

	[Fact]
	public void SceneHelpersFollowTheLevelTheLoadedSceneAndTheLevelMap () {
		foreach (var (level, scene, unlocked) in new[] { (24, "MenuScene", 2), (3, "GameScene", 3) }) {
			(Application.loadedLevelName, LevelsMap.lastUnlockedNumber) = (scene, unlocked);
			Scene.Load (level);
			var listener = GameObject.Find ("HUD").GetComponent<NewControllerListner> ();
			listener.ReverseCheck = true;
			Scene.Wait (0.02f);
			Assert.False (listener.ReverseCheck);
			Assert.Equal (level != 24, GameObject.Find ("NextLevel") != null);
			Assert.Equal (scene != "MenuScene", GameObject.Find ("Effect") != null);
			// Only the highlighter for the last unlocked level remains.
			Assert.Equal (new[] { 1, 2, 3 }.Select (i => i == unlocked), new[] { 1, 2, 3 }.Select (i => GameObject.Find ("Level" + i) != null));
		}
	}

	[Fact]
	public void OneSoundManagerStandsAndPlaysEachClipOnlyWithSoundOn () {
		Scene.Load (3);
		new GameObject ("SecondSound").AddComponent<SoundEffectManager> ();
		Scene.Wait (0.02f);
		// After one frame the object holding the second SoundEffectManager is gone.
		Assert.Null (GameObject.Find ("SecondSound"));
		var (output, s) = (Console (), SoundEffectManager.instance);
		foreach (var sound in new[] { 1, 0 }) {
			PlayerPrefs.SetInt ("Sound", sound);
			s.playPuttSound ();
			s.playLevelSuccessSound ();
			s.playLevelFailedSound ();
			s.PlayRingSound ();
			s.PlayFinalRingSound ();
			s.PlayDeathSound ();
		}
		PlayerPrefs.SetInt ("Sound", 1);
		// With sound on each of the six clips prints once; with sound off none prints.
		Assert.Equal (new[] { "putt", "levelSuccess", "levelFailed", "ring", "finalRing", "death" }.Select (c => "sound: " + c),
			output.ToString ().Split ('\n', System.StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void TheCameraHoldsTheOverviewThenFollowsBehindAndAboveButNotInTheTurn () {
		Scene.Load (2);
		Scene.Wait (1);
		var (cam, follow) = (GameObject.Find ("Main Camera").transform, SmoothFollow.Share);
		Assert.Equal (220, cam.eulerAngles.y, 1);
		Scene.Wait (1.2f);
		Assert.Equal (0, follow.rotationDamping);
		Scene.Wait (0.2f);
		Assert.Equal (3, follow.rotationDamping);
		Scene.Wait (0.7f);
		var at = cam.position;
		Scene.Wait (0.5f);
		// During the turn wait the camera holds still.
		Assert.Equal ((GameConstants.GameState.TURN, at), (GameConstants.state, cam.position));
		Scene.Hold (KeyCode.LeftArrow, 0.1f);
		Scene.Wait (5);
		var behind = Player.position - cam.position;
		// Once following, the camera shares the player's heading, 2 away on the ground plane and 5
		// up.
		Near ((Player.eulerAngles.y, 2f, 5f), (cam.eulerAngles.y, new Vector3 (behind.x, 0, behind.z).magnitude, cam.position.y));
		cam.position = Player.position + new Vector3 (3, 0, 0);
		follow.MoveCam ();
		// Seen from 3 along +x, the player lies along -x, which is heading 270 with no pitch.
		Near ((270f, 0f), (cam.eulerAngles.y, cam.eulerAngles.x));
		cam.rotation = Quaternion.Euler (10, 100, 5);
		follow.FinishMoveCamera ();
		Near ((0f, 110.8f, 0f), (cam.eulerAngles.x, cam.eulerAngles.y, cam.eulerAngles.z));
	}
}
