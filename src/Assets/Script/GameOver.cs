/*
 * Turns the game scene into its game-over screen once an object named "GameOverSound(Clone)"
 * exists, which Square creates when the player's face does not match. From then on, every frame it
 * saves a higher best score and enables AdManager. It also turns on the reward button when
 * "RewardAd" is at least 1, stops the spawner and the Player script, and animates the UI. It also
 * destroys every object tagged "Square".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public GameObject spawner;

    private GameObject gameOverSound;
    private GameObject player;
    private GameObject[] square;
    private Text gameOverText;
    private Text scoreText;
    private Text bestScoreText;
    private Text gameOver;
    private float speed;
    private Vector3 scale;
    private Button replayButton;
    private Button menuButton;
    private int score;
    private int adShowing;
    private int rewardAdShowing;

    public AdManager adManager;

    public Button rewardButton;

    // Use this for initialization
    void Start()
    {
        speed = 10f;
        scale = new Vector3(1f, 1f, 0);
        player = GameObject.Find("Player");
        gameOverText = GameObject.Find("GameOverScore").GetComponent<Text>();
        scoreText = GameObject.Find("Score").GetComponent<Text>();
        bestScoreText = GameObject.Find("BestScore").GetComponent<Text>();
        gameOver = GameObject.Find("GameOver").GetComponent<Text>();
        replayButton = GameObject.Find("ReplayButton").GetComponent<Button>();
        menuButton = GameObject.Find("Menu Button").GetComponent<Button>();
    }


    // Update is called once per frame
    void Update()
    {
        // The sound clone is looked up every frame, and its presence is the only game-over signal.
        // The block below therefore repeats on each frame for as long as the clone exists.
        gameOverSound = GameObject.Find("GameOverSound(Clone)");
        square = GameObject.FindGameObjectsWithTag("Square");

        if (gameOverSound != null)
        {
            adManager.enabled = true;
            rewardAdShowing = PlayerPrefs.GetInt("RewardAd");
            if (rewardAdShowing >= 1)
            {
                rewardButton.interactable = true;
            }

            // The label is parsed in the "score : N" format that Square writes; Remove(0, 8)
            // strips the 8-character prefix.
            score = int.Parse(scoreText.text.Remove(0, 8));
            int bestScore = PlayerPrefs.GetInt("BestScore");
            if (bestScore < score)
            {
                PlayerPrefs.SetInt("BestScore", score);
            }
            gameOverText.text = "new score : " + score;
            bestScoreText.text = "best score : " + bestScore;

            spawner.SetActive(false);
            scoreText.enabled = false;
            player.GetComponent<Player>().enabled = false;
            // Lerp with Time.deltaTime * speed moves a fixed fraction of the remaining distance
            // each frame. At 60 fps and speed 10 that fraction is about 0.17, so the player
            // shrinks smoothly toward zero.
            player.transform.localScale = Vector3.Lerp(player.transform.localScale, new Vector3(0, 0, 0), Time.deltaTime * speed);
            gameOverText.transform.localScale = Vector3.Lerp(gameOverText.transform.localScale, scale, Time.deltaTime * speed);
            bestScoreText.transform.localScale = Vector3.Lerp(gameOverText.transform.localScale, scale, Time.deltaTime * speed);
            gameOver.transform.localScale = Vector3.Lerp(gameOverText.transform.localScale, scale, Time.deltaTime * speed);
            replayButton.transform.localScale = Vector3.Lerp(replayButton.transform.localScale, new Vector3(2.5f, 3f, 0), Time.deltaTime * speed);
            menuButton.transform.localScale = Vector3.Lerp(replayButton.transform.localScale, new Vector3(2.5f, 3f, 0), Time.deltaTime * speed);
            rewardButton.transform.localScale = Vector3.Lerp(replayButton.transform.localScale, new Vector3(2.5f, 3f, 0), Time.deltaTime * speed);

            // Squares are destroyed on every frame of the game-over state, so any still falling or
            // still being created are cleared.
            foreach (GameObject g in square)
            {
                Destroy(g);
            }
        }
    }
}
