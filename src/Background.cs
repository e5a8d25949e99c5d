/*
 * Keeps a background scrolling without gaps by leapfrogging two sprites: whenever one falls left
 * of the camera centre, the other is placed one sprite width to its right.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background : MonoBehaviour {
	public Transform BG01;
	public Transform BG02;

	void Awake () {

	}
	
	void Update () {

		//Background 左循環
		if(BG01.position.x < Camera.main.transform.position.x)
			BG02.position = new Vector2(BG01.position.x + BG01.GetComponent<SpriteRenderer>().bounds.size.x , BG01.position.y);

		// BG01's width is used in both branches, so the two sprites are treated as equally wide.
		if(BG02.position.x < Camera.main.transform.position.x)
			BG01.position = new Vector2(BG02.position.x + BG01.GetComponent<SpriteRenderer>().bounds.size.x, BG01.position.y);
		}
}
