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
            Vector3 temp = new Vector3(Random.Range(-2f,2f),0,0);
            Instantiate(square, transform.position + temp, transform.rotation);
            yield return new WaitForSeconds(2f);
        }
    }
}
