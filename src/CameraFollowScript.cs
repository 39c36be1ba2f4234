using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class CameraFollowScript : MonoBehaviour {

    // The target we are following
    public Transform target;

    // The distance along the z axis to the target
    private float distance;
    // the height we want the camera to be above the target
    private float height;

    private float currentHeight;
    private float currentXPos;

    private float currentBaseHeight;
    public float  baseHeight;

    public float horizontalSpeed = 2.0f;



    /// <summary>
    /// Distance and height come from the camera's placement in the scene. Target must be assigned
    /// in the inspector, because Awake reads its position.
    /// </summary>
    void Awake() {
        height = transform.position.y;
        distance = transform.position.z - target.position.z;

        currentHeight = height;

        // After 0.3 s the target switches to the character that GameManager.Start activated.
        Invoke("SetTarget", 0.3f);
    }

    public void SetTarget() {
        target  = GameManager.instance.player.transform;
    }

    void LateUpdate() {
        // Early out if we don't have a target
        if (!target)
            return;

        currentXPos = Mathf.Lerp(currentXPos, target.position.x, horizontalSpeed * Time.deltaTime);

        baseHeight = PlayerScript.instance.baseHeight;

        // Base height follows the runner only when grounded, on jetpack or just after the jetpack
        // turns off, so jump arcs don't move the camera.
        if (PlayerScript.instance.controller.isGrounded ||
            PlayerPowerManager.instance.isJetpackEnabled) {
            baseHeight = target.transform.position.y;
        }
        if (PlayerPowerManager.instance.isJetPackJustTurnedOff) {
            baseHeight = target.transform.position.y;
        }

        // Vertical moves are capped at 50 units per second.
        currentBaseHeight = Mathf.MoveTowards(currentBaseHeight, baseHeight, 50.0f * Time.deltaTime);

        // Set the height of the camera
        transform.position = new Vector3(currentXPos, currentHeight+currentBaseHeight, target.position.z + distance);
    }

}
