/*
 * Lays a trail of pooled coins at jetpack height. It starts 100 units ahead of the player in their
 * current lane and places one coin every 0.01 seconds, gapBetweenCoins apart in Z. Every tenth
 * coin the trail may change lane.
 */
using UnityEngine;
using System.Collections;

public class UpperCoinsScript : MonoBehaviour {

	public static UpperCoinsScript instance;

	void Awake(){
		instance = this;
	}

	public IEnumerator CreateJetpackCoins(){
		int count = 0;


		float xPos = GameManager.instance.lanePositions[PlayerScript.instance.currentLane];
		float zPos = PlayerScript.instance.transform.position.z+100;
	while(count<GameManager.instance.numberOfUpperCoins){
			count++;
			// Happens on coins 10, 20, 30 and so on.
			if(count%10==0){
				xPos = getCoinXPos(xPos);
			}

			float yPos = GameManager.instance.jetPackHeight;
			zPos += GameManager.instance.gapBetweenCoins;

			Vector3 pos = new Vector3(xPos,yPos,zPos);
			GameObject temp = ObjectPoolingManager.instance.coinPool.GetObject();
			temp.transform.position = pos;
			temp.SetActive(true);
			yield return new WaitForSeconds(.01f);

		}
	}

	/// <summary>
	/// Assumes the center lane has x 0: any outer lane returns the center, and the center picks
	/// lane 0 or 2 at even odds. For example, x -2 gives the center, and 0 gives a side lane.
	/// </summary>
	float getCoinXPos(float pos){
		if(pos<0){
			return GameManager.instance.lanePositions[1];
		}
		if(pos>0){
			return GameManager.instance.lanePositions[1];
		}
		if(Random.Range(0,2)==0)
			return GameManager.instance.lanePositions[0];
		return GameManager.instance.lanePositions[2];
	}
}
