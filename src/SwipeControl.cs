using UnityEngine;



//In most of this code, i dont want to use Time.fixedDeltaTime or Time.deltaTime. 
// I will use a variable touchStartingTime, touchEndingTime and timeTakenToSwipe

public class SwipeControl : MonoBehaviour{	

		
	float touchStartingTime;
	float touchEndingTime;
	
	Vector2 touchStartingPos;
	Vector2 touchEndingPos;
	
	public float maxTimeToConsiderSwipe = 1f;
	public float minDistanceToConsiderSwipe = 0.5f;

	public AudioClip goSound;


	public bool invertDirection;

	void Start () {
		invertDirection = false;
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			OnMouseDown1();
		}
		else if(Input.GetMouseButtonUp(0)){
			OnMouseUp1();
		}
	}
	
	/// <summary>
	/// The first tap on the start screen starts the game. That same tap then records the swipe
	/// start, because the state is now Playing.
	/// </summary>
	void OnMouseDown1(){
		//start the game if game state is start
		if(Game.gameState==Game.GameState.Start){
			GameManager.instance.StartGame();
			GameObject.Find("Model").GetComponent<Animator>().SetFloat("Speed",0.5f); //intro animation of santa start

		}
		if(Game.gameState != Game.GameState.Playing)
			return;
		touchStartingTime = Time.time;
		touchStartingPos = Input.mousePosition;
	}
	
	void OnMouseUp1(){
		if(Game.gameState != Game.GameState.Playing)
			return;
		touchEndingPos = Input.mousePosition;
		touchEndingTime = Time.time;
		
		//Get the distance swiped
		float distance = Vector2.Distance(touchStartingPos,touchEndingPos);
		
		// Moves under 20 pixels count as taps and are ignored. minDistanceToConsiderSwipe and
		// timeTaken are not used.
		if(distance<20){
			return;
		}
		
		//Get the time taken.
		float timeTaken = touchEndingTime - touchStartingTime;
		
		//tanInverse (y2-y1/x2-x1)
		Vector2 tempPos = touchEndingPos - touchStartingPos;
		
		//Get the angle between the two points and -Vector2.right
		float angle = Vector2.Angle(tempPos,-Vector2.right);
		
		//We have 4 channels:
		//Up [45,135]
		//Left[135, 225]
		//Down[225,315]
		//Right[315,360]
		if(touchEndingPos.y>touchStartingPos.y){
			//Perhaps the angle is 0<45
			//Hence, we did a swipe for [-45,45]
			if(angle>=0 && angle<45){
				Swiped(SwipeDirection.Left);
			}
			//We did a swipe for [45,135]
			else if(angle >=45 && angle < 135){
				Swiped(SwipeDirection.Up);
			}
			//We did a swipe for [135,225]
			else if(angle >= 135 && angle <=180){
				Swiped(SwipeDirection.Right);
			}
			else{
				Debug.LogError(angle);
			}
		}
		else{
			//Perhaps the angle is 0<45
			//Hence, we did a swipe for [-45,45]
			if(angle>=0 && angle<45){
				Swiped(SwipeDirection.Left);
			}
			//We did a swipe for [45,135]
			else if(angle >=45 && angle < 135){
				Swiped(SwipeDirection.Down);
			}
			//We did a swipe for [135,225]
			else if(angle >= 135 && angle <=180){
				Swiped(SwipeDirection.Right);
			}
			else{
				Debug.LogError(angle);
			}
		}
	}
	
	void Swiped(SwipeDirection swipedDirection){
		print(swipedDirection);
		if(swipedDirection == SwipeDirection.Up){
			PlayerScript.instance.UpSwiped();
		}else if(swipedDirection == SwipeDirection.Right){
			// invertDirection is set by the power-up in PlayerPowerManager.
			if(!invertDirection){
				PlayerScript.instance.RightSwiped();
			}
			else{
				PlayerScript.instance.LeftSwiped();
			}
		}else if(swipedDirection == SwipeDirection.Left){
			if(!invertDirection){
				PlayerScript.instance.LeftSwiped();
			}
			else{
				PlayerScript.instance.RightSwiped();
			}
		}else if(swipedDirection == SwipeDirection.Down){
			PlayerScript.instance.DownSwiped();
		}
	}
}
