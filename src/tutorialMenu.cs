/*
 * Holds the tutorial's UI objects and times its prompts. The first instance becomes Share.
 * PushAlert, called by PlayerController after the first jump, waits four seconds, shows the
 * run-fast prompt, pauses the game and enters TUTORIAL_1. SlowRunAlert waits three seconds, shows
 * the slow-run prompt and returns to STRIGHTMOVE, then shows the stamina panel three seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class tutorialMenu : MonoBehaviour {
	public UILabel msg; 
	public UISprite arrow;
	public GameObject Push;
	public GameObject SlowRun;
	public GameObject TurnSign;
	public GameObject RunFastmsg;
	public GameObject RunSlowmsg;
	public GameObject StaminaPerformence;
	public static tutorialMenu Share;

	void Awake()
	{
			if(Share == null)
			{
				Share = this;
			}
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(GameConstants.state == GameConstants.GameState.TUTORIAL)
		{
			MakeJump();
		}
	}
	void RunFast()
	{
	}

	void MakeJump()
	{
	}

	public void PushAlert() {
	
		StartCoroutine ("FastRunAlert");
	}

	public IEnumerator FastRunAlert(){
		yield return new WaitForSeconds (4f);
		RunFastmsg.SetActive (true);
		Push.SetActive (true);
		// At timeScale 0, FixedUpdate and scaled WaitForSeconds stop until timeScale is raised
		// again.
		Time.timeScale = 0;
		GameConstants.state = GameConstants.GameState.TUTORIAL_1;
		
	}

	public void SlowRunAlert() {
		
		StartCoroutine ("SlowAlert");
	}
	
	public IEnumerator SlowAlert(){
		yield return new WaitForSeconds (3f);
		SlowRun.SetActive (true);
		RunSlowmsg.SetActive (true);
		GameConstants.state = GameConstants.GameState.STRIGHTMOVE;
		yield return new WaitForSeconds (3f);
		StaminaPerformence.SetActive(true);
	
	}

}
