/*
 * Runs the settings and menu screen. On first run it gives every saved preference a default. It
 * loads saved values into the dropdowns, slider and high-score texts, and writes them back when
 * set is called. Other scripts read the same keys: flipper reads LFlipper and RFlipper, Ball and
 * gameSystem read Plunger, and gameSystem writes the hiScore keys. It also shows a hint popup
 * until a key is pressed, tracked by disSlp, and offers scene loading, resolution, volume and quit
 * actions.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class systemScript : MonoBehaviour
{
    public Dropdown res;
    public Slider vol;
    public Dropdown lF;
    public Dropdown rF;
    public Dropdown plunger;
    public Text[] hiScore;
    public int ddmRes;
    public GameObject dPname;
    public AudioMixer audioMixer;

    // Start is called before the first frame update
    void Start()
    {
        //check if each setting was saved, if not then initialise it
        if (!PlayerPrefs.HasKey("hiScore1"))
        {
            // Only missing keys are written, so saved values survive; control defaults of 0 select
            // Z, Slash and Space.
            PlayerPrefs.SetInt("hiScore1", 0);
        }
        if (!PlayerPrefs.HasKey("hiScore2"))
        {
            PlayerPrefs.SetInt("hiScore2", 0);
        }
        if (!PlayerPrefs.HasKey("hiScore3"))
        {
            PlayerPrefs.SetInt("hiScore3", 0);
        }
        if (!PlayerPrefs.HasKey("hiScore4"))
        {
            PlayerPrefs.SetInt("hiScore4", 0);
        }
        if (!PlayerPrefs.HasKey("hiScore5"))
        {
            PlayerPrefs.SetInt("hiScore5", 0);
        }
        if (!PlayerPrefs.HasKey("res"))
        {
            PlayerPrefs.SetInt("res", 0);
        }
        if (!PlayerPrefs.HasKey("volume"))
        {
            PlayerPrefs.SetFloat("volume", 0);
        }
        if (!PlayerPrefs.HasKey("LFlipper"))
        {
            PlayerPrefs.SetInt("LFlipper", 0);
        }
        if (!PlayerPrefs.HasKey("RFlipper"))
        {
            PlayerPrefs.SetInt("RFlipper", 0);
        }
        if (!PlayerPrefs.HasKey("Plunger"))
        {
            PlayerPrefs.SetInt("Plunger", 0);
        }
        if (!PlayerPrefs.HasKey("disSlp"))
        {
            PlayerPrefs.SetInt("disSlp", 0);
        }

        // Runs after the defaults, so the controls show stored or default values.
        getSet();

        //disable the pop up if the pop up indicator has been activated
        if(PlayerPrefs.GetInt("disSlp") == 1)
        {
            // disSlp 1 means a key was pressed in an earlier session, so the hint stays hidden.
            dPname.SetActive(false);
        }

    }

    void Update()
    {
        //emergency restart with ctrl+n
        if(Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if(Input.GetKeyDown(KeyCode.N))
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
        //if user presses any key then it will disable the pop up and indicator will be updated
        if(Input.anyKeyDown)
        {
            // Any key press, Ctrl+N included, hides the hint and records that it was seen.
            dPname.SetActive(false);
            PlayerPrefs.SetInt("disSlp", 1);
        }
    }

    public void set()
    {
        //store the resolution setting
        PlayerPrefs.SetInt("res", res.value);

        //store the volume setting
        PlayerPrefs.SetFloat("volume", vol.value);

        //setting flipper controls
        PlayerPrefs.SetInt("LFlipper", lF.value);
        // These indices select from the key arrays in flipper; the plunger index uses the Space,
        // Comma, C table.
        PlayerPrefs.SetInt("RFlipper", rF.value);

        //setting plunger control
        PlayerPrefs.SetInt("Plunger", plunger.value);
    }

    public void getSet()
    {
        // Pushes the saved values into the controls so the screen matches the stored settings.
        res.value = PlayerPrefs.GetInt("res");
        vol.value = PlayerPrefs.GetFloat("volume");
        lF.value = PlayerPrefs.GetInt("LFlipper");
        rF.value = PlayerPrefs.GetInt("RFlipper");
        plunger.value = PlayerPrefs.GetInt("Plunger");

        // hiScore1 holds the best score, since gameSystem stores them in descending order.
        hiScore[0].text = PlayerPrefs.GetInt("hiScore1").ToString();
        hiScore[1].text = PlayerPrefs.GetInt("hiScore2").ToString();
        hiScore[2].text = PlayerPrefs.GetInt("hiScore3").ToString();
        hiScore[3].text = PlayerPrefs.GetInt("hiScore4").ToString();
        hiScore[4].text = PlayerPrefs.GetInt("hiScore5").ToString();
    }

    public void resetScore()
    {
        //a method to reset the five stored high scores after user clicks reset
        PlayerPrefs.SetInt("hiScore1", 0);
        PlayerPrefs.SetInt("hiScore2", 0);
        PlayerPrefs.SetInt("hiScore3", 0);
        PlayerPrefs.SetInt("hiScore4", 0);
        PlayerPrefs.SetInt("hiScore5", 0);

        // Refreshes the texts so the zeros show at once.
        getSet();

    }

    //reset the game
    public void gameReset()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    //load the menu scene
    public void mainMenu()
    {
        SceneManager.LoadScene("Main");
    }

    public void SetVolume(float volume)
    {
        // Sets the mixer's exposed volume parameter only; the saved volume preference is written
        // by set.
        audioMixer.SetFloat("volume", volume);
    }

    public void setResolution()
    {
        ddmRes = res.value;

        // Values 0, 1 and 2 select 1280x1024, 960x768 and 750x600, all windowed; any other value
        // leaves the resolution unchanged.
        if (ddmRes == 0)
        {
            Screen.SetResolution(1280, 1024, false);
        }
        else if (ddmRes == 1)
        {
            Screen.SetResolution(960, 768, false);
        }
        else if (ddmRes == 2)
        {
            Screen.SetResolution(750, 600, false);
        }
    }
    public void newGame()
    {
        SceneManager.LoadScene("game");
    }

    public void quitGame()
    {
        Application.Quit();
        // Setting disSlp back to 0 makes the hint popup show again at the next start.
        PlayerPrefs.SetInt("disSlp", 0);
    }
}
