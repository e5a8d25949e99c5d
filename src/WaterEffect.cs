/*
 * Scrolls a water sprite right at Speed and wraps it once it moves far enough past the camera.
 * With no Duplicate, the sprite returns to its start position. With a Duplicate, the two sprites
 * leapfrog, each placed one width behind the other, using this sprite's width for both.
 */
using UnityEngine;

public class WaterEffect : MonoBehaviour {
	public float Speed;
	private float Limit;
    public Transform Duplicate;

    private Vector2 Pos;
    private void Awake()
    {
        Pos = transform.position;
    }

	// Update is called once per frame
	private void Update () {
		transform.Translate (Vector2.right*Time.deltaTime*Speed);
		// The sprite wraps when its position minus half its width passes the camera x plus twice
		// the orthographic size; for size 5 that is 10 units right of the camera.
		if(transform.position.x - GetComponent<SpriteRenderer>().bounds.size.x/2 > Camera.main.transform.position.x + Camera.main.orthographicSize*2)
        {
            if (Duplicate == null)
            {
                transform.position = Pos;
            }
            else
            {
                // The sprite moves to exactly one width left of the Duplicate so the two tiles
                // join.
                float x = Duplicate.position.x - GetComponent<SpriteRenderer>().bounds.size.x;
                transform.position = new Vector2(x, transform.position.y);
            }
        }
        if(Duplicate != null)
        {
            Duplicate.Translate(Vector2.right * Time.deltaTime * Speed);
            if(Duplicate.position.x - GetComponent<SpriteRenderer>().bounds.size.x / 2 > Camera.main.transform.position.x + Camera.main.orthographicSize * 2)
            {
                float x = transform.position.x - GetComponent<SpriteRenderer>().bounds.size.x;
                Duplicate.position = new Vector2(x, Duplicate.position.y);
            }
        }
    }
    private void OnEnable()
    {
        // Awake runs before the first OnEnable, so Pos is already stored when the sprite resets on
        // each enable.
        transform.position = Pos;
    }
}
