using UnityEngine;

/// <summary>
/// One block layout: what stands in each lane's slots. Slot i of a lane is at block z plus
/// i*trainLength plus initialTrainGap, where GenerateCoinsInBlock puts its coin rows too.
/// </summary>
public class BlockScript : MonoBehaviour {

	public ItemType[] leftLaneItem;
	public ItemType[] centerLaneItem;
	public ItemType[] rightLaneItem;

	public float trainLength = 30.0f;
	public float initialTrainGap = 10.0f;

	void Start () {
		ItemType[][] lanes = {leftLaneItem, centerLaneItem, rightLaneItem};
		for(int lane=0;lane<lanes.Length;lane++){
			for(int i=0;i<lanes[lane].Length;i++){
				ObjectPooling pool = GetPool(lanes[lane][i]);
				if(pool==null){
					continue;
				}
				GameObject temp = pool.GetObject();
				temp.transform.position = new Vector3(GameManager.instance.lanePositions[lane], 0, transform.position.z + i*trainLength + initialTrainGap);
				temp.SetActive(true);
			}
		}
	}

	// Trains and barricades come in two kinds each, picked at random.
	ObjectPooling GetPool(ItemType item){
		ObjectPoolingManager pools = ObjectPoolingManager.instance;
		switch(item){
			case ItemType.Train:
				return Random.value<.5f ? pools.redTrainPool : pools.greenTrainPool;
			case ItemType.SlantTrain:
				return pools.slantTrainPool;
			case ItemType.Barigade:
				return Random.value<.5f ? pools.smallBarigadePool : pools.largeBarigadePool;
		}
		return null;
	}
}
