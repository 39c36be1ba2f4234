/*
 * Shows one randomly chosen coin mesh and spins it, then pulls the coin toward the player after it
 * enters a collector trigger while the magnet power is on.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {
    public GameObject[] meshes;

    public int rotationSpeed;
    public GameObject coinRenderer;

    public bool moveCoinTowardsPlayer = false;
    public float speed = 50.0f;


    void Start() {
        GameObject child = meshes[Random.Range(0, meshes.Length)];
        child.SetActive(true);
        coinRenderer = child;

        // The int overload of Random.Range excludes 130, so each coin spins at 90 to 129 degrees
        // per second.
        rotationSpeed = Random.Range(90, 130);
        moveCoinTowardsPlayer = false;
    }


    void Update () {
        transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed);

        if (moveCoinTowardsPlayer) {
            transform.position = Vector3.MoveTowards(transform.position, PlayerScript.instance.transform.position, speed * Time.deltaTime);
        } 	
    }

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("CoinCollector")) {
            if (PlayerPowerManager.instance.isMagnetEnabled) {
                moveCoinTowardsPlayer = true;
            }
        }
    }

    /// <summary>
    /// Start runs only once per object, so clearing the flag here stops a pooled coin from still
    /// homing when it is enabled again.
    /// </summary>
    void OnDisable() {
        moveCoinTowardsPlayer = false;
    }

}
