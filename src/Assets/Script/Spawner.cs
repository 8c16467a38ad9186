/*
 * Creates a falling square at this object's position every 0.8 seconds while active, and grows a
 * particle system toward full scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Spawner : MonoBehaviour {

    public GameObject square;

    private Text scoreText;
    private string scoreString;

    public ParticleSystem particle;
	// Use this for initialization
	void Start () {
        StartCoroutine(Spawning());
        scoreText = GameObject.Find("Score").GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {

        float speed = 5f;
        Vector3 scale = new Vector3(1, 1, 1);

        // The particle grows toward a scale of 1 by Lerp each frame.
        particle.transform.localScale = Vector3.Lerp(particle.transform.localScale, scale, Time.deltaTime * speed);

    }

    IEnumerator Spawning()
    {

        while (true)
        {
            // The wait comes before the spawn, so the first square appears 0.8 seconds after
            // activation, not at once.
            yield return new WaitForSeconds(0.8f);

            Instantiate(square, transform.position, transform.rotation);

        }
    }


}
