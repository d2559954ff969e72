using UnityEngine;

/// <summary>
/// Pushes the colliding body away along the contact normal with impulse f.
/// </summary>
public class force : MonoBehaviour
{
    public int f;
    static int loopbreak;

    void OnCollisionEnter2D(Collision2D collision)
    {
        
        // Every tenth hit on the bottom bumpers gives no push, which breaks an endless bounce
        // loop. The count is shared by all force objects, so a flipper hit restarts it.
        if (gameObject.name == "bottomBumpers")
        {
            loopbreak++;
        }

        if (gameObject.name == "rFlipper" || gameObject.name == "lFlipper")
        {
            loopbreak = 0;
        }

        if(loopbreak != 10)
        {
            collision.rigidbody.AddForce(-collision.contacts[0].normal * f, ForceMode2D.Impulse);
        }
        else if(loopbreak == 10)
        {
            collision.rigidbody.AddForce(-collision.contacts[0].normal * 0 , ForceMode2D.Impulse);
            loopbreak = 0;
        }
        
    }
}
