/*
 * Sets three light animators together: xmtOn puts each in state 0 and xmtOff in state 2, as
 * starTrigger calls them when its launch sequence starts and ends.
 */
using UnityEngine;

public class anmXMasTree : MonoBehaviour   
{
    
    public Animator animator1;
    public Animator animator2;
    public Animator animator3;
    

    public void xmtOn()
    {
        animator1.SetInteger("state", 0);
        animator2.SetInteger("state", 0);
        animator3.SetInteger("state", 0);
    }

    public void xmtOff()
    {
        animator1.SetInteger("state", 2);
        animator2.SetInteger("state", 2);
        animator3.SetInteger("state", 2);
    }
}
