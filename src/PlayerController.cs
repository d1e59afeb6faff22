/*
 * Drives the rider-and-dog runner. Awake spawns the level prefab and moves the player onto that
 * level's "PlayerPosition" marker. Start reads speed and stamina for the chosen dog and primes the
 * HUD sliders. FixedUpdate then uses GameConstants.state to choose between forward running
 * (PlayerMovement), steering (PlayerLeftRightMove) or both. A vertical swipe on release triggers a
 * jump that Invoke timers end. The static Share instance and the static isJumping flag are read by
 * other components, such as SmoothFollow and tutorialMenu.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour
{
	Vector3 currentAcceleration = Vector3.zero;
	Vector3 initialAcceleration;
	public float newRotation;
	public bool inputJump;
	Vector3 groundPos;
	float groundHeight;
	/// <summary>
	/// Set true by a successful swipe release and cleared by ground() one second later; static, so
	/// it is shared by every instance.
	/// </summary>
	public static bool isJumping = false;
	public float Dx = 0;
	public float Dy = 0;
	public Animation AniPlayer;
	public Animator AnimatorPlayer;
	public Animator RiderAnimator;
	public bool FastRun = false;
	public bool SlowRun = false;
	public GameObject[] Levels;
	GameObject Rider;
	float normalSpeed;
	public float stamina;
	public bool HurdleCheck;
	float minAcc;
	public GameObject RunfastButton;
	float yDirection;
	float timer;
    Vector3 moveDirection;
	public float moveSpeed;
	Vector3 InitialPosition = Vector3.zero;

	float maxJumpHeight = 0.5f;
	float jumpSpeed = 7;
	float fallSpeed = 8;

    Vector2 input;
	public bool grounded = true;
	CharacterController cController;
	public float accerlation = 2f;
	public float maxSpeed = 5f;
	public float minSpeed = 2f;
	public float maxStamina = 1f;
	public float minStamina = 0.3f;
	/// <summary>
	/// The first instance to wake becomes Share; later instances leave it unchanged.
	/// </summary>
	public static PlayerController Share;

	void Awake ()
	{
		// Time.timeScale persists across scene loads, so a pause left by the tutorial (timeScale
		// 0) is cleared here.
		Time.timeScale = 1;
		isJumping = false;

		if (Share == null) {
			Share = this;
		}

		
		// Levels is indexed from zero: level 1 spawns Levels[0]. The spawned level must contain
		// the "PlayerPosition" tag, because the next line looks it up.
		Instantiate (Levels [GameConstants.LevelNumber - 1]);
		GameObject playerPosition = GameObject.FindGameObjectWithTag ("PlayerPosition");
		// Only x and z come from the marker; the player keeps its own height.
		gameObject.transform.position = new Vector3 (playerPosition.transform.position.x, gameObject.transform.position.y, playerPosition.transform.position.z);
		GameConstants.LoseLevelCheck = false;
	}

	// Use this for initialization
	void Start ()
	{
		maxSpeed = ControllerScript.GetDogSpeed (ControllerScript.getPlayer ());
		maxStamina = ControllerScript.GetDogStamina (ControllerScript.getPlayer ());
		cController = GetComponent<CharacterController> ();
		// With a dog speed of 5, the player cruises at about 4.17 and can sprint up to 5.
		normalSpeed = maxSpeed / 1.2f;
		accerlation = normalSpeed;

		minAcc = accerlation;

		// Stamina starts below its maximum: a max of 1 gives about 0.909.
		stamina = maxStamina / 1.1f;

		HudManager.Share.speedSlider.value = (accerlation / maxSpeed);
		HudManager.Share.staminaSlider.value = (stamina / maxStamina);
		groundPos = transform.position;
		groundHeight = transform.position.y;
		// maxJumpHeight becomes an absolute y: the start height plus 0.5.
		maxJumpHeight = (transform.position.y) + maxJumpHeight;
		initialAcceleration = Input.acceleration;
		currentAcceleration = Vector3.zero;
		// The dog's Animator sits on the first child of this object.
		AnimatorPlayer = (gameObject.transform.GetChild (0)).gameObject.GetComponent<Animator> ();

		Rider = GameObject.FindGameObjectWithTag ("Rider");
		RiderAnimator = GameObject.FindGameObjectWithTag ("Rider").GetComponent<Animator> ();
		// The run animation starts two seconds after Start.
		Invoke ("nowrun", 2f);
		if (GameConstants.LevelNumber == 1) {
			tutorialMenu.Share.SlowRun.SetActive (false);
			tutorialMenu.Share.Push.SetActive (false);
		}
	}

	void nowrun(){

		AnimatorPlayer.SetBool ("run",true);
	}
	void riderJumpEnd(){
		RiderAnimator.SetBool ("Jump", false);
	}

	void FixedUpdate ()
	{
		input = new Vector2 ( Input.GetAxis("Horizontal"), Input .GetAxis("Vertical"));

		// This reads the Share instance's flag rather than this object's own flag.
		if (Share.FastRun) {
			RiderAnimator.SetBool ("Strength", true);
		} else {
			RiderAnimator.SetBool ("Strength", false);
		}

		// START moves forward and steers; TUTORIAL and STRIGHTMOVE only move forward; TURN only
		// steers, so the player stands still while turning.
		if (GameConstants.state == GameConstants.GameState.START) {
			PlayerMovement ();
			PlayerLeftRightMove ();
		}
		else if (GameConstants.state == GameConstants.GameState.TUTORIAL) {
			PlayerMovement ();
		} else if (GameConstants.state == GameConstants.GameState.STRIGHTMOVE) {
			PlayerMovement ();
		} else if (GameConstants.state == GameConstants.GameState.TURN) {
			PlayerLeftRightMove ();
		}
		// Once the Jumping state is reached, the jump bools are cleared so the jump does not
		// replay. In the tutorial this is the step that moves play on to STRIGHTMOVE and the push
		// alert.
		if (AnimatorPlayer.GetCurrentAnimatorStateInfo (0).IsName ("Jumping")) {
			AnimatorPlayer.SetBool ("jump", false);
			RiderAnimator.SetBool ("Jump", false);

			if (GameConstants.state == GameConstants.GameState.TUTORIAL) {
				HudManager.Share.JumpInstruction.SetActive (false);
				GameConstants.state = GameConstants.GameState.STRIGHTMOVE;
				tutorialMenu.Share.PushAlert ();
			}
		}
		if (isJumping) {
			// Vector3.Lerp clamps t to 1, so this is a plain 0.004 lift. Each physics step of the
			// one-second jump queues a matching drop one second later.
			Rider.transform.position = Vector3.Lerp (Rider.transform.position, new Vector3 (Rider.transform.position.x, Rider.transform.position.y + 0.004f, Rider.transform.position.z), 2.0f);
			Invoke ("setPlayerAgain", 1f);
		} else {
			setAgain ();
		}
	}
	void setAgain(){
	
		// Mathf.Lerp with t equal to 1 returns the end value, so yDirection is set to -9.8
		// whenever no jump is active.
		yDirection = Mathf.Lerp (9.8f, -9.8f, 1.0f);
	
	}
	void setPlayerAgain(){
		Rider.transform.position = Vector3.Lerp( Rider.transform.position, new Vector3(Rider.transform.position.x, Rider.transform.position.y-0.004f, Rider.transform.position.z), 2.0f);
	}
	void Move() {
		// Local forward is z = 1 with yDirection as the vertical part. Both are scaled by
		// accerlation and deltaTime. At speed 4 and a step of 0.02, that is 0.08 forward and
		// -0.784 vertical, and the collisions in CharacterController.Move stop the downward part.
		moveDirection = new Vector3 (0, yDirection, 1);
		moveDirection = transform.TransformDirection( moveDirection );
		cController.Move(moveDirection * accerlation * Time.deltaTime);
	}

	void PlayerMovement() {
		Move ();


		RiderAnimator.SetBool("BendRight", false);
		RiderAnimator.SetBool("BendLeft", false);
		HudManager.Share.speedSlider.value = (accerlation / maxSpeed);
		HudManager.Share.staminaSlider.value = (stamina / maxStamina);
	
		// This is assigned, not added, so it holds the distance of the current step only.
		GameConstants.CurrentDistance = (Vector3.forward * accerlation * Time.deltaTime).magnitude;


        // Sprinting adds 0.006 speed and costs 0.001 stamina per step. From 0.909 stamina down to
        // a minimum of 0.3, that takes about 609 steps, after which sprinting switches itself off.
        if (FastRun)
        {
			if (accerlation < maxSpeed && stamina > minStamina) {
				accerlation += 0.006f;
				stamina -= 0.001f;
			}
			if (stamina <= minStamina) {
				FastRun = false;
			}
        }
		else if (SlowRun) {

				// Slowing down restores 0.001 stamina per step and sheds 0.005 speed per step
				// until minSpeed is reached.
				if (stamina < maxStamina) {
					stamina+= 0.001f;
				}
				if (accerlation > minSpeed) {
					accerlation -= 0.005f;

				}
				if (accerlation < 2) {
					AnimatorPlayer.SetBool ("run", true);

				}

			
		}
			else{

         // While cruising, stamina recovers ten times more slowly than when slowing down, and any
         // extra speed decays back to normalSpeed.
         if (stamina < maxStamina)
         {
                stamina += 0.0001f;
         }
		if (accerlation > normalSpeed) {
				accerlation -= 0.005f;
			}
		}
	}

	/// <summary>
	/// The editor steers with the arrow keys; devices steer with tilt. Tilt below 0.03 in either
	/// direction is ignored. The rotation rate is 50 degrees per second times the tilt, and the
	/// bend animations start only beyond 0.1.
	/// </summary>
	void PlayerLeftRightMove() {
		if (Application.isEditor) {
			if (Input.GetKey (KeyCode.LeftArrow)) {
				

				// Every step the key is held starts another DelayAccelrate coroutine. They all set
				// the same values, so the extra ones only repeat that work.
				if (GameConstants.LevelNumber == 2 && GameConstants.state == GameConstants.GameState.TURN) {
					StartCoroutine( DelayAccelrate());
				}
				RiderAnimator.SetBool("BendLeft", true);
				transform.Rotate (Vector3.down * 50f * Time.deltaTime);
			}
			if (Input.GetKey (KeyCode.RightArrow)) {
				

				if (GameConstants.LevelNumber == 2 && GameConstants.state == GameConstants.GameState.TURN) {
					StartCoroutine( DelayAccelrate());
				}
				RiderAnimator.SetBool("BendRight", true);
				transform.Rotate (Vector3.up * 50f * Time.deltaTime);
			}
		} else if (Input.acceleration.x > 0.03f || Input.acceleration.x < -0.03f) {
		
			if (GameConstants.LevelNumber == 2 && GameConstants.state == GameConstants.GameState.TURN) {
				StartCoroutine( DelayAccelrate());
			}

			transform.Rotate (0, Input.acceleration.x * 50f * Time.deltaTime, 0);

			if (Input.acceleration.x > 0.1) {
					RiderAnimator.SetBool("BendRight", true);
			} else if (Input.acceleration.x < -0.1) {
					RiderAnimator.SetBool("BendLeft", true);
			}
		}
	}


	/// <summary>
	/// Waits one second of scaled time. It then resumes normal time, hides the turn sign, restarts
	/// the run animation and switches to START, so forward movement and steering both run.
	/// </summary>
	IEnumerator DelayAccelrate() {

		yield return new WaitForSeconds (1f);
		Time.timeScale = 1;
		tutorialMenu.Share.TurnSign.SetActive (false);

		AnimatorPlayer.enabled = true;
		AnimatorPlayer.SetBool ("run", true);
		GameConstants.state = GameConstants.GameState.START;
	}
	/// <summary>
	/// Stores the press position so the release handler can measure the vertical swipe.
	/// </summary>
	public void PlayerJumpNguiOnClick(){
		InitialPosition = Input.mousePosition;
	}
	public void PlayerJumpNguiOnRealease(){
		// Dy is the press y minus the release y. For a press at 100 and a release at 200, Dy is
		// -100, which passes the upward-swipe test of -60.
		Dy = InitialPosition.y - Input.mousePosition.y;
		// The player counts as grounded again once within 0.1 of the starting ground height.
		if (transform.position.y <= (groundPos.y + 0.1f)) {
			grounded = true;

		}
		if ((Dy < -60f) && grounded) {
			if (GameConstants.state == GameConstants.GameState.TUTORIAL) {
				Time.timeScale = 1;
			}
			
				isJumping = true;
				AnimatorPlayer.SetBool ("jump", true);

				RiderAnimator.SetBool ("Jump", true);
				grounded = false;
				// Re-enables jumping and ends the rider's lift one second later whether or not the
				// player has landed.
				Invoke ("ground", 1f);

				controllerJumping ();


					timer += Time.deltaTime;
				
				moveDirection.y = 9.8f;
		}
	}
	
	void controllerJumping(){
			// This runs once per release, so yDirection moves only one small step toward 9.8. With
			// a deltaTime of 0.02, -9.8 becomes -9.408. It holds that value while isJumping stops
			// setAgain from running.
			yDirection = Mathf.Lerp (yDirection, 9.8f, Time.deltaTime);
	}

	void ground(){
		grounded = true;
		isJumping = false;
	}

	void riderJump(){
	
		RiderAnimator.SetBool ("Jump", true);
	
	}

	/// <summary>
	/// The player rises at jumpSpeed until maxJumpHeight, then falls at fallSpeed and snaps to the
	/// ground height. StopAllCoroutines ends every coroutine on this component, not only this one.
	/// In the tutorial, the rise also carries the player forward at 14 units per second.
	/// </summary>
	IEnumerator  Jump () {
		Debug.LogError ("here");
			AnimatorPlayer.SetBool ("jump", true);

			RiderAnimator.SetBool ("Jump", true);
			while(true){
				if(transform.position.y >= maxJumpHeight){
					inputJump = false;
				}
				if(inputJump){
					if (GameConstants.state == GameConstants.GameState.TUTORIAL) {
						transform.Translate(Vector3.forward * 14 * Time.deltaTime);
					}
					transform.Translate(Vector3.up * jumpSpeed * Time.smoothDeltaTime);
					
				}else if(!inputJump){
					transform.Translate(Vector3.down * fallSpeed * Time.smoothDeltaTime);
					if(transform.position.y  <   groundPos.y ){
						transform.position = new Vector3(transform.position.x, groundPos.y, transform.position.z);
						StopAllCoroutines();
					}
				}
				yield return new WaitForEndOfFrame();
			}
		
	}
}
