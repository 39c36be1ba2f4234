/*
 * In scene index 1, writes platformCurveAmount into the shared material's "_QOffset", which
 * affects every renderer using that material.
 */
using UnityEngine;

public class SetShaderOffsets : MonoBehaviour {

	void Start () {
	
		if(Application.loadedLevel==1){
			GetComponent<Renderer>().sharedMaterial.SetVector("_QOffset", GameManager.instance.platformCurveAmount);
		}
	}
}
