/*
 * Shows one star light as on or off through its sprite, its animator and curState.
 */
using UnityEngine;

public class starToggle : MonoBehaviour
{
    public SpriteRenderer ren;
    public Sprite spriteOn;
    public Sprite spriteOff;
    public bool state;
    public bool curState;
    public Animator animator;

    /// <summary>
    /// The state parameter hides the field of the same name. Turning on always happens; turning off
    /// is skipped while isLaunch is true.
    /// </summary>
    public void toggle(bool state, bool isLaunch)
    {
        if(state == true)
        {
            ren.sprite = spriteOn;
            curState = true;
            animator.SetInteger("state", 1);
        }
        else if(state == false && isLaunch == false)
        {
            ren.sprite = spriteOff;
            curState = false;
            animator.SetInteger("state", 0);
        }
    }
}
