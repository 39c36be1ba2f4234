/*
 * Handles the player's trigger contacts by tag. Side walls undo the last lane change. Barricades
 * and trains end the game unless the jetpack is on. Power-up pickups start their power and are
 * destroyed. Coins update the GUI count, play a sound, burst particles and go back to the pool by
 * being deactivated.
 */
using UnityEngine;

public class PlayerCollisionDetector : MonoBehaviour{
	public ParticleEmitter coinPfx;
	void OnTriggerEnter(Collider other){
		
		switch (other.tag) {

				case "Side Collider":
						// Restoring previousLane sends the player back toward the lane they came
						// from.
						PlayerScript.instance.currentLane = PlayerScript.instance.previousLane;
						break;

				case "SmallBarigade":
						if (!PlayerPowerManager.instance.isJetpackEnabled) {
								GameManager.instance.GameIsOver ();
								PlayerScript.instance.playerFBX.GetComponent<Animation>().Play("DeathOne");
						}
						break;

				case "LargeBarigade":
						// Large barricades are also passed while rolling; isRolling is cleared by
						// PlayRunAnimation.
						if (!PlayerPowerManager.instance.isJetpackEnabled && !PlayerScript.instance.isRolling) {
								GameManager.instance.GameIsOver ();
								PlayerScript.instance.playerFBX.GetComponent<Animation>().Play("DeathTwo");
						}
						break;

				case "Train":
						if (!PlayerPowerManager.instance.isJetpackEnabled) {
								GameManager.instance.GameIsOver ();
								PlayerScript.instance.playerFBX.GetComponent<Animation>().Play("DeathTwo");
						
						}
						break;

			case "MagnetPower":	
				  PlayerPowerManager.instance.EnableMagnet ();
				  Destroy(other.gameObject);
				  break;

			case "JatPackPower":
				   PlayerPowerManager.instance.EnableJetPack ();
				   Destroy(other.gameObject);   
				   break;

			case "Coin":
						GamePlayGUI.instance.OnCoinCollected ();
						SoundFxManager.instance.coinCollectSound.Play ();
						// emit coin collection particles
						coinPfx.emit = true;
						// The emitter runs for about one frame, giving a short burst per coin.
						Invoke("StopCoinPfxEmition",0.005f);
						
						// Deactivated rather than destroyed, so ObjectPooling hands it out again.
						other.gameObject.SetActive(false);
						break;
		}
	}

	void StopCoinPfxEmition(){
		coinPfx.emit = false;
	}

}
