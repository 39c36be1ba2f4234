/*
 * Builds a chain of track platforms and recycles it. Start spawns minNoOfPlatform copies of the
 * first prefab end to end, each at the previous one's "Spwan Point" child, and asks BlockManager
 * for obstacles on each. Every frame, any platform whose spawn point has fallen behind the camera
 * moves to the front of the chain. There it gets new blocks and may receive a power-up.
 */
using UnityEngine;
using System.Collections;

public class PlatformManager : MonoBehaviour{
	public static PlatformManager instance;
   public Vector3 startPos;
	public GameObject[] platform;
	internal Vector3 spawnPoint;
	public ArrayList platformArrayList;
	public int minNoOfPlatform = 4;
	int Count;


	void Awake(){
		instance = this;
	}
	
	void Start () {
		platformArrayList = new ArrayList();
		// spawnPoint is always the current front end of the chain, where the next platform goes.
		spawnPoint= startPos;
		StartCoroutine(GenerateInitialPlatforms());
	}

	IEnumerator GenerateInitialPlatforms(){
		      
		for(int i=0;i<minNoOfPlatform;i++){
			Count++;
			GameObject temp = (GameObject)Instantiate(platform[0],spawnPoint,Quaternion.identity);
			spawnPoint = temp.transform.FindChild("Spwan Point").position;

			platformArrayList.Add(temp);
			BlockManager.instance.GenerateBlock(temp.transform.position);

			// Spreads the creation of the initial platforms over 0.1 seconds each.
			yield return new WaitForSeconds(.1f);
		}
	}
	
	
	void Update(){
		// A platform whose far end is behind the camera has been passed.
		foreach(GameObject temp in platformArrayList){
			if(temp.transform.FindChild("Spwan Point").position.z < Camera.main.transform.position.z){
				RePosition(temp.transform);
			}
		}
	}

	internal void RePosition(Transform temp){
		temp.position = spawnPoint;
		// Reading the moved platform's own spawn point keeps the chain continuous, so recycled
		// platforms keep forming one unbroken strip.
		spawnPoint = temp.FindChild("Spwan Point").position;
		BlockManager.instance.GenerateBlock(temp.transform.position);
	
		PowerUpGenerator.instance.GenerateRandomPower(spawnPoint);
	}
}
