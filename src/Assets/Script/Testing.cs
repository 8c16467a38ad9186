/*
 * A debug helper that adds 50 points to the score label each time test is called.
 */
using UnityEngine;
using UnityEngine.UI;
public class Testing : MonoBehaviour {

    private int score;

    private Text scoreText;
    private string scoreString;
    
    // Use this for initialization
	void Start () {
        scoreText = GameObject.Find("Score").GetComponent<Text>();

        scoreString = scoreText.text.Remove(0, 8);
        score = int.Parse(scoreString);        
    }
	
	// Update is called once per frame
	void Update () {

	}

    public void test()
    {
        // The score is parsed once in Start and then kept in the field. Each call adds 50 to that
        // stored value and does not read the label again.
        score = score + 50;
        scoreText.text = "score : " + score;
    }

}
