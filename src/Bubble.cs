/*
 * Replays one of two bubble animations at random intervals, and bubbles parented under an object
 * named Effect also drift right and wrap back to the camera's left side.
 */
using UnityEngine;

public class Bubble : MonoBehaviour {
	public int Timer;
	public Animator ani;
	void Start () {
		ani = GetComponent<Animator>();
		Timer = Random.Range(100 , 150);
	}
	
	void Update () {
		// The timer counts frames, not seconds; the integer Random.Range excludes its maximum, so
		// each wait is 100 to 149 frames.
		Timer--;
		if(Timer <=0)
		{
			Timer = Random.Range(100 , 150);
			if(Random.Range(0,100) < 50)
				ani.Play("Bubble");
			else
				ani.Play("b");
		}

		if(transform.parent.name == "Effect")
		{
			transform.Translate(Vector2.right* Time.deltaTime);
			// With orthographicSize 5 the wrap point is 7.5 units either side of the camera
			// centre.
			if(transform.position.x > Camera.main.transform.position.x + Camera.main.orthographicSize* 3/2)
				transform.position = new Vector2(Camera.main.transform.position.x - Camera.main.orthographicSize * 3/2 , transform.position.y);
		}
	}
}
