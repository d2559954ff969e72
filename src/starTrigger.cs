/*
 * Each star trigger flips its own star light when something enters it, playing a sound only when
 * it turns the light on. After entries it checks the shared lights. With all four star lights on,
 * it starts the launch sequence: the launch sensors get physics and the static isLaunch stops
 * stars being switched off. With all three launch lights on, it clears every light, disables the
 * sensors and raises the multiplier one step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class starTrigger : MonoBehaviour
{
    public GameObject[] SLight = new GameObject[4];
    public GameObject[] LSen = new GameObject[3];
    public GameObject litUp;
    public static bool isLaunch;
    gameSystem gameSystemScript;
    public GameObject[] LLight;
    GameObject launch321;

    void Start()
    {
        gameSystemScript = FindObjectOfType<gameSystem>();
        // The launch flag is shared by all star triggers and outlives a scene load.
        isLaunch = false;
        launch321 = GameObject.Find("lL3off");
    }

    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // Checked before the flip as well, so lights changed since the last entry are acted on
        // first.
        xmassTree();
        if (litUp.GetComponent<starToggle>().curState == false)
        {
            litUp.GetComponent<starToggle>().toggle(true, isLaunch);
            gameObject.GetComponent<AudioSource>().PlayOneShot(gameObject.GetComponent<AudioSource>().clip);
            xmassTree();
        }
        else if(litUp.GetComponent<starToggle>().curState == true)
        {
            // Ignored while isLaunch is true, so lit stars stay lit during the launch sequence.
            litUp.GetComponent<starToggle>().toggle(false, isLaunch);
        }
    }

    void xmassTree()
    {
        if(SLight[0].GetComponent<starToggle>().curState == true &&
            SLight[1].GetComponent<starToggle>().curState == true &&
            SLight[2].GetComponent<starToggle>().curState == true &&
            SLight[3].GetComponent<starToggle>().curState == true)
        {
            launch321.GetComponent<anmXMasTree>().xmtOn();
            // From here toggle(false, true) from any star trigger leaves its star lit.
            isLaunch = true;
            
            for (int i = 0; i < LSen.Length; i++)
            {
                LSen[i].GetComponent<Rigidbody2D>().simulated = true;
            }

        }
        if (LLight[0].GetComponent<starToggle>().curState == true &&
            LLight[1].GetComponent<starToggle>().curState == true &&
            LLight[2].GetComponent<starToggle>().curState == true)
        {
            // isLaunch must be false before the toggles below, or they would leave every light on.
            isLaunch = false;
            //turn off the lights for the first four stars
            for (int i = 0; i < SLight.Length; i++)
            {
                isLaunch = false;
                SLight[i].GetComponent<starToggle>().toggle(false, isLaunch);
            }
            //turn off the three launch lights
            for (int j = 0; j < LLight.Length; j++)
            {
                isLaunch = false;
                LLight[j].GetComponent<starToggle>().toggle(false, isLaunch);
            }
            //Disable the launch sensors
            for (int k = 0; k < LSen.Length; k++)
            {
                LSen[k].GetComponent<Rigidbody2D>().simulated = false;
            }
            launch321.GetComponent<anmXMasTree>().xmtOff();

            // Steps the multiplier 0, 1, 2, 4, 9 and shows images 1 to 4; 9 or any other value
            // stays unchanged, and Ball resets it to 0 when the ball drains.
            switch (gameSystemScript.multiplier)
            {
                case 3:
                    break;
                case 0:
                    gameSystemScript.multiplier = 1;
                    gameSystemScript.multiSwitcher(1);
                    break;
                case 1:
                    gameSystemScript.multiplier = 2;
                    gameSystemScript.multiSwitcher(2);
                    break;
                case 2:
                    gameSystemScript.multiplier = 4;
                    gameSystemScript.multiSwitcher(3);
                    break;
                case 4:
                    gameSystemScript.multiplier = 9;
                    gameSystemScript.multiSwitcher(4);
                    break;
                default:
                    break;
            }
        }

    }
}
