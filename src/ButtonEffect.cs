/*
 * Idles for a random number of physics ticks, then runs a wobble on the button: a full spin either
 * way or a pulse in scale. While Timer is positive, Action is re-rolled each tick; once Timer
 * reaches zero, that last choice runs every tick until it resets Timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonEffect : MonoBehaviour {
	public int Timer;
	int Action;
	void Start () {
		Timer = Random.Range(50,100);	
	}

	void FixedUpdate () {
		Timer--;
		if(Timer <= 0)
			switch(Action)
		{
			case 0:
				transform.localEulerAngles += new Vector3(0,0,-10);
				// Euler z reads back in 0 to 360, so from 0 the angle runs 350, 340, ... 10 and
				// resets after a full turn.
				if(transform.localEulerAngles.z < 20)
				{
					transform.localEulerAngles = Vector3.zero;
					Timer = Random.Range(50,200);
				}
				break;
			case 1:
				transform.localEulerAngles += new Vector3(0,0,+10);
				if(transform.localEulerAngles.z > 340)
				{
					transform.localEulerAngles = Vector3.zero;
					Timer = Random.Range(50,200);
				}
				break;
			case 2:
				// Timer keeps falling below zero, giving four 8-tick phases of +0.2, -0.2, +0.2,
				// -0.2 scale, peaking at 1.6 over the start.
				if(Timer > -8)
					transform.localScale += Vector3.one * 0.2f;
				else if(Timer > -16)
					transform.localScale -= Vector3.one * 0.2f;
				else if(Timer > -24)
					transform.localScale += Vector3.one * 0.2f;
				else if(Timer > -32)
					transform.localScale -= Vector3.one * 0.2f;
				else
				{
					Timer = Random.Range(50,200);
					transform.localScale = Vector3.one;
				}

				break;
			case 3:
				
				break;
			case 4:
				
				break;
		}
		else 
			Action = Random.Range(0 , 3);

	}
}
