/*
 * On start, activates the highlighter matching the last unlocked level and deactivates every other
 * one.
 */
using UnityEngine;

public class currentLevelHighlighter : MonoBehaviour {

	public GameObject[] highlighters;

	void Start () {
		for (int i = 0; i < highlighters.Length; i++) {
			// Index 0 pairs with level 1, hence i+1.
			if (i+1 == Assets.Plugins.SmartLevelsMap.Scripts.LevelsMap.lastUnlockedNumber) {
				highlighters[i].SetActive(true);
			} else {
				highlighters[i].SetActive(false);
			}
		}
	}
	
	void Update () {
	
	}
}
