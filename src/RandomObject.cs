/*
 * Moves an object only once it is inside the camera's right edge. One named "Mouse" walks left at
 * 2 units/s. Any other falls at 5 units/s, and a "Water" one stops and plays "fball" on touching
 * something whose parent name contains "Hole".
 */
using UnityEngine;

public class RandomObject : MonoBehaviour
{
    private bool isDone;

    void Update()
    {
        if (transform.position.x > Camera.main.transform.position.x + Camera.main.orthographicSize * Screen.width / Screen.height)
        {
            return;
        }

        if (name == "Mouse")
        {
            transform.Translate(Vector2.right * Time.deltaTime * -2.0f);
        } else
        {
            if (isDone == false)
            {
                transform.Translate(Vector2.up * Time.deltaTime * -5.0f);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.transform.parent.name.Contains("Hole") && name == "Water")
        {
            GetComponent<Animator>().Play("fball");
            isDone = true;
        }
    }
}
