using UnityEngine;
using System.Collections;

/// <summary>
/// Grow-only pool. Returned objects are inactive, and callers must position and activate them.
/// Objects are "released" by deactivating them.
/// </summary>
public class ObjectPooling : MonoBehaviour {

	public GameObject objectToPool;
	
	//ArrayList to store our coins
	internal ArrayList objectArrayList;

	void Awake () {
		//initialise the arrayList
		objectArrayList = new ArrayList();
	}
	
	//This function will return the coins that are not active in heirarchy.
	// If all are active, then instantiate a new coin.
	internal GameObject GetObject(){
		GameObject go = null;
		
		//Find an object that is inactive in hierarchy
		for(int i = 0; i < objectArrayList.Count; i++){
			// Checks activeSelf rather than activeInHierarchy, so an active child under an
			// inactive parent still counts as in use.
			if(!((GameObject)objectArrayList[i]).activeSelf){
				go = (GameObject)objectArrayList[i];
				break;
			}
		}
		
		
		//If the object is found in list, return it. 
		if(go != null){
			return go;
		}
		
		//If all objects are active in hierarchy, instantiate a new one
		go = (GameObject)Instantiate(objectToPool, Vector3.zero, Quaternion.identity);
		go.transform.parent = transform;
		go.SetActive(false);
		
		//Add the instantiated object to list
		objectArrayList.Add(go);
		
		return go;
	}
}
