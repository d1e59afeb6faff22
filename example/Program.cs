/*
 * Each line's first word picks a Scene input helper or a HUD run button, and later words are read
 * as numbers in invariant culture, so decimals take a dot; a known command then prints one status
 * line, any other word prints the usage text.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: loads the level given and plays the commands read from standard input, one a line.
Scene.Load (args.Length > 0 ? int.Parse (args[0]) : 1);
string line;
while ((line = Console.ReadLine ()) != null) {
	var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	float N (int i) => float.Parse (w[i], CultureInfo.InvariantCulture);
	if (w.Length == 0) continue;
	switch (w[0]) {
	case "wait": Scene.Wait (N (1)); break;
	case "swipe": Scene.Swipe (100); break;
	case "left": Scene.Hold (KeyCode.LeftArrow, N (1)); break;
	case "right": Scene.Hold (KeyCode.RightArrow, N (1)); break;
	case "tilt": Scene.Tilt (N (1), N (2)); break;
	case "fast": HudManager.Share.FastRunNguiOnClick (); break;
	case "slow": HudManager.Share.SlowRunNguiOnClick (); break;
	default: Console.WriteLine ("commands: wait S, swipe, left S, right S, tilt X S, fast, slow"); continue;
	}
	Console.WriteLine (Scene.Status ());
}
