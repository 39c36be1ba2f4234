/*
 * Polls, after one second and then every 0.2 seconds, until this object's z is below the main
 * camera's, then plays a named state once on obstacleObject.
 */
using UnityEngine;

public class PlayObstacleAnimation : MonoBehaviour {

    public GameObject obstacleObject;
    public Animator animator;
    public Animation animation;

    public string stateName;
    

    void OnEnable()
    {
        InvokeRepeating("CheckForCameraPosition",1.0f,0.2f);
    }

    void CheckForCameraPosition()
    {
        if(transform.position.z < Camera.main.transform.position.z)
        {
            PlayAnim();
            // Polling stops after the first trigger, so the animation plays once per enable.
            CancelInvoke("CheckForCameraPosition");
        }
    }

    void PlayAnim()
    {
        if (obstacleObject.GetComponent<Animator>())
        {
            animator = obstacleObject.GetComponent<Animator>();
        }
        else if (obstacleObject.GetComponent<Animation>())
        {
            animation = obstacleObject.GetComponent<Animation>();
        }

        if (animator)
        {
            // Speed is set to 1 so the state plays at normal rate whatever speed it had before.
            animator.speed = 1.0f;
            animator.Play(stateName);
        }
        else if (animation)
        {
            animation[stateName].speed = 1.0f;
            animation.Play(stateName);
        }
    }
}
