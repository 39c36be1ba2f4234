using UnityEngine;

public class DestroySnowBall : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes the whole snowball object three seconds after Start runs.
		Destroy (gameObject, 3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
