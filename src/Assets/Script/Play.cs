/*
 * Runs the menu scene. PlayScene changes the target scales, positions and square speed, and Update
 * moves everything toward those targets each frame. When the octagon has moved almost all the way
 * down, Update loads the "Octagon" scene. The menu music stops and the start sound plays at that
 * moment.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Play : MonoBehaviour {

    public GameObject octagon;
    public GameObject octagonText;

    private float speed;
    private float squareSpeed;
    private Vector3 octagonScale;
    private Vector3 move;
    private Vector3 menuScale;
    private Vector3 scale3;
    private Vector3 squareScale;

	// Use this for initialization
	void Start () {
        // The stored sound setting is kept if present, or set to 1 (on) if missing, so Mute always
        // finds a value.
        PlayerPrefs.SetInt("Sound", PlayerPrefs.GetInt("Sound", 1));
        audio2 = cam.GetComponent<AudioSource>();
        speed = 8;
        octagonScale = new Vector3(1,1,0);
        menuScale = new Vector3(2,2,0);
        scale3 = new Vector3(1, 1, 0);
        squareScale = new Vector3(0.4f, 0.4f, 0);
        squareSpeed = 2f;
        move = new Vector3(0, 0, 0);

        Screen.orientation = ScreenOrientation.Portrait;
	}

    public AudioSource audio;
    public AudioSource audio2;
    public GameObject cam;

    public void PlayScene()
    {
        // These are only targets. The actual change happens gradually in Update through Lerp.
        octagonScale = new Vector3(0.6f, 0.6f, 0);
        menuScale = new Vector3(0,0,0);
        scale3 = new Vector3(0, 0, 0);
        squareScale = new Vector3(0, 0, 0);
        squareSpeed = 0f;
        move = new Vector3(0,-3.38f,0);
        octagonText.GetComponent<Animator>().enabled = false;
        audio2.Stop();
        audio.Play();
    }
	
	// Update is called once per frame
	void Update () {
        GameObject[] square = GameObject.FindGameObjectsWithTag("Square");
        foreach (GameObject g in square)
        {
            // Menu squares have their speed overwritten every frame, so setting squareSpeed to 0
            // freezes all of them at once, including ones spawned later.
            g.GetComponent<MenuSquare>().speed = squareSpeed;
            g.transform.localScale = Vector3.Lerp(g.transform.localScale, squareScale, Time.deltaTime * speed);
        }

        octagon.transform.localScale = Vector3.Lerp(octagon.transform.localScale, octagonScale, Time.deltaTime * speed);

        octagon.transform.position = Vector3.Lerp(octagon.transform.position, move, Time.deltaTime * speed);

        transform.localScale = Vector3.Lerp(transform.localScale,menuScale,Time.deltaTime * speed * 1.8f);
        octagonText.transform.localScale = Vector3.Lerp(octagonText.transform.localScale, menuScale, Time.deltaTime * speed);
        // Lerp toward y = -3.38 never quite reaches it, so the check uses the slightly higher
        // -3.37. At speed 8 and 60 fps each frame closes about 13% of the gap, so the threshold is
        // crossed in well under a second.
        if (octagon.transform.position.y <= -3.37)
        {
            SceneManager.LoadScene("Octagon");
        }
    }
}
