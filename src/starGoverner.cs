/*
 * Rotates the lit pattern of four star lights one place round a ring, one way for the left flipper
 * and the other for the right. Each method reads all four states before changing any, so its own
 * changes never affect its decisions.
 */
using UnityEngine;

public class starGoverner : MonoBehaviour
{
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject star4;
    /// <summary>
    /// Stays at its default false, so every toggle(false, ...) call here does switch a star off.
    /// </summary>
    bool allLit;

    public void govenerleft()
    {
        // Left shift moves 1 to 4, 4 to 3, 3 to 2 and 2 to 1. Each lit star lights the next and
        // goes off unless the star moving into it was lit. Lit 1 and 3 become lit 4 and 2.
        bool starB1 = star1.GetComponent<starToggle>().curState;
        bool starB2 = star2.GetComponent<starToggle>().curState;
        bool starB3 = star3.GetComponent<starToggle>().curState;
        bool starB4 = star4.GetComponent<starToggle>().curState;

        if (starB1 == true)
        {
           star4.GetComponent<starToggle>().toggle(true, allLit);
            if(starB2 == false)
            {
                star1.GetComponent<starToggle>().toggle(false, allLit);
            }
        }
        if (starB4 == true)
        {
            star3.GetComponent<starToggle>().toggle(true, allLit);
            if (starB1 == false)
            {
                star4.GetComponent<starToggle>().toggle(false, allLit);
            }
        }
        if (starB3 == true)
        {
            star2.GetComponent<starToggle>().toggle(true, allLit);
            if (starB4 == false)
            {
                star3.GetComponent<starToggle>().toggle(false, allLit);
            }
        }
        if (starB2 == true)
        {
            star1.GetComponent<starToggle>().toggle(true, allLit);
            if (starB3 == false)
            {
                star2.GetComponent<starToggle>().toggle(false, allLit);
            }
        }

    }

    public void govenerright()
    {
        // Right shift moves 1 to 2, 2 to 3, 3 to 4 and 4 to 1; lit 1 alone becomes lit 2.
        bool starB1 = star1.GetComponent<starToggle>().curState;
        bool starB2 = star2.GetComponent<starToggle>().curState;
        bool starB3 = star3.GetComponent<starToggle>().curState;
        bool starB4 = star4.GetComponent<starToggle>().curState;

        if (starB1 == true)
        {
            star2.GetComponent<starToggle>().toggle(true, allLit);
            if(starB4 == false)
            {
                star1.GetComponent<starToggle>().toggle(false, allLit);
            }
        }
        if (starB2 == true)
        {
            star3.GetComponent<starToggle>().toggle(true, allLit);
            if (starB1 == false)
            {

                star2.GetComponent<starToggle>().toggle(false, allLit);
            }
        }
        if (starB3 == true)
        {
            star4.GetComponent<starToggle>().toggle(true, allLit);
            if (starB2 == false)
            {
                star3.GetComponent<starToggle>().toggle(false, allLit);
            }
        }
        if (starB4 == true)
        {
            star1.GetComponent<starToggle>().toggle(true, allLit);
            if (starB3 == false)
            {
                star4.GetComponent<starToggle>().toggle(false, allLit);
            }
        }
    }
}
