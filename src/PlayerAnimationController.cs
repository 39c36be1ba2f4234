/*
 * Picks the legacy run animation for the player model, using the magnet variant while the magnet
 * is on. It is called directly and through delayed Invoke by name from the movement and power
 * scripts.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour {

	public static PlayerAnimationController instance;

	void Awake(){
		instance = this;
	}
	
	void Start () {
		
	}
	
	public void PlayRunAnimation(){
		// Cleared even outside play, ending the roll window that lets large barricades pass.
		PlayerScript.instance.isRolling = false;
		if (Game.gameState != Game.GameState.Playing)
			return;

		if (PlayerPowerManager.instance.isMagnetEnabled) {
						GetComponent<Animation>().Play ("RunMagnet");
		}
		else {
						GetComponent<Animation>().Play ("Run");
			 
		}
	}
	internal void OnMagnetDisable(){
		if (Game.gameState != Game.GameState.Playing)
			return;
			
		// Keeps Flying during the jetpack instead of switching back to Run.
		if(GetComponent<Animation>().IsPlaying("Flying")){
			return;
		}
		GetComponent<Animation>().Play("Run");
	}
	
}
