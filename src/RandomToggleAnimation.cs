/*
 * On Start, sets the Animator bool "toggle" to true or false with even odds, so separate instances
 * can start in different animation states.
 */
using UnityEngine;

public class RandomToggleAnimation : MonoBehaviour {
    
    Animator animator;
    bool toggled;
    
	void Start ()
    {
        animator = GetComponent<Animator>();
        toggled = (Random.value > 0.5f) ? true : false;
        animator.SetBool("toggle", toggled);
	}
}
