// Stand-in for Unity's UI package: the slider that the HUD shows.
namespace UnityEngine.UI {
	public class Slider : MonoBehaviour {
		public float value;
	}
}
