/*
 * One stage tile on the level map, named by its stage number, which is also its PlayerPrefs key: 0
 * means locked, 1 means unlocked with no stars, and n shows n-1 stars. Releasing an unlocked tile
 * starts that stage in MainGame.
 */
using UnityEngine;

public class LevelObject : MonoBehaviour {
	public Sprite MouseDown;
	public Sprite MouseUp;
	public Transform[] Stars;
	public Transform BG;

	void OnMouseDown()
	{

	}
	void OnMouseUp()
	{
		// Taps are also ignored while the map is between its two page positions, that is, while it
		// slides.
		if (PlayerPrefs.GetInt(name) == 0 || 
            transform.parent.position.x > -10 && transform.parent.position.x < 0)
			return;

		ScreenManager.GetScreens ("MainGame").gameObject.SetActive (true);
		ScreenManager.GetScreens ("MainGame").GetComponent<MainGame> ().stageIndex = int.Parse(name) - 1;
		ScreenManager.GetScreens ("MainGame").GetComponent<MainGame> ().StartGame();
		ScreenManager.GetScreens ("LevelScreen").gameObject.SetActive (false);
		BG.gameObject.SetActive (false);
	}
	public void InitObject()
	{
		for (int i = 0; i < Stars.Length; i++)
		{
			Stars[i].gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetInt(name) == 0)
		{
			GetComponent<SpriteRenderer>().color = Color.gray;
		}
		else
		{
			GetComponent<SpriteRenderer>().color = Color.white;
			// A stored value of 3 activates Stars[0] and Stars[1].
			for (int i = 1; i < PlayerPrefs.GetInt(name); i++)
			{
				Stars[i - 1].gameObject.SetActive(true);
			}
		}
	}
}
