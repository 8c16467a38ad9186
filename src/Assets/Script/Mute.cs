using UnityEngine;
using UnityEngine.UI;
public class Mute : MonoBehaviour {

    AudioListener audio;
    int test;

    public Sprite soundIcon;
    public Sprite mutedSoundIcon;

    // Use this for initialization
    void Start () {
        test = PlayerPrefs.GetInt("Sound");

        if (test == 1)
        {
            GetComponent<Image>().sprite = soundIcon;
            AudioListener.volume = 1;
        } else
        {
            GetComponent<Image>().sprite = mutedSoundIcon;
            AudioListener.volume = 0;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void mutedSound()
    {
        if (test == 1)
        {
            GetComponent<Image>().sprite = mutedSoundIcon;
            AudioListener.volume = 0;
            test = 0;
        } else
        {
            GetComponent<Image>().sprite = soundIcon;
            AudioListener.volume = 1;
            test = 1;
        }

          PlayerPrefs.SetInt("Sound", test);
    }
}
