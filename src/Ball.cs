/*
 * Drives one pinball. It reads the launch key from saved settings, makes the ball heavy while that
 * key is held, and plays the plunger sound on release until the ball reaches the launch blocker.
 * When the ball falls below the table, it pays the ball's bonus into the shared gameSystem score
 * and clears the per-ball values. It then asks gameSystem for a new ball unless multiball is on. A
 * Ctrl+C+X chord toggles a mode where the ball is steered by hand with gravity off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Ball : MonoBehaviour
{
    points pScript;
    gameSystem gameSystemScript;
    public KeyCode Plunger;
    /// <summary>
    /// Spawn position captured in Start; pressing the launch key snaps the ball to just below this
    /// height.
    /// </summary>
    private Vector3 sLoc;
    /// <summary>
    /// Set on touching the launch blocker and cleared on touching the plunger, so the launch key
    /// only changes the mass between those two contacts.
    /// </summary>
    private bool LauncherOff;
    bool audioplayed;
    /// <summary>
    /// Steering speed in world units per second, scaled by axis input and Time.deltaTime.
    /// </summary>
    private float speed = 2f;
    GameObject plunger;
    public bool cheat;

    // Start is called before the first frame update
    void Start()
    {
        LauncherOff = false;
        sLoc = transform.position;
        gameSystemScript = FindObjectOfType<gameSystem>();
        plunger = GameObject.Find("plunger");

        //plunger switch
        switch (PlayerPrefs.GetInt("Plunger")) 
        {
            // Stored indices 0, 1 and 2 map to Space, Comma and C, the same table gameSystem uses;
            // any other value keeps the key set in the Inspector.
            case 0:
                Plunger = KeyCode.Space;
                break;
            case 1:
                Plunger = KeyCode.Comma;
                break;
            case 2:
                Plunger = KeyCode.C;
                break;
        }

        pScript = gameSystemScript.GetComponent<points>();
    }

    // Update is called once per frame
    void Update()
    {
        // cheat key combination
        if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) && 
            (Input.GetKeyDown(KeyCode.C) && Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.C) && Input.GetKeyDown(KeyCode.X)))
        {
            // turning on the cheat mode
            if (!cheat)
            {
                // The chord fires on the frame either C or X goes down while the other key and a
                // Ctrl key are held, so each press flips the mode once; gravity 0 stops the ball
                // falling while steered.
                cheat = true;
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            }

            // turning off the cheat mode
            else
            {
                cheat = false;
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
            }    
        }

        // if cheat mode is on then can move the ball around
        if (cheat)
        {
            Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
            // Moves the transform directly rather than through velocity; at full axis input the
            // ball moves 2 units per second.
            transform.position += direction * speed * Time.deltaTime;
        }
       

        //plunger compression
        if (Input.GetKeyDown(Plunger) && !LauncherOff)
        {
            // While the key is held the ball weighs 250 against the plunger's 0.07 set by
            // gameSystem; releasing the key returns both masses to 1.
            gameObject.GetComponent<Rigidbody2D>().mass = 250;
            transform.position = new Vector3(transform.position.x, sLoc.y-0.01f, 0) ;
        }

        //morph back
        else if (Input.GetKeyUp(Plunger) && !LauncherOff)
        {
            gameObject.GetComponent<Rigidbody2D>().mass = 1;
        }

        // audioplayed is cleared only by touching the plunger, so no release sound plays once the
        // ball has reached the launch blocker.
        if (Input.GetKeyUp(Plunger) && !audioplayed)
        {
            plunger.GetComponent<AudioSource>().PlayOneShot(plunger.GetComponent<AudioSource>().clip);
            
        }

        // Below this height the ball counts as lost.
        if (transform.position.y < -3.775f)
        {
            //animation
            gameSystemScript.anmLauncher = 2;
           
            //fx
            gameSystemScript.ballDistuctionAudio(GetComponent<AudioSource>(), GetComponent<AudioSource>().clip);

            //game logic
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so the lines below still run. Points
            // were already added as they were scored, so this adds only the bonus: 5000 points
            // this ball at multiplier 2 adds 10000, and multiplier 0 adds nothing.
            gameSystemScript.score += gameSystemScript.pointsPerBall * gameSystemScript.multiplier;
            gameSystemScript.UpdateScore();
            gameSystemScript.pointsPerBall = 0;
            gameSystemScript.multiplier = 0;
            // While multiball is set no replacement is loaded; clearing the flag makes the next
            // drain load one.
            if (!gameSystemScript.multiball)
            {
                gameSystemScript.loadBall();
            }
            gameSystemScript.multiball = false;
            // Shows the first multiplier image, matching the multiplier reset to 0.
            gameSystemScript.multiSwitcher(0);

            //animation
            gameSystemScript.anmLauncher = 0;
        }
   
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {        
        //audio
        if (collision.gameObject.name == "launchblocker")
        {
            // Reaching the blocker locks the launch key and its sound until the ball returns to
            // the plunger; gameSystem passes anmLauncher to its animator each frame.
            LauncherOff = true;
            audioplayed = true;
            gameSystemScript.anmLauncher = 1;
        }
        else if (collision.gameObject.name == "plunger")
        {
            LauncherOff = false;
            audioplayed = false;
            gameSystemScript.anmLauncher = 0;
        }
        if (collision.gameObject.tag == "tingbumpers")
        {
            // Each bumper plays the clip on its own AudioSource, so every tagged bumper needs one.
            collision.gameObject.GetComponent<AudioSource>().PlayOneShot(collision.gameObject.GetComponent<AudioSource>().clip);
        }
        if (collision.gameObject.tag == "bbumpers")
        {
            collision.gameObject.GetComponent<AudioSource>().PlayOneShot(collision.gameObject.GetComponent<AudioSource>().clip);
        }
        
    }
}
