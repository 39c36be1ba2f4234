using UnityEngine;

/// <summary>
/// Scene singleton that fills a platform with one of the block layouts, picked at random.
/// </summary>
public class BlockManager : MonoBehaviour {

	public static BlockManager instance;
	public GameObject[] blocks;

	void Awake(){
		instance = this;
	}

	internal void GenerateBlock(Vector3 pos){
		Instantiate(blocks[Random.Range(0,blocks.Length)],pos,Quaternion.identity);
	}
}
