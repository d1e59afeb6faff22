/*
 * Moves a chase camera to follow a target, with damped yaw and height. Start enters the OVERVIEW
 * state with a fixed view angle. WaitAndPrint then starts play after two seconds, and 0.3 seconds
 * later FollowObjectValues turns yaw damping back on. LateUpdate runs after the player has moved,
 * so each frame the camera uses the player's final position.
 */
using UnityEngine;
using System.Collections;
public class SmoothFollow: MonoBehaviour {

	public Transform target;
	/// <summary>
	/// Assigned unconditionally, so the last instance to wake becomes Share.
	/// </summary>
	public static  SmoothFollow Share;
	public float distance = 2f;
	public float height = 5.0f;
	public float heightDamping = 5.0f;
	public float rotationDamping = 3.0f;
	GameObject doors;
	bool isFirstTime = false;
	void Awake()
	{
		Share = this;
	}
	void FindObject(){
	}
	// Use this for initialization
	void Start () {

		GameConstants.state = GameConstants.GameState.OVERVIEW;
		// With rotationDamping at 0, LerpAngle uses t = 0, so during the overview the camera keeps
		// its starting yaw (-140, read back as 220) while it still tracks position.
		rotationDamping = 0f;
		distance = 2;
		transform.rotation = Quaternion.Euler (9f, -140f, 0);
		StartCoroutine ("WaitAndPrint", 2);
	}


	// Update is called once per frame
	void LateUpdate () {
		if(GameConstants.state == GameConstants.GameState.OVERVIEW)
		{
			
			FollowObject ();
			
		}
		else if(GameConstants.state == GameConstants.GameState.START ||GameConstants.state == GameConstants.GameState.TUTORIAL || GameConstants.state ==  GameConstants.GameState.TUTORIAL_1|| GameConstants.state == GameConstants.GameState.STRIGHTMOVE)
		{
			if(PlayerController.isJumping == true)
			{
				
			
				FollowObject ();
			}
			else
			{
				FollowObject ();
			}
		}
	}

	public void MoveCam(){
		transform.LookAt (target);
	}
	IEnumerator WaitAndPrint(float seconds) {
		yield return new WaitForSeconds (seconds);
		// Levels 1 and 2 open in STRIGHTMOVE, which has no steering; other levels go straight to
		// START.
		if (GameConstants.LevelNumber == 1||GameConstants.LevelNumber == 2) {
			PlayerController.Share.AnimatorPlayer.SetBool("run", true);
			GameConstants.state = GameConstants.GameState.STRIGHTMOVE;
		}else{
			PlayerController.Share.AnimatorPlayer.SetBool("run", true);
			GameConstants.state = GameConstants.GameState.START;			
		}
		StartCoroutine ("FollowObjectValues", 0.3f);
	}

	IEnumerator FollowObjectValues(float seconds){
		yield return new WaitForSeconds (seconds);
		Share.rotationDamping = 3f;
		Share.distance = 2;
	}

	void FollowObject(){
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// The damping times deltaTime is the fraction of the gap closed each frame. For example, 3
		// × 0.02 closes 6 percent of the yaw difference.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		// The camera is placed distance units behind the target along the damped yaw, and is then
		// lifted to the damped height.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		transform.LookAt (target, Vector3.up);
	}
	
	public void FinishMoveCamera()
	{
        
		float wantedRotationAngle =  transform.eulerAngles.y;
		// Zeroing rotationDamping stops FollowObject from turning the yaw back toward the target.
		// Each call then moves the yaw part of the way toward the opposite direction.
		rotationDamping = 0f;
		wantedRotationAngle = Mathf.LerpAngle (wantedRotationAngle, transform.eulerAngles.y + 180f, 3f * Time.deltaTime);
		transform.rotation = Quaternion.Euler (0, wantedRotationAngle, 0);
	}

}
