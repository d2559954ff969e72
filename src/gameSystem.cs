/*
 * Holds the shared state the table objects write into: score, balls left, per-ball points,
 * multiplier, and the multiball and side flags. It spawns the first ball and loads replacements
 * when Ball reports a drain. It awards an extra ball per million points and lightens the plunger
 * while the launch key is held. Each frame it passes anmLauncher to the launcher animator. On game
 * over it shows the end screen and merges the score into the five stored high scores.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class gameSystem : MonoBehaviour
{
    public Text scoreField;
    public Text panalScore;
    public int score;
    public GameObject plunger;
    public GameObject ball;
    public KeyCode Plunger;
    public GameObject end;
    /// <summary>
    /// Balls left besides the one in play; at count n the images ballP1 to ballPn are shown. The
    /// game ends below 0, so the default 2 gives three balls.
    /// </summary>
    public int ballCount = 2;
    /// <summary>
    /// Points the current ball has scored, paid again times multiplier when it drains.
    /// </summary>
    public int pointsPerBall;
    /// <summary>
    /// 0 at the start of each ball; starTrigger steps it to 1, 2, 4 and 9.
    /// </summary>
    public int multiplier;
    public bool multiball;
    public bool rTrigger;
    public bool lTrigger;
    public bool isActive;
    public int anmLauncher;
    /// <summary>
    /// The next whole million the score must reach to earn a ball.
    /// </summary>
    double nextMillion = 1;
    bool extra = true;
    /// <summary>
    /// Lets the game-over block run only once.
    /// </summary>
    bool endGame = true;
    public Animator animator;   
    public GameObject[] multiImages;

    // Start is called before the first frame update
    void Start()
    {
        
        // Found before it is deactivated, since GameObject.Find does not return inactive objects.
        end = GameObject.Find("endScreen");
        endGame = true;
        GameObject.Find("ballP3").GetComponent<Image>().enabled=false;
        // The first ball skips loadBall, so it does not reduce ballCount.
        Instantiate(ball, new Vector2(4.38f, -2.611f), Quaternion.identity);
        scoreField.text = "0000";
        end.SetActive(false);
        multiSwitcher(0);
        anmLauncher = 0;

        //plunger switch
        switch (PlayerPrefs.GetInt("Plunger"))
        {
            case 0:
                Plunger = KeyCode.Space;
                break;
            case 1:
                Plunger = KeyCode.Comma;
                break;
            case 2:
                Plunger = KeyCode.C;
                break;
            default:
                break;
        }

    }

    void Update()
    {
        if (Input.GetKeyDown(Plunger))
        {
            // Light plunger while the key is held; Ball makes itself heavy on the same key.
            plunger.GetComponent<Rigidbody2D>().mass = 0.07f;
        }

        else if (Input.GetKeyUp(Plunger))
        {
            plunger.GetComponent<Rigidbody2D>().mass = 1;
        }

        // loadBall with no balls left spawns nothing and sets the count to -1, so the end screen
        // opens on a following Update.
        if (ballCount < 0 && endGame)
        {
            //end screen
            end.SetActive(true);
            panalScore.text = score.ToString();
            hiScoreStore();
            anmLauncher = 2;
            endGame = false;
        }
        // Ball and this class only write anmLauncher; it reaches the animator here.
        animator.SetInteger("state", anmLauncher);
    }

    public void UpdateScore()
    {
        scoreField.text = score.ToString();
    }

    public void loadBall()
    {
        // Spawns only while balls remain but always counts down: with 1 left it spawns, goes to 0
        // and hides ballP1; with 0 left it goes to -1.
        if (ballCount > 0) 
        {
            Instantiate(ball,new Vector2 (4.38f,-2.711f), 
                Quaternion.identity);
        }

        ballCount -= 1;

        //Amend Ball UI
        switch(ballCount)
        {
            case 1:
                GameObject.Find("ballP2").GetComponent<Image>().enabled = false;
                break;
            case 2:
                GameObject.Find("ballP3").GetComponent<Image>().enabled = false;
                break;
            case 3:
                GameObject.Find("ballP4").GetComponent<Image>().enabled = false;
                break;
            case 4:
                GameObject.Find("ballP5").GetComponent<Image>().enabled = false;
                break;
            case 5:
                GameObject.Find("ballP6").GetComponent<Image>().enabled = false;
                break;
            case 0:
                GameObject.Find("ballP1").GetComponent<Image>().enabled = false;
                break;
            default:
                break;
        }
    }

    public void FixedUpdate()
    {
        // Integer division already truncates, so 2,499,999 gives 2 and Math.Floor leaves it as is.
        double millions = Math.Floor((double)(score / 1000000));
        // One extra ball for each million passed, one a frame, also when the score skips past a
        // level in one step.
        if (nextMillion <= millions && extra == true )
        {
            extra = false;
            ballCount = ballCount + 1;
            // Shows the image for the new count, e.g. going from 2 to 3 shows ballP3; above 6 no
            // image changes.
            switch (ballCount)
            {
                case 1:
                    GameObject.Find("ballP1").GetComponent<Image>().enabled = true;
                    break;
                case 2:
                    GameObject.Find("ballP2").GetComponent<Image>().enabled = true;
                    break;
                case 3:
                    GameObject.Find("ballP3").GetComponent<Image>().enabled = true;
                    break;
                case 4:
                    GameObject.Find("ballP4").GetComponent<Image>().enabled = true;
                    break;
                case 5:
                    GameObject.Find("ballP5").GetComponent<Image>().enabled = true;
                    break;
                case 6:
                    GameObject.Find("ballP6").GetComponent<Image>().enabled = true;
                    break;
                default:
                    break;
            }
            nextMillion += 1;
            extra = true;
        }
    }

    private void hiScoreStore()
    {
        // The five stored scores plus this game's, sorted ascending by the bubble sort below.
        int[] hiScores = new int[6] {PlayerPrefs.GetInt("hiScore1"),
        PlayerPrefs.GetInt("hiScore2"), PlayerPrefs.GetInt("hiScore3"),
        PlayerPrefs.GetInt("hiScore4"), PlayerPrefs.GetInt("hiScore5"), score};
        
        int temp = 0;

        for(var i = 0; i < hiScores.Length; i++)
        {
            for(var j = 0; j < hiScores.Length - 1; j++)
            {
                if(hiScores[j] > hiScores[j+1])
                {
                    temp = hiScores[j + 1];
                    hiScores[j + 1] = hiScores[j];
                    hiScores[j] = temp;
                }
            }
        }

        // Writes the five highest back in descending order and drops the lowest. Stored 500, 400,
        // 300, 200, 100 with score 350 leaves 500, 400, 350, 300, 200.
        PlayerPrefs.SetInt("hiScore1", hiScores[5]);
        PlayerPrefs.SetInt("hiScore2", hiScores[4]);
        PlayerPrefs.SetInt("hiScore3", hiScores[3]);
        PlayerPrefs.SetInt("hiScore4", hiScores[2]);
        PlayerPrefs.SetInt("hiScore5", hiScores[1]);
    }

    public void multiSwitcher(int index)
    {
        // Turns on the image at index and turns off every other one; an index outside the array
        // turns all off.
        for(int i = 0; i < multiImages.Length; i++)
        {
            if (i == index)
            {
                multiImages[i].GetComponent<Animator>().SetBool("state", true);
            }
            else
            {
                multiImages[i].GetComponent<Animator>().SetBool("state", false);
            }

        }
    }

    public void gameReset()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void mainMenu()
    {
        SceneManager.LoadScene("Main");
    }

    public void ballDistuctionAudio(AudioSource source, AudioClip clip)
    {
        // Plays on this object's AudioSource rather than the one passed in, so the sound outlives
        // the ball that calls this just before being destroyed.
        GetComponent<AudioSource>().PlayOneShot(clip);
    }

}
