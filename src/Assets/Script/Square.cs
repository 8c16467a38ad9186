/*
 * A falling square that scores a point when the player's face equals its number. On a wrong face
 * it ends the game by creating the game-over sound, which GameOver detects. The score exists only
 * as the text of the "Score" label, so the score is read back from that label and written to it in
 * the "score : N" format. The fall speed grows with the score, up to a cap.
 */
using UnityEngine;
using UnityEngine.UI;
public class Square : MonoBehaviour {

    public float speed;

    private int number;
    private GameObject player;
    private int playerFace;
    private int score;

    public ParticleSystem particle;

    public Sprite square2;
    public Sprite square3;
    public Sprite square4;

    public GameObject sound;
    public GameObject pointSound;
    public GameObject gameOverSound;

    private Vector3 scale;
    private Vector3 move;

    private Text scoreText;
    private string scoreString;
    
    private GameObject square;

	// Use this for initialization
	void Start () {
        scoreText = GameObject.Find("Score").GetComponent<Text>();

        // Removing the 8-character "score : " prefix leaves the number, so "score : 12" yields 12.
        scoreString = scoreText.text.Remove(0, 8);
        score = int.Parse(scoreString);

        number = Random.Range(1, 5);

        square = GameObject.Find("Square(Clone)");

        // Find can return any object named "Square(Clone)", including this one. On a match the
        // number is shifted: 1 becomes 2 and 2 becomes 3. A 3 becomes 4 and the next check turns
        // that 4 into 1, and a 4 also becomes 1.
        if (square.GetComponent<Square>().number == number)
        {
            if (number == 1 || number == 2 || number == 3)
            {
                number++;
            }
            if (number == 4)
            {
                number = 1;
            }
        }

        // Below 150 points the speed rises by score/100 above its Inspector value; a score of 80,
        // for example, adds 0.8. From 150 on the speed is fixed at 7.
        if (score < 150)
        {
            speed = speed + (score / 100f);
        }
        else
        {
            speed = 7f;
        }
            scale = new Vector3(0.58f, 0.58f, 0);

        SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();

        player = GameObject.Find("Player");

    

        if(number == 2)
        {
            renderer.sprite = square2;
        }
        if (number == 3)
        {
            renderer.sprite = square3;
        }
        if (number == 4)
        {
            renderer.sprite = square4;
        }
    }
	
	// Update is called once per frame
	void Update () {
        move = new Vector3(0, -speed * Time.deltaTime, 0);
        transform.position = transform.position + move;

        scoreString = scoreText.text.Remove(0,8);
        score = int.Parse(scoreString);
        // The face is read every frame so that the collision check uses the player's latest
        // rotation.
        playerFace = player.GetComponent<Player>().face;

        transform.localScale = Vector3.Lerp(transform.localScale, scale, Time.deltaTime * 30);

        if (transform.position.y < -6)
        {
            Destroy(gameObject, 0);
        }    
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Player")
        {
            // A match adds one point and spawns two sound objects and a particle burst. The burst
            // is tinted to this square's colour for numbers 2 to 4 and keeps the prefab colour for
            // 1.
            if (playerFace == number)
            {
                score++;
                scoreText.text = "score : " + score;
                GameObject soundClone = Instantiate(sound, transform.position, transform.rotation);
                GameObject pointSoundClone = Instantiate(pointSound, transform.position, transform.rotation);
   
               ParticleSystem particleClone = Instantiate(particle, transform.position, particle.transform.rotation);
               var main = particleClone.main;

                if (number == 2)
                {
                    main.startColor = new Color(0.6352941f, 0.1372549f, 0.2941177f, 1);
                }
                if (number == 3)
                {
                    main.startColor = new Color(1f, 0.7450981f, 0.0509804f, 1);
                }
                if (number == 4)
                {
                    main.startColor = new Color(0.2078432f, 0.6078432f, 0.7803922f, 1);
                }

                // Only the short delay on destroying the square lets the shrink to 0.4 set below
                // begin. The sound and particle clones get 2 seconds to finish.
                Destroy(gameObject, 0.02f);
                Destroy(soundClone, 2f);
                Destroy(pointSoundClone, 2f);
                Destroy(particleClone.gameObject, 2f);

            }
            else
            {
                Instantiate(gameOverSound, transform.position, transform.rotation);

                Destroy(gameObject, 0);
            }
            scale = new Vector3(0.40f, 0.40f, 0);
            move = new Vector3(0, 0, 0);
        }
    }
}
