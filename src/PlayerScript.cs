/*
 * Moves the runner with a CharacterController. Keyboard input here, and swipes through
 * SwipeControl, change the target lane or start a jump or roll. While playing, Update builds
 * moveDirection, applies gravity unless the jetpack is on and moves the controller. It then slides
 * X toward the lane position and clamps Y between 0 and jetPackHeight. Forward speed and the
 * jetpack's upward drift are recomputed only on grounded frames, so in the air the vector keeps
 * its horizontal part and only loses Y to gravity. Keys are read before the game-state check, so
 * lane changes register even outside play.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	public static PlayerScript instance;
	Transform myTransform;

	public GameObject playerFBX;
	

	public GameObject magnetObject;
	public GameObject jetPackObject;

	public CharacterController controller ;

	float speed ;
	
	
	public bool isGrounded;
	
	//0 -> left
	//1 -> center
	//2-> right
	internal int currentLane = 1;
	/// <summary>
	/// Saved before every lane change so PlayerCollisionDetector can send the player back on a side
	/// hit.
	/// </summary>
	internal int previousLane;

	internal float baseHeight;
	/// <summary>
	/// Stays at 1 except during the jetpack.
	/// </summary>
	internal float speedBoostDueToJetPack = 1;
	/// <summary>
	/// An int so it can scale the upward component directly: 0 or 1.
	/// </summary>
	internal int isJetPackActive;
	internal bool isRolling;


	
	public Vector3 moveDirection = Vector3.zero;
	public GameObject dog;
	public float yPos;
	
	float gravity;

	/// <summary>
	/// Set by a jump or the jetpack and cleared on the first grounded frame afterwards.
	/// </summary>
	internal bool hasJumpedFromGround;
	/// <summary>
	/// The controller still reports grounded on the jump frame, so this flag keeps the grounded
	/// branch from overwriting the jump velocity.
	/// </summary>
	bool jumpJustPressed;

	void Awake(){
		instance = this;
		myTransform = transform;
	}
	
	void Start () {
		magnetObject.SetActive(false);
		jetPackObject.SetActive(false);
		previousLane = currentLane;
		gravity = GameManager.instance.gravity;
		speed = GameManager.instance.playerStartSpeed;
	}
	
	
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow)){
			LeftSwiped();
		}
		else if(Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow)){
			RightSwiped();
		}

		if(Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow)){
			UpSwiped();
		}
		else if(Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow)){
			DownSwiped();
		}

		if(Game.gameState != Game.GameState.Playing){
			return;
		}

		isGrounded = controller.isGrounded;
		if(controller.isGrounded || PlayerPowerManager.instance.isJetpackEnabled){
			baseHeight =myTransform.position.y;


		}
		if(controller.isGrounded && !jumpJustPressed){
			// With speed 10 and no jetpack this gives (0,0,10); with the jetpack and a boost of 2
			// it gives (0,0.8,2)*10 = (0,8,20).
			moveDirection = new Vector3(0, isJetPackActive*0.4f*speedBoostDueToJetPack,1.0f*speedBoostDueToJetPack);
			moveDirection = myTransform.TransformDirection(moveDirection);
			moveDirection *=speed;
			
		}
		jumpJustPressed = false;
	
		if(!PlayerPowerManager.instance.isJetpackEnabled){
			// Gravity is subtracted as an acceleration per second, so the vertical speed drops
			// smoothly.
			moveDirection.y -= gravity * Time.deltaTime;
		}
		// Caps the fall speed at 80 units per second.
		moveDirection.y = Mathf.Max(-80,moveDirection.y);
		yPos = moveDirection.y;
		controller.Move(moveDirection * Time.deltaTime);
		 
		// MoveTowards limits the lateral slide to playerLeftRightSpeed per second instead of
		// snapping to the lane.
		myTransform.position = Vector3.MoveTowards(myTransform.position,new Vector3(GameManager.instance.lanePositions[currentLane],myTransform.position.y,myTransform.position.z),GameManager.instance.playerLeftRightSpeed * Time.deltaTime);
		myTransform.position = new Vector3(myTransform.position.x,Mathf.Clamp(myTransform.position.y,0,GameManager.instance.jetPackHeight),myTransform.position.z);
		
		
		if(hasJumpedFromGround && controller.isGrounded){
			print("Has Touched Ground");
			
			hasJumpedFromGround = false;
			// Gravity differs from the default only after an airborne roll, whose own delayed call
			// already restores the run animation.
			if(gravity == GameManager.instance.gravity){ 
				PlayerAnimationController.instance.PlayRunAnimation();
			}
			GameObject.Find("Model").GetComponent<Animator>().SetBool("Jump",false); //jump animation
			PlayerPowerManager.instance.isJetPackJustTurnedOff = false;
			gravity = GameManager.instance.gravity;
		}
		
	}
	
	

	internal void UpSwiped(){
		// Jumping needs ground contact, so there is no double jump.
		if(!controller.isGrounded){
			return;
		}
		SoundFxManager.instance.jumpSound.Play();
		jumpJustPressed = true;
		// jumpHeight is used as the starting upward speed, not a height.
		moveDirection.y =GameManager.instance.jumpHeight;
		GameObject.Find("Model").GetComponent<Animator>().SetBool("StepRight",false);
		GameObject.Find("Model").GetComponent<Animator>().SetBool("StepLeft",false);
		GameObject.Find("Model").GetComponent<Animator>().SetBool("Jump",true); //jump animation
		PlayerAnimationController.instance.CancelInvoke("PlayRunAnimation");
		playerFBX.GetComponent<Animation> ().Play ("Jump");
		hasJumpedFromGround = true;
		
	}
	
	internal void DownSwiped(){
		// No roll while flying or between the jetpack ending and landing.
		if (playerFBX.GetComponent<Animation> ().IsPlaying ("Flying") || PlayerPowerManager.instance.isJetPackJustTurnedOff) {
			return;
		}
		SoundFxManager.instance.jumpSound.Play();
		if(!controller.isGrounded){
			// A roll in mid-air sets a very high gravity to pull the player down fast; landing
			// restores the default.
			gravity = 1000;
		}
		isRolling = true;
		GameObject.Find("Model").GetComponent<Animator>().SetBool("StepRight",false);
		GameObject.Find("Model").GetComponent<Animator>().SetBool("StepLeft",false);
		GameObject.Find("Model").GetComponent<Animator>().SetBool("Slide",true); //sliding animation
		playerFBX.GetComponent<Animation>().Play("Roll");
		// The Slide flag clears after 0.5 seconds and the run animation returns after 0.7, ending
		// the roll.
		Invoke("PlayRun",0.5f);
		PlayerAnimationController.instance.CancelInvoke("PlayRunAnimation");
		PlayerAnimationController.instance.Invoke("PlayRunAnimation",0.7f);
	}

	void PlayRun(){
		GameObject.Find("Model").GetComponent<Animator>().SetBool("Slide",false); //sliding animation off
		DisableSideStep();
	}
	void DisableSideStep(){
		GameObject.Find("Model").GetComponent<Animator>().SetBool("StepRight",false);
		GameObject.Find("Model").GetComponent<Animator>().SetBool("StepLeft",false);
	}
	
	internal void RightSwiped(){
		// Lanes run from 0 to 2, so swipes beyond the edge do nothing.
		if(currentLane==2){
			return;
		}
		SoundFxManager.instance.jumpSound.Play();
		previousLane = currentLane;
		currentLane++;
		// Uses the grounded state cached in the last Update; in the air the lane still changes
		// without the step animation.
		if(isGrounded){
			GameObject.Find("Model").GetComponent<Animator>().SetBool("StepLeft",false);
			GameObject.Find("Model").GetComponent<Animator>().SetBool("StepRight",true); //dash sidewise
			playerFBX.GetComponent<Animation>().Play("StepRight");
			PlayerAnimationController.instance.Invoke("PlayRunAnimation",.2f);
		}
		Invoke("DisableSideStep",.2f);
	}
	
	internal void LeftSwiped(){
		if(currentLane==0 ){
			return;
		}
		SoundFxManager.instance.jumpSound.Play();
		previousLane = currentLane;
		currentLane--;
		if(isGrounded){
			GameObject.Find("Model").GetComponent<Animator>().SetBool("StepRight",false);
			GameObject.Find("Model").GetComponent<Animator>().SetBool("StepLeft",true); //dash sidewise
			playerFBX.GetComponent<Animation>().Play("StepLeft");
			PlayerAnimationController.instance.Invoke("PlayRunAnimation",.2f);
		}
		Invoke("DisableSideStep",.2f);
	}
}
