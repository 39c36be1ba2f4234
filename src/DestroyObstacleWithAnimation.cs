/*
 * Once the obstacle falls behind the main camera on the z axis, its animation is played backwards
 * and the obstacle's parent is hidden a second later. The position check runs by InvokeRepeating
 * from enable until that happens.
 */
using UnityEngine;

public class DestroyObstacleWithAnimation : MonoBehaviour {

    public GameObject   obstacleObject;
    public Animator     animator;
    public Animation    animation;
    public string       stateName;


    void OnEnable() {
        // Polls once a second, starting a second after enable. Re-enabling a pooled obstacle
        // restarts the check, and a reversed animator runs forwards again.
        if (animator) {
            animator.speed = 1.0f;
        }
        InvokeRepeating("CheckForCameraPosition", 1.0f, 1.0f);
    }


    void CheckForCameraPosition() {
        if (transform.position.z < Camera.main.transform.position.z) {

            PlayReverseAnimtion();

            Invoke("DeactivateObject", 1.0f);
            CancelInvoke("CheckForCameraPosition");
        }
    }


    /// <summary>
    /// An Animator on obstacleObject is preferred over a legacy Animation. For the legacy clip,
    /// time is set to the clip length so that the negative speed plays it from the end back to the
    /// start.
    /// </summary>
    void PlayReverseAnimtion() {
        if (obstacleObject.GetComponent<Animator>()) {
            animator = obstacleObject.GetComponent<Animator>();
        } else if (obstacleObject.GetComponent<Animation>()) {
            animation = obstacleObject.GetComponent<Animation>();
        }

        if (animator) {
            animator.speed = -1.0f;
            animator.Play(stateName);
        } else if (animation) {
            animation[stateName].speed = -1.0f;
            animation[stateName].time = animation[stateName].length;
            animation.Play(stateName);
        }
    }

    void DeactivateObject() {
        // The parent is deactivated rather than this object, so the whole obstacle group leaves
        // view together.
        transform.parent.gameObject.SetActive(false);
    }
}
