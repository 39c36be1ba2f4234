/*
 * Spawns a random power-up prefab in a random lane at the given position. It refuses while
 * isPowerOnScreen is set, and PlayerPowerManager clears that flag when a power ends.
 */
using UnityEngine;

public class PowerUpGenerator : MonoBehaviour {

	public static PowerUpGenerator instance;
	public GameObject[] powerUps;
	internal bool isPowerOnScreen;

	void Awake(){
		instance = this;
	}
	
	internal void GenerateRandomPower(Vector3 pos){
		if(isPowerOnScreen){
			return;
		}
		isPowerOnScreen = true;

		// The integer Random.Range excludes its upper bound, giving lane 0, 1 or 2.
		pos.x= GameManager.instance.lanePositions[Random.Range(0,3)];
		Instantiate(powerUps[Random.Range(0,powerUps.Length)],pos,Quaternion.identity);
	}
}
