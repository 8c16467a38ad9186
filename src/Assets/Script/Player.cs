/*
 * Controls the octagon the player rotates. A tap on the bottom-left quarter of the screen turns it
 * 45 degrees one way and a tap on the bottom-right turns it the other way. Each turn updates face,
 * which cycles through 1 to 4 and which Square compares with its own number. Start restores a
 * score saved by a rewarded ad. On a first run it shows instructions, and the spawner starts on
 * the first tap.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
    public float speed = 2;
    [HideInInspector]
    public int face = 1;

    private Vector3 dir;
    private Vector3 scale;
    private AudioSource audioS;
    public AudioClip sound;
    private Touch touch;

    public GameObject indications;

    public GameObject spawner;

    private int boolNew;
    private Text scoreText;

    // Use this for initialization
    void Start () {
        scoreText = GameObject.Find("Score").GetComponent<Text>();

        // A positive "Ad2" is the score saved by AdManager.Reward. It is shown again so the game
        // continues from that score, then cleared so a later restart begins from the scene's
        // default label.
        int score = PlayerPrefs.GetInt("Ad2");

        if(score > 0)
        {
            scoreText.text = "score : " + score;
            PlayerPrefs.SetInt("Ad2", 0);
        }

        int boolNew = PlayerPrefs.GetInt("New");

        dir = new Vector3(0, 0, 0);
        scale = new Vector3(0.60f, 0.60f, 0.60f);
        audioS = GetComponent<AudioSource>();

        Screen.orientation = ScreenOrientation.Portrait;


        // "New" is 0 until the first run sets it. That run shows the instructions and leaves
        // spawning to the first tap, while later runs start the spawner at once.
        if (boolNew == 0)
        {
            indications.SetActive(true);
            PlayerPrefs.SetInt("New", 1);
        }
        else
        {
            spawner.SetActive(true);
        }
    
    }
	
	// Update is called once per frame
	void Update () {

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(dir), Time.deltaTime * speed);
        transform.localScale = Vector3.Lerp(transform.localScale, scale, Time.deltaTime * speed);

        // A tap sets the target to 0.5. Once the scale falls below 0.56 the target goes back to
        // 0.6, which makes a short shrink-and-grow pulse.
        if (transform.localScale.x < 0.56)
        {
            scale = new Vector3(0.60f, 0.60f, 0.60f);
        }

        if (Input.touchCount > 0)
        {
            touch = Input.GetTouch(0);
            // Only the first touch is read, and only when it begins in the lower half of the
            // screen. Touches on the exact vertical middle line, and any touch in the upper half,
            // are ignored.
            if (touch.position.y < Screen.height / 2 && touch.position.x < Screen.width / 2 && touch.phase == TouchPhase.Began)
            {
                if (face == 4)
                {
                    face = 1;
                }
                else
                {
                    face++;
                }

                // The angle keeps growing without wrapping, and Slerp turns the transform toward
                // it. Four taps in one direction add 180 degrees of z rotation while face returns
                // to its starting value.
                dir = dir + new Vector3(0, 0, 45);
                scale = new Vector3(0.50f, 0.50f, 0.50f);
                audioS.PlayOneShot(sound);
                indications.SetActive(false);
                spawner.SetActive(true);
            }

            if (touch.position.y < Screen.height / 2 && touch.position.x > Screen.width / 2 && touch.phase == TouchPhase.Began)
            {
                if (face == 1)
                {
                    face = 4;
                }
                else
                {
                    face--;
                }

                dir = dir - new Vector3(0, 0, 45);
                scale = new Vector3(0.50f, 0.50f, 0.50f);
                audioS.PlayOneShot(sound);
                indications.SetActive(false);
                spawner.SetActive(true);
            }
        }
    }

 
}
