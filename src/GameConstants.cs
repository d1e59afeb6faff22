/// <summary>
/// Static state shared by the scripts; Scene.Load sets only LevelNumber, so other fields carry
/// across loads unless a script resets them.
/// </summary>
public class GameConstants {
	public enum GameState { OVERVIEW, STRIGHTMOVE, TUTORIAL, TUTORIAL_1, TURN, START }

	public static GameState state;
	// 1-based: level 1 is the first.
	public static int LevelNumber = 1;
	public static bool LoseLevelCheck;
	public static float CurrentDistance;
	public static int CurrentRing;
	public static int Diamondspick;
	public static bool magnet;
}
