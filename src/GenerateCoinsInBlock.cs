/*
 * Places rows of coins along a block when the block starts. It reads the three lane item arrays
 * from the sibling BlockScript. Each slot that is empty or holds a barricade then gets, with a 50%
 * chance, a row of three pooled coins. The coins line up with the block's train spacing.
 */
using UnityEngine;

public class GenerateCoinsInBlock : MonoBehaviour {


	BlockScript myBlockScript;
	ItemType[] leftLaneItem;
	ItemType[] centerLaneItem;
	ItemType[] rightLaneItem;

	const int noOfCoinInOneRow = 3;

	void Start () {
	
		myBlockScript = GetComponent<BlockScript>();
		leftLaneItem = myBlockScript.leftLaneItem;
		centerLaneItem = myBlockScript.centerLaneItem;
		rightLaneItem = myBlockScript.rightLaneItem;

		GenerateCoins();


	}

	void GenerateCoins(){
	
		// The loop bounds come from the left lane, so the center and right arrays must be at least
		// as long.
		for(int i=0;i<myBlockScript.leftLaneItem.Length;i++){
			if(leftLaneItem[i]==ItemType.None || leftLaneItem[i]==ItemType.Barigade){
				GenerateCoins(0, i);
			}
			if(centerLaneItem[i]==ItemType.None || centerLaneItem[i]==ItemType.Barigade){
				GenerateCoins(1, i);
			}
			if(rightLaneItem[i]==ItemType.None || rightLaneItem[i]==ItemType.Barigade){
				GenerateCoins(2, i);
			}
		}
	}
	
	void GenerateCoins(int laneIndex, int positionIndex){
		// Random.value is in [0,1], so about half of the eligible slots stay empty.
		if(Random.value<.5f){return;}
		float xPos = GameManager.instance.lanePositions[laneIndex];
		float yPos = 0;
		float zPos =0;
		for(int j=0;j<noOfCoinInOneRow;j++){
			// With block z 100, slot 2, trainLength 30 and initialTrainGap 10, the row starts at
			// 100+60+10+3 = 173, then each coin adds gapBetweenCoins.
			zPos = transform.position.z+ positionIndex*myBlockScript.trainLength + myBlockScript.initialTrainGap+3;
			zPos += (j*GameManager.instance.gapBetweenCoins);
			
			GameObject temp = ObjectPoolingManager.instance.coinPool.GetObject();
			temp.transform.position = new Vector3(xPos, yPos,zPos);

			temp.SetActive(true);

		}
	}

}
