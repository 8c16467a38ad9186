/*
 * Switches the global audio volume between on and off and shows the matching icon. The choice is
 * saved in PlayerPrefs "Sound", where 1 means on and anything else means muted.
 */
using UnityEngine;
using UnityEngine.UI;
public class Mute : MonoBehaviour {

    AudioListener audio;
    int sound;

    public Sprite soundIcon;
    public Sprite mutedSoundIcon;

    // Use this for initialization
    void Start () {
        sound = PlayerPrefs.GetInt("Sound");

        // Play.Start writes 1 to "Sound" when the key is missing, so a first run starts with sound
        // on.
        if (sound == 1)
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
        if (sound == 1)
        {
            GetComponent<Image>().sprite = mutedSoundIcon;
            AudioListener.volume = 0;
            sound = 0;
        } else
        {
            GetComponent<Image>().sprite = soundIcon;
            AudioListener.volume = 1;
            sound = 1;
        }

          // The new state is saved so that the next scene's Start applies it.
          PlayerPrefs.SetInt("Sound", sound);
    }
}
