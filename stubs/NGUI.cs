// Stand-in for the NGUI plug-in: the label and sprite widgets that the scripts hold.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour { }
