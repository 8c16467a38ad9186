/*
 * Button handlers that play a click sound, then load the game scene or the menu after a short
 * delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Replay : MonoBehaviour {

    public AudioSource audio;

    public void Start()
    {
    }

    public void ReplayScene()
    {
        audio.Play();
        // Invoke looks the method up by its name string, so renaming InvokeReplayScene breaks the
        // call without a compile error.
        Invoke("InvokeReplayScene", 0.2f);
    }

    public void MenuScene()
    {
        audio.Play();
        Invoke("InvokeMenuScene", 0.25f);
    }

    private void InvokeReplayScene()
    {
        SceneManager.LoadScene("Octagon");
    }

    private void InvokeMenuScene()
    {
        SceneManager.LoadScene("Menu");
    }
}
