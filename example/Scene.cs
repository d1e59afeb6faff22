/*
 * Builds in code every object a level needs: the sound manager, the HUD, a level template, the
 * ring course, the player and two cameras. Nothing runs inside Load; Awake and Start of the new
 * behaviours come on the first Engine.Frame, which Wait steps in 0.02-second frames. Swipe, Hold
 * and Tilt write the static Input fields that the scripts read in those frames, and Status sums up
 * the shared state in one line.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The level scene as a scene file would hold it, and the input that the engine hands the scripts.
public static class Scene {
	/// <summary>
	/// World x of the course line; the triggers, rings 1 and 3 and PlayerPosition all sit at x 2.
	/// </summary>
	const float X = 2;

	public static void Load (int level) {
		// A singleton whose object dies here compares equal to null through Object's operator, so
		// a Share check in the new instances' Awake lets them take over.
		Engine.Clear ();
		GameConstants.LevelNumber = level;

		var sound = Obj ("SoundEffectManager");
		sound.AddComponent<AudioSource> ();
		var s = sound.AddComponent<SoundEffectManager> ();
		(s.puttSound, s.levelSuccessSound, s.levelFailedSound) = (Clip ("putt"), Clip ("levelSuccess"), Clip ("levelFailed"));
		(s.RingSound, s.FinalRingSound, s.DeathSound) = (Clip ("ring"), Clip ("finalRing"), Clip ("death"));

		var hud = Obj ("HUD");
		var hm = hud.AddComponent<HudManager> ();
		hm.JumpInstruction = Obj ("JumpInstruction", hud, active: false);
		hm.ExcelntLable = Obj ("ExcelntLable", hud, active: false);
		hm.speedSlider = Obj ("SpeedSlider", hud).AddComponent<Slider> ();
		hm.staminaSlider = Obj ("StaminaSlider", hud).AddComponent<Slider> ();
		hud.AddComponent<HudMenuManager> ().RingLabel = Obj ("RingLabel", hud).AddComponent<UILabel> ();
		var tm = hud.AddComponent<tutorialMenu> ();
		tm.msg = Obj ("Message", hud).AddComponent<UILabel> ();
		tm.arrow = Obj ("Arrow", hud).AddComponent<UISprite> ();
		(tm.Push, tm.SlowRun) = (Obj ("Push", hud), Obj ("SlowRun", hud));
		tm.TurnSign = Obj ("TurnSign", hud, active: false);
		tm.RunFastmsg = Obj ("RunFastmsg", hud, active: false);
		tm.RunSlowmsg = Obj ("RunSlowmsg", hud, active: false);
		tm.StaminaPerformence = Obj ("StaminaPerformence", hud, active: false);
		var coins = Obj ("CoinLabel", Obj ("Panel", hud, tag: "panel"), tag: "coinLabel");
		coins.AddComponent<SimpleDestroy> ().TotalCoins = coins.AddComponent<UILabel> ();
		Obj ("Pointer", hud).AddComponent<Pointer> ();
		Obj ("NextLevel", hud).AddComponent<controlThisButton> ();
		Obj ("Effect", hud).AddComponent<controllEffe> ();
		hud.AddComponent<currentLevelHighlighter> ().highlighters = new[] { Obj ("Level1", hud), Obj ("Level2", hud), Obj ("Level3", hud) };
		hud.AddComponent<NewControllerListner> ();

		// Filled as the level layout, then taken out of the scene by Engine.Template, so it gets
		// no frames and Find misses it, yet Instantiate can still copy it.
		var env = Obj ("Enviormnet selection");
		Obj ("PlayerPosition", env, X, 5, "PlayerPosition");
		Trigger (Obj ("Game", env, X, 10, "Game"));
		Trigger (Obj ("PerfectJump", env, X, 15, "PerfectJump"));
		Obj ("Bar", Trigger (Obj ("Hurdle", env, X, 20, "Hurdle")), X, 20);
		Trigger (Obj ("EnemyCar", env, X, 25, "EnemyCar"));
		// Diamonds at z 30, 32 and 34.
		for (int i = 1; i <= 3; i++) {
			var d = Trigger (Obj ("Diamond" + i, env, X, 28 + 2 * i));
			d.AddComponent<SpriteRenderer> ();
			d.AddComponent<victTrigger> ();
		}
		Path (env, "path1", new Vector3 (X + 5, 0, 60), new Vector3 (X + 8, 0, 65), new Vector3 (X + 5, 0, 70));
		Path (env, "path2", new Vector3 (X + 5, 0, 70), new Vector3 (X + 5, 0, 80));
		var sq = Obj ("SquireObstacle", env, X - 5, 60).AddComponent<SquirePath> ();
		(sq.XaxisDistance, sq.CompletionTime) = (4, 2);
		Obj ("ThreeNodeObstacle", env, X + 5, 60).AddComponent<ThreeNodePath> ();
		Obj ("RandomeObstacle", env, X + 5, 60).AddComponent<RandomePath> ();
		Obj ("Trail", env, X, 75).AddComponent<TrailRotate> ();
		var blink = Obj ("Blink", env, X, 80);
		blink.AddComponent<SpriteRenderer> ();
		blink.AddComponent<activer> ();
		var swap = Obj ("Swapper", env, X, 85);
		swap.AddComponent<MeshRenderer> ();
		swap.AddComponent<textureReplacer> ().Mats = new[] { Mat ("Grass"), Mat ("Sand"), Mat ("Snow") };
		Obj ("Mover", env, X, 90).AddComponent<translateScript> ();
		Engine.Template (env);

		var course = Obj ("Course");
		var rings = Obj ("Rings", course);
		// Ring2 sits 12 aside at x 14, off the line that Ring1 and Ring3 share.
		foreach (var (name, x, z) in new[] { ("Ring1", X, 40f), ("Ring2", X + 12, 45f), ("Ring3", X, 50f) })
			Trigger (Obj (name, rings, x, z)).AddComponent<Rings> ();
		course.AddComponent<Initialization> ().Level = course;

		var player = Obj ("Player", tag: "Player", z: -20);
		// Step shows the first state whose bool is set, in this order, so a dog with jump and run
		// both set shows Jumping; each rider bool names a state of the same name.
		Obj ("Dog", player).AddComponent<Animator> ().states = new() { ["jump"] = "Jumping", ["run"] = "Run" };
		Obj ("Rider", player, tag: "Rider").AddComponent<Animator> ().states =
			new[] { "Jump", "BendLeft", "BendRight", "Strength" }.ToDictionary (b => b);
		player.AddComponent<PlayerController> ().Levels = Enumerable.Repeat (env, 24).ToArray ();
		player.AddComponent<CharacterController> ();
		player.AddComponent<CapsuleCollider> ();
		player.AddComponent<CollisionDetector> ();
		player.AddComponent<PlayerScript> ();

		var cam = Obj ("Main Camera");
		cam.AddComponent<SmoothFollow> ().target = player.transform;
		Obj ("MiniMap Camera").AddComponent<MiniMapCam> ();
	}

	/// <summary>
	/// Position is set before parenting and the parent setter keeps world position, so x and z stay
	/// world coordinates under any parent.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0, float z = 0, string tag = "Untagged", bool active = true) {
		var g = new GameObject (name) { tag = tag };
		g.transform.position = new Vector3 (x, 0, z);
		g.transform.parent = parent?.transform;
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// Default radius 0.5 against the player's 0.5: contact starts when centres come within 1, so
	/// on the same x the ring at z 40 is entered past z 39.
	/// </summary>
	static GameObject Trigger (GameObject g) {
		g.AddComponent<BoxCollider> ().isTrigger = true;
		return g;
	}

	static void Path (GameObject parent, string name, params Vector3[] nodes) {
		var p = Obj (name, parent).AddComponent<iTweenPath> ();
		(p.pathName, p.nodes) = (name, nodes);
	}

	static AudioClip Clip (string name) => new AudioClip { name = name };
	static Material Mat (string name) => new Material { name = name };

	/// <summary>
	/// Runs round(seconds / 0.02) frames, so 1.1 gives 55 and 0.01 none; at timeScale 0 frames
	/// still run, but Time.time and timed jobs stand still.
	/// </summary>
	public static void Wait (float seconds) {
		for (int i = 0; i < Math.Round (seconds / 0.02); i++) Engine.Frame ();
	}

	/// <summary>
	/// No frame runs between press and release; the tests find that a 100-pixel rise jumps while 50
	/// or -100 does not.
	/// </summary>
	public static void Swipe (float up) {
		Input.mousePosition = new Vector3 (200, 100, 0);
		PlayerController.Share.PlayerJumpNguiOnClick ();
		Input.mousePosition = new Vector3 (200, 100 + up, 0);
		PlayerController.Share.PlayerJumpNguiOnRealease ();
	}

	public static void Hold (KeyCode key, float seconds) {
		Input.keys.Add (key);
		Wait (seconds);
		Input.keys.Remove (key);
	}

	public static void Tilt (float x, float seconds) {
		Application.isEditor = false;
		Input.acceleration = new Vector3 (x, 0, 0);
		Wait (seconds);
		Input.acceleration = Vector3.zero;
	}

	/// <summary>
	/// Needs HudManager.Share, which Awake sets on the first frame after Load.
	/// </summary>
	public static string Status () {
		var p = PlayerController.Share.transform;
		return FormattableString.Invariant ($"t={Time.time:0.00} {GameConstants.state} x={p.position.x:0.00} z={p.position.z:0.00} heading={p.eulerAngles.y:0} speed={HudManager.Share.speedSlider.value:0.00} stamina={HudManager.Share.staminaSlider.value:0.00} rings={GameConstants.CurrentRing} diamonds={GameConstants.Diamondspick}");
	}
}
