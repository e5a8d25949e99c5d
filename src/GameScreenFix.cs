/*
 * Places the sprite horizontally against the left or right edge of an orthographic camera view,
 * once in Awake.
 */
using UnityEngine;

public class GameScreenFix : MonoBehaviour {

	public bool OnLeftSide;//true:位於最左側
	public float MarginX;//Margin space
	
	void Awake(){
		int Dir = OnLeftSide ? -1 : 1;//決定顯示的方向
		// orthographicSize times the aspect ratio is half the view width; margin and half the
		// sprite width move it inward.
		float posX = Camera.main.transform.position.x
			+ Camera.main.orthographicSize * Screen.width / Screen.height * Dir
				- MarginX * Dir
				- GetComponent<SpriteRenderer>().bounds.size.x / 2 * Dir;
		transform.position = new Vector2(posX, transform.position.y);
	}
}
