/*
 * Pins the sprite to the camera view's top-right corner on start and on each re-enable: right edge
 * minus half its width, top edge minus half its height.
 */
using UnityEngine;

public class Scoreboard : MonoBehaviour
{
    void Start()
    {
        SetPosition();
    }

    void OnEnable()
    {
        SetPosition();
    }

    void SetPosition()
    {
        float X = Camera.main.transform.position.x + Camera.main.orthographicSize * Screen.width / Screen.height - GetComponent<SpriteRenderer>().bounds.size.x / 2;
        float Y = Camera.main.transform.position.y + Camera.main.orthographicSize - GetComponent<SpriteRenderer>().bounds.size.y / 2;
        transform.position = new Vector2(X, Y);
    }
}
