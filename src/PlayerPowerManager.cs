/*
 * Runs the timed powers. Each Enable method sets the flags and objects that other scripts read,
 * then schedules its Disable with Invoke after GameManager.powerDuration. The pending Disable is
 * cancelled first, so picking up the same power again restarts the timer. Disabling the jetpack or
 * magnet clears PowerUpGenerator.isPowerOnScreen, which lets the next platform recycle spawn a new
 * power-up.
 */
using UnityEngine;

public class PlayerPowerManager : MonoBehaviour {


	public static PlayerPowerManager instance;
	public AudioSource dogAudio;

	internal bool isMagnetEnabled;
	internal bool isJetpackEnabled;
	/// <summary>
	/// Set when the jetpack ends and cleared by PlayerScript on landing; while set, DownSwiped is
	/// ignored.
	/// </summary>
	internal bool isJetPackJustTurnedOff;

	public SwipeControl sc;

	void Awake(){
		instance = this;
	}
	
	void Start () {
		
	}

	void resetRunAnim(){
		PlayerAnimationController.instance.PlayRunAnimation();
	}

	internal void EnableJetPack(){
		if(dogAudio){
			dogAudio.Play();
		}
		// Stops a pending delayed run animation from replacing Flying.
		PlayerAnimationController.instance.CancelInvoke("PlayRunAnimation");
		// Marking a jump makes PlayerScript run its landing reset when the flight ends and the
		// player touches down.
		PlayerScript.instance.hasJumpedFromGround = true;
		PlayerScript.instance.playerFBX.GetComponent<Animation>().Play("Flying");
		// PlayerScript multiplies forward and upward speed by this value until DisableJetPack sets
		// it back to 1.
		PlayerScript.instance.speedBoostDueToJetPack = GameManager.instance.speedBoostDueToJetPack;

		PlayerScript.instance.jetPackObject.SetActive(true);
		// Used as a 0/1 factor on the upward part of PlayerScript's move vector.
		PlayerScript.instance.isJetPackActive=1;
		isJetpackEnabled = true;

		CancelInvoke("DisableJetPack");
		Invoke("DisableJetPack",GameManager.instance.powerDuration);

		// Starts the coin trail at jetpack height ahead of the player.
		StartCoroutine(UpperCoinsScript.instance.CreateJetpackCoins());
		GameObject.Find("Model").GetComponent<Animator>().SetBool("Flying",true); //jetpack animation
	}
	internal void DisableJetPack(){
		// Jump plays while the player falls back, since gravity resumes now.
		PlayerScript.instance.playerFBX.GetComponent<Animation>().Play("Jump");
		PlayerScript.instance.speedBoostDueToJetPack = 1;
		PowerUpGenerator.instance.isPowerOnScreen = false;
		isJetPackJustTurnedOff = true;
		isJetpackEnabled = false;
		PlayerScript.instance.isJetPackActive=0;
		PlayerScript.instance.jetPackObject.SetActive(false);
		 GameObject.Find("Model").GetComponent<Animator>().SetBool("Flying",false); //jetpack animation

	}
	
	internal void EnableBadBone(){
		PlayerScript.instance.magnetObject.SetActive(true);
		
		// Swaps left and right swipes and reuses magnetObject as its visual for the duration.
		sc.invertDirection=true;
		
		CancelInvoke("DisableBadBone");
		Invoke("DisableBadBone",GameManager.instance.powerDuration);
	}
	
	internal void DisableBadBone(){
		
			sc.invertDirection=false;

			PlayerScript.instance.magnetObject.SetActive(false);

	}

	internal void EnableMagnet(){
		if(dogAudio){
			dogAudio.Play();
		}
		PlayerScript.instance.playerFBX.GetComponent<Animation>().Play("RunMagnet");
		PlayerScript.instance.magnetObject.SetActive(true);
		isMagnetEnabled = true;
		CancelInvoke("DisableMagnet");
		Invoke("DisableMagnet",GameManager.instance.powerDuration);
	}

	/// <summary>
	/// Reached only through Invoke by name from EnableMagnet.
	/// </summary>
	void DisableMagnet(){
		PowerUpGenerator.instance.isPowerOnScreen = false;
		PlayerScript.instance.magnetObject.SetActive(false);
		PlayerAnimationController.instance.OnMagnetDisable();
		isMagnetEnabled = false;
	}
}
