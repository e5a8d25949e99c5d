/*
 * Drives a result panel and its buttons: Lost and Complete show an ad, swap the title sprite and
 * set the star row. The same component sits on several objects, and OnMouseDown, OnMouseUp and
 * Update branch on the GameObject's name, so renaming an object changes its behaviour. The "Menu"
 * object hides this panel and MainGame and shows MenuScreen. The "Retry" object restarts MainGame,
 * first advancing stageIndex when status is Next.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
	public enum Status{
		Retry,
		Next,
		Complete
	}
	public Sprite MenuOn,MenuOff,SubmitOn,SubmitOff;
	public Status status;
	public Transform Title;
	public Transform LostSign;
	public Transform[] Stars;
	public Sprite WinSprite,LostSprite,StarOn,StarOff;
	public void Lost(){
		AD_Controller ad = FindObjectOfType<AD_Controller>();
		if (ad != null) {
			ad.showBanner ();
			// The counter persists across sessions; e.g. stored 11 becomes 12, resets to 0 and
			// calls loadFullAD, while any lower value calls showFullAD instead.
			int count = PlayerPrefs.GetInt ("counts");
			count++;
			if (count >= 12) {
				count = 0;
				ad.loadFullAD ();
			} else {
				ad.showFullAD ();
			}
			PlayerPrefs.SetInt ("counts", count);
			PlayerPrefs.Save ();
		}
		Title.GetComponent<SpriteRenderer> ().sprite = LostSprite;
		LostSign.gameObject.SetActive (true);
		for(int i=0;i<Stars.Length;i++){
			Stars[i].gameObject.SetActive(false);
		}
	}
	public void Complete(int score){
		AD_Controller ad = FindObjectOfType<AD_Controller>();
		if (ad != null) {
			ad.showBanner ();
			int count = PlayerPrefs.GetInt ("counts");
			count++;
			if (count >= 12) {
				count = 0;
				ad.loadFullAD ();
			} else {
				ad.showFullAD ();
			}
			PlayerPrefs.SetInt ("counts", count);
			PlayerPrefs.Save ();
		}
		Title.GetComponent<SpriteRenderer> ().sprite = WinSprite;
		LostSign.gameObject.SetActive (false);
		// Every star is shown dark first, then the first score stars turn white; score 2 with
		// three stars leaves the third black, and score above Stars.Length throws.
		for(int i=0;i<Stars.Length;i++){
			Stars[i].gameObject.SetActive(true);
			Stars[i].GetComponent<SpriteRenderer> ().color = Color.black;
		}
		for(int i=0;i<score;i++){
			Stars[i].GetComponent<SpriteRenderer> ().color = Color.white;
		}
	}
	void OnMouseDown(){
		switch(name){
			case "Menu":
				GetComponent<SpriteRenderer>().sprite = MenuOn;
				break;
			case "Retry":
				GetComponent<SpriteRenderer>().sprite = SubmitOn;
				break;
		}
	}
	void OnMouseUp(){
		switch(name){
		case "Menu":
			GetComponent<SpriteRenderer>().sprite = MenuOff;
			// Hides the panel's parent along with MainGame before showing MenuScreen.
			transform.parent.gameObject.SetActive(false);
			ScreenManager.GetScreens("MainGame").gameObject.SetActive(false);
			ScreenManager.GetScreens("MenuScreen").gameObject.SetActive(true);
			break;
		case "Retry":

			var ad = GameObject.FindObjectOfType<AD_Controller>();
			if (ad != null) {
				ad.hideBanner();
			}

			GetComponent<SpriteRenderer>().sprite = SubmitOff;
			// stageIndex must be incremented before StartGame so the restarted game uses the next
			// stage.
			if(status == Status.Next){
				ScreenManager.GetScreens("MainGame").GetComponent<MainGame>().stageIndex++;
			}
			ScreenManager.GetScreens("MainGame").GetComponent<MainGame>().StartGame();
			break;


		}

	}
	void Update(){
		if (name == "GameOver") {
			if(Input.GetKeyDown(KeyCode.Space)){
				ScreenManager.GetScreens("MainGame").GetComponent<MainGame>().StartGame();
			}
		}
		if (name == "GameOver") {

			if(Input.GetMouseButtonDown(0)){
				Transform Menu = GameObject.Find("Menu").transform;
				Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				if(mouse.x <= Menu.position.x+(Menu.GetComponent<SpriteRenderer>().bounds.size.x/2))
					if(mouse.x >= Menu.position.x-(Menu.GetComponent<SpriteRenderer>().bounds.size.x/2))
						if(mouse.y <= Menu.position.y+(Menu.GetComponent<SpriteRenderer>().bounds.size.y/2))
							if(mouse.y >= Menu.position.y-(Menu.GetComponent<SpriteRenderer>().bounds.size.y/2))
				{
				}
			}
		}
		// Escape runs the same path as releasing the Menu button.
		if (name == "Menu") {
			if(Input.GetKeyDown(KeyCode.Escape)){
				OnMouseUp();
				
			}
		}
	}

}
