/*
 * Holds the scene's object pools behind a static instance set in Awake, so spawners fetch pooled
 * objects through ObjectPoolingManager.instance.
 */
using UnityEngine;

public class ObjectPoolingManager : MonoBehaviour {

	public static ObjectPoolingManager instance;
	//Object Pooling
	public ObjectPooling coinPool;
	public ObjectPooling redTrainPool;
	public ObjectPooling greenTrainPool;
	public ObjectPooling slantTrainPool;
	public ObjectPooling smallBarigadePool;
	public ObjectPooling largeBarigadePool;

	void Awake(){
		instance = this;
	}
}
