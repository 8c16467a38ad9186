/*
 * Counts scene starts in PlayerPrefs under "Ad" and shows the "video" ad on every sixth start, and
 * keeps a "RewardAd" counter that GameOver reads to decide whether the reward button is usable.
 * RewardVideo plays a rewarded ad and resets that counter. Reward reloads the game scene and
 * leaves the current score in "Ad2" for Player to restore.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AdManager : MonoBehaviour
{
    private int adShowing;
    private int rewardAdShowing;
    private int score;

    public Text scoreText;
    public GameObject button;


    // Use this for initialization
    void Start()
    {
        scoreText = GameObject.Find("Score").GetComponent<Text>();
        rewardAdShowing = PlayerPrefs.GetInt("RewardAd");
        rewardAdShowing++;
        adShowing = PlayerPrefs.GetInt("Ad");
        adShowing++;
        // The stored count runs from 0 to 5: a stored 5 becomes 6 here, the ad is tried and the
        // count drops to 0. It resets even when the ad is not ready, so that start is skipped
        // rather than retried.
        if (adShowing == 6)
        {
            if (Advertisement.IsReady("video"))
            {
                Advertisement.Show("video");
            }
            adShowing = 0;
        }
        PlayerPrefs.SetInt("Ad", adShowing);
        PlayerPrefs.SetInt("RewardAd", rewardAdShowing);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RewardVideo()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo");
            button.SetActive(true);
            // The value -1 becomes 0 on the next Start, so the reward button stays disabled until
            // one more start has passed.
            rewardAdShowing = -1;
            PlayerPrefs.SetInt("RewardAd", rewardAdShowing);

        }
    }

    public void Reward()
    {
        SceneManager.LoadScene("Octagon");
        // The label reads "score : N", and "score : " is 8 characters, so Remove(0, 8) leaves just
        // N. For example "score : 37" gives 37. Any other label text makes int.Parse throw.
        score = int.Parse(scoreText.text.Remove(0, 8));
        PlayerPrefs.SetInt("Ad2", score);

    }
}
