/*
 * Fetches a JSON list of promoted games when the object starts and picks the first entry that is
 * marked available, is not the one excluded id, and has been shown fewer than five times according
 * to PlayerPrefs. It then downloads that game's picture and a close icon, and sets hasAD and the
 * AD flags once they arrive. A later ShowPromote call counts one showing and sets ready, which
 * lets OnGUI draw the clickable picture.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic;
using MiniJSON;
public class CrossPromote : MonoBehaviour
{
	private Texture btnTexture; 
	private Texture closeTexture; 
	private string closeimg= "http://zalretec-studio.example/promote/close.png";
	private string dataurl= "http://zalretec-studio.example/promote/data.txt";
	private string gamelink=string.Empty;
	private string imageurl=string.Empty;
	private string gameid=string.Empty;
	public bool hasAD =false;
	public bool ready=false;
	public AD_Controller AD;
	IEnumerator Start () {
		WWW www = new WWW(dataurl);
		yield return www;
		List<object> gList= Deserialize(www.text);  
		foreach (object g in gList)  
		{  
			Dictionary<string, object> entry = (Dictionary<string, object>)g;  
			Dictionary<string, object> link = (Dictionary<string, object>)entry[ "link" ];   
			Dictionary<string, object> image = (Dictionary<string, object>)entry[ "image" ];  
			gameid = (string)entry[ "id" ]; 
            string available = (string) entry["available"];
            if (gameid== "com.zalretec.waterga")
            {
                continue;
            }
            if (available != "yes")
            {
                continue;
            }
            // Showings are counted per game id in PlayerPrefs, and an id never stored reads as 0.
            int shown =PlayerPrefs.GetInt (gameid);
			if(shown<5)
			{
				gamelink = (string)link[ "android" ];  
				imageurl = (string)image[ "android" ];
			    StartCoroutine( Show ());
			}
            else
            {
                continue;
            }
            // The loop breaks only after a game is chosen, so at most one Show coroutine runs.
            break;
        }
	}
	public void  ShowPromote()
	{
		int i=PlayerPrefs.GetInt (gameid);
		if(i<5)
		{
			ready=true;	
			i++;
			PlayerPrefs.SetInt (gameid,i);
			PlayerPrefs.Save ();			
		}
		else
		{
			hasAD =false;
			ready=false;
            AD.flg_promotead = false;
            AD.is_fullad = false;
		}
	}
	IEnumerator  Show()
	{
		WWW www = new WWW(imageurl);
		yield return www;

		WWW closeWww = new WWW(closeimg);
		yield return closeWww;

		if (www.error == null) {
			btnTexture= www.texture;
			closeTexture= closeWww.texture;
			hasAD = true;
            AD.is_fullad = true;
            AD.flg_promotead = true;
		} 
	}
	void OnGUI () 
	{  
		if (!ready)
		{
			return;
		}
		if (btnTexture) 
		{
			// This uses integer math: at width 1080 the picture is 864 wide and 864/3*5 = 1440
			// tall, a 3:5 shape.
			if (GUI.Button(new Rect(Screen.width/10, Screen.height/10, Screen.width*8/10, Screen.width*8/10/3*5), btnTexture))  
			{  
				Application.OpenURL(gamelink);  
			} 
			// The close button is a square a tenth of the width; at width 1080 it covers x 864 to
			// 972, flush with the picture's right edge, and sits its own size above the picture's
			// top.
			if (GUI.Button(new Rect(Screen.width*9/10-Screen.width/10, Screen.height/10-Screen.width/10, Screen.width/10, Screen.width/10), closeTexture))  
			{  
				this.gameObject.SetActive(false);
			} 
		} 
	}
	List<object> Deserialize(string response)  
	{  
		Dictionary<string, object> dict = Json.Deserialize(response) as Dictionary<string, object>; 
		object data; 
		List<object> results=new List<object>();
		// JSON that is not an object, or that has no data key, gives an empty list, so Start loops
		// zero times.
		if (dict != null && dict.TryGetValue("data", out data))  
		{  
			results = (List<object>)data;  
		}  
		return results;
	}  
}
