/*
 * Scrolls two cloud sprites left at Speed units per second and leapfrogs them so the sky stays
 * covered.
 */
using UnityEngine;

public class Clouds : MonoBehaviour {
	public Transform Cloud01 , Cloud02;
	public float Speed;
	float PosX;

	void Start () {
		// Camera x minus orthographicSize times the aspect ratio is the screen's left edge, so
		// Cloud01's left edge starts there.
		PosX = Camera.main.transform.position.x - Camera.main.orthographicSize * Screen.width / Screen.height + Cloud01.GetComponent<SpriteRenderer>().bounds.size.x/2;
		Cloud01.position = new Vector2(PosX , 1);
		// The second cloud sits one width plus a twentieth of a width further right.
		PosX = Cloud01.position.x + Cloud01.GetComponent<SpriteRenderer>().bounds.size.x + Cloud01.GetComponent<SpriteRenderer>().bounds.size.x/20;
		Cloud02.position = new Vector2(PosX , 1);
		// PosX is reused from here on as the fixed spacing between the clouds.
		PosX = Cloud02.position.x - Cloud01.position.x;
	}

	void Update () {

		Cloud01.Translate(-Vector2.right * Time.deltaTime * Speed);
		Cloud02.Translate(-Vector2.right * Time.deltaTime * Speed);

		//Cloud Left
		if(Cloud01.position.x < Camera.main.transform.position.x)
			Cloud02.position = new Vector2(Cloud01.position.x + PosX , 1);
		if(Cloud02.position.x < Camera.main.transform.position.x)
			Cloud01.position = new Vector2(Cloud02.position.x + PosX, 1);
	}
}
