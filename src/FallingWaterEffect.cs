/*
 * Drops a water sprite from above the view to a random height, plays a splash there for a random
 * number of frames, then respawns it above the view at a new random height. Awake and the timer
 * expiry in Update both reset the state the same way.
 */
using UnityEngine;

public class FallingWaterEffect : MonoBehaviour {
	public float WaterPos;
	Animator ani;
	public Sprite sprite;
	int Timer = 100;

	void Awake () {
		Timer = Random.Range(100,400);
		// The target height is picked between a quarter of orthographicSize above the camera
		// centre and the bottom edge of the view.
		float Up = Camera.main.transform.position.y + Camera.main.orthographicSize/4; 
		float Down = Camera.main.transform.position.y - Camera.main.orthographicSize;
		WaterPos = Random.Range(Up , Down);
		// Twice orthographicSize above the centre is one full view height above the top edge, so
		// the drop starts off screen.
		transform.position = new Vector2(transform.position.x , Camera.main.transform.position.y + Camera.main.orthographicSize*2);
	}

	void Start () {
		ani = GetComponent<Animator>();
		// Start runs after Awake, so this roll replaces the one made there.
		Timer = Random.Range(100 , 400);
	}
	
	void Update () {
		if(transform.position.y < WaterPos)
		{
			ani.Play("fball");
			Timer--;
			if(Timer < 0)
			{
				Timer = Random.Range(100 , 400);
				float Up = Camera.main.transform.position.y + Camera.main.orthographicSize/4; 
				float Down = Camera.main.transform.position.y - Camera.main.orthographicSize;
				WaterPos = Random.Range(Up , Down);
				transform.position = new Vector2(transform.position.x , Camera.main.transform.position.y + Camera.main.orthographicSize*2);
			}
		}
		else{
			ani.Play("fallingw");
			// Falls at 10 units per second until it passes WaterPos.
			transform.Translate(Vector2.up*Time.deltaTime * -10);
			GetComponent<SpriteRenderer>().sprite = sprite;
		}
	}
}
