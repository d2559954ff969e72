/*
 * Runs one flipper's hinge motor only while that flipper's key, chosen from saved settings, is
 * held. It plays the flip sound once per press. On the frame a flipper key goes down, it shifts
 * the star lights through starGoverner.
 */
using UnityEngine;

public class flipper : MonoBehaviour {
	/// <summary>
	/// true makes this the left flipper, read from LFlipper; false makes it the right one.
	/// </summary>
	public bool Flipper;
    KeyCode left;
    KeyCode right;
    KeyCode[] LFCodes = new KeyCode[3] { KeyCode.Z, KeyCode.Period, KeyCode.T };
    KeyCode[] RFCodes = new KeyCode[3] { KeyCode.Slash, KeyCode.X, KeyCode.Y };
    public GameObject sGov;
    bool audioplayedL;
    bool audioplayedR;
    AudioSource audioSource;

    // Use this for initialization
    void Start()
    {
        // Saved index 0 gives Z and Slash, 1 gives Period and X, 2 gives T and Y.
        left = setButtons(PlayerPrefs.GetInt("LFlipper"), LFCodes);
        right = setButtons(PlayerPrefs.GetInt("RFlipper"), RFCodes);
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if(Flipper == true && Input.GetKey(left) || Flipper == false && Input.GetKey(right))
        {
            gameObject.GetComponent<HingeJoint2D>().useMotor = true;

            if(Input.GetKeyDown(left))
            {
                sGov.GetComponent<starGoverner>().govenerleft();
            }
            if (Input.GetKeyDown(right))
            {
                sGov.GetComponent<starGoverner>().govenerright();
            }

            // The played flags reset only when the key is released, so holding the key plays the
            // sound once.
            if(audioplayedL == false && Input.GetKey(left))
            {
                PlaySound(audioSource.clip);
                audioplayedL = true;
            }
            if (audioplayedR == false && Input.GetKey(right))
            {
                PlaySound(audioSource.clip);
                audioplayedR = true;
            }
        }
        else
        {
            gameObject.GetComponent<HingeJoint2D>().useMotor = false;
            audioplayedR = false;
            audioplayedL = false;
        }
    }

    public void PlaySound(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }

    public KeyCode setButtons(int index, KeyCode[] codes)
    {
        // Indices 0 to 2 pick from the array; any other index returns KeyCode.None.
        KeyCode value = KeyCode.None;
        switch (index)
        {
            case 0:
                value = codes[0];
                break;
            case 1:
                value = codes[1];
                break;
            case 2:
                value = codes[2];
                break;
        }
        return value;
    }

}
