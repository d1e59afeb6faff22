// Stand-in for the level-map plug-in: the last level it has unlocked.
namespace Assets.Plugins.SmartLevelsMap.Scripts {
	public class LevelsMap {
		public static int lastUnlockedNumber = 1;
	}
}
