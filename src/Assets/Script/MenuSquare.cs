/*
 * A decorative falling square for the menu. It picks one of four looks at random and moves down at
 * speed until it leaves the screen.
 */
using UnityEngine;

public class MenuSquare : MonoBehaviour {

    public Sprite square2;
    public Sprite square3;
    public Sprite square4;

    public float speed;

    private Vector3 move;

    // Use this for initialization
    void Start()
    {
        // The integer overload of Random.Range excludes its upper bound, so number is 1 to 4. A
        // value of 1 keeps the prefab's own sprite.
        int number = Random.Range(1, 5);
        SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();

        if (number == 2)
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
        // Multiplying by deltaTime makes speed units per second. Play sets it every frame, to 2 on
        // the menu and to 0 once play starts.
        move = new Vector3(0, -speed * Time.deltaTime, 0);
        transform.position = transform.position + move;

        // Squares are destroyed below y = -6 so that objects from the endless spawning do not pile
        // up.
        if (transform.position.y < -6)
        {
            Destroy(gameObject, 0);
        }
    }
}
