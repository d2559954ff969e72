/*
 * Handles trigger zones for one table feature, told apart by id: id 2 arms the right side, id 1
 * arms the left side, and id 3 starts multiball by spawning a second ball. All state lives on the
 * shared gameSystem (rTrigger, lTrigger, isActive), which is how separate instances coordinate.
 * Once both sides are armed, the bHole collider and the bHole and GWell effectors are switched off
 * if multiball is active, or back on if it is not. Both flags are cleared either way.
 */
using UnityEngine;

public class Singularity : MonoBehaviour
{
    gameSystem gameSystemScript;
    public GameObject bHole;
    public GameObject GWell;
    public GameObject rightT;
    public GameObject leftT;
    public int id;
    public GameObject blocker;
    bool isActive;

    public Animator wHoleR;
    public Animator wHoleL;
    public Animator gWell;
    public Animator sing;


    // Start is called before the first frame update
    void Start()
    {
        gameSystemScript = FindObjectOfType<gameSystem>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        if(id == 2)
        {
            // The side flags stay set across entries until both are set, so the sides can be hit
            // in either order.
            gameSystemScript.rTrigger = true;
            wHoleR.SetInteger("state", 2);
            gameObject.GetComponent<AudioSource>().PlayOneShot(gameObject.GetComponent<AudioSource>().clip);
        }
        if (id == 1)
        {
            gameSystemScript.lTrigger = true;
            wHoleL.SetInteger("state", 1);
            gameObject.GetComponent<AudioSource>().PlayOneShot(gameObject.GetComponent<AudioSource>().clip);
        }

        if(id == 3)
        {
            // Enables the blocker's physics and spawns the extra ball where loadBall spawns;
            // multiball tells Ball not to load a replacement on the next drain.
            GameObject.Find("blocker").GetComponent<Rigidbody2D>().simulated = true;
            Instantiate(gameSystemScript.ball, new Vector2(4.38f, -2.711f),
            Quaternion.identity);
            gameSystemScript.multiball = true;
            gameSystemScript.isActive = true;
            sing.SetInteger("state", 2);
            gameObject.GetComponent<AudioSource>().PlayOneShot(gameObject.GetComponent<AudioSource>().clip);
        }

        // Runs in the same call as the id checks, so an id 3 hit with both sides already armed
        // switches off at once; it clears both flags, so the branch below cannot also run on this
        // entry.
        if(gameSystemScript.rTrigger && gameSystemScript.lTrigger && gameSystemScript.isActive == true)
        {
            bHole.GetComponent<Collider2D>().enabled = false;
            bHole.GetComponent<Effector2D>().enabled = false;
            GWell.GetComponent<Effector2D>().enabled = false;
            gWell.SetBool("state", false);
            GameObject.Find("blocker").GetComponent<Rigidbody2D>().simulated = false;
            gameSystemScript.isActive = false;
            gameSystemScript.rTrigger = false;
            gameSystemScript.lTrigger = false;
            sing.SetInteger("state", 2);
            wHoleR.SetInteger("state", 0);
            wHoleL.SetInteger("state", 0);
        }

        // With both sides armed and multiball inactive, the effectors come back on and isActive
        // stays false.
        if (gameSystemScript.rTrigger && gameSystemScript.lTrigger && gameSystemScript.isActive == false)
        {
            bHole.GetComponent<Collider2D>().enabled = true;
            bHole.GetComponent<Effector2D>().enabled = true;
            GWell.GetComponent<Effector2D>().enabled = true;
            gWell.SetBool("state", true);
            sing.SetInteger("state", 0);
            wHoleR.SetInteger("state", 0);
            wHoleL.SetInteger("state", 0);
            gameSystemScript.rTrigger = false;
            gameSystemScript.lTrigger = false;
        }

        
    }
}
