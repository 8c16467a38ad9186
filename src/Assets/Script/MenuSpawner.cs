/*
 * Spawns a menu square every two seconds at a random horizontal offset from this object, for the
 * background of the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuSpawner : MonoBehaviour {

    public GameObject square;
    // Use this for initialization
    void Start () {
        StartCoroutine(Spawning());
  }
	
	// Update is called once per frame
	void Update () {

    }

    IEnumerator Spawning()
    {
        while (true)
        {
            // The offset ranges from -2 to 2 units along x around the spawner's position.
            Instantiate(square, transform.position + new Vector3(Random.Range(-2f,2f),0,0), transform.rotation);
            yield return new WaitForSeconds(2f);
        }
    }
}
