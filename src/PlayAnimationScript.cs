/*
 * Replays the named state on each enable, preferring an Animator component over a legacy
 * Animation.
 */
using UnityEngine;

public class PlayAnimationScript : MonoBehaviour 
{
    public Animator animator;
    public Animation animation;

    public string stateName;    

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        // Fields change only when a component is found, so Inspector-assigned ones otherwise stay
        // in use.
        if (GetComponent<Animator>())
        {
            animator = GetComponent<Animator>();
        }
        else if(GetComponent<Animation>())
        {
            animation = GetComponent<Animation>();
        }

        if(animator)
        {
            animator.Play(stateName);
        }else if(animation)
        {
            animation.Play(stateName);
        }
    }
}
