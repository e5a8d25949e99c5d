/*
 * Picks one other game to promote when the player leaves. Start fetches a timestamped JSON list,
 * takes the first available entry whose id differs from currentid and whose Android link is not
 * empty, fills the two texts and starts Show to download that entry's Android image. Show puts the
 * image on the icon sprite and rescales it to keep the icon's earlier world size. QuitOrPromote
 * opens the panel on the first call when a game was found, and quits on the next call or when none
 * was found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackPromote : MonoBehaviour
{
    public string currentid;
    private string dataurl = "http://promo-server.example/promote/data3.txt";

    public GameObject panel;    //to control active or inactive    
    /// <summary>
    /// Non-empty only once an entry passes every check, because the loop breaks right after that;
    /// QuitOrPromote uses this to choose between promoting and quitting.
    /// </summary>
    public string gamelink = string.Empty;

    public GameObject icon;
    private string imageurl = string.Empty;

    private string gameid = string.Empty;
    private string title = string.Empty;
    private string des = string.Empty;

    public Text text1;
    public Text text2;    

    private IEnumerator Start()
    {
        dataurl = dataurl + "?p=" + System.DateTime.Now.ToString("yyyyMMddHHmmssffff");
        WWW www;
        www = new WWW(dataurl);
        yield return www;

        List<object> gList = Deserialize(www.text);
        foreach (object g in gList)
        {
            Dictionary<string, object> entry = (Dictionary<string, object>)g;
            // link and image are read before the filters, so every entry needs both objects even
            // when it is skipped.
            Dictionary<string, object> link = (Dictionary<string, object>)entry["link"];
            Dictionary<string, object> image = (Dictionary<string, object>)entry["image"];

            gameid = (string)entry["id"];

            string available = (string)entry["available"];  //yes or no

            if (gameid == currentid)
            {
                continue;
            }

            if (available != "yes")
            {
                continue;
            }

            title = (string)entry["title"];
            des = (string)entry["des"];

            gamelink = (string)link["android"];
            imageurl = (string)image["android"];

            // An entry with an empty Android link is skipped, leaving gamelink empty if no later
            // entry qualifies.
            if (gamelink == string.Empty)
            {
                continue;
            }

            text1.text = title;
            text2.text = des;

            StartCoroutine(Show());

            // Only the first qualifying entry is used.
            break;
        }
    }

    private IEnumerator Show()
    {
        WWW www;
        www = new WWW(imageurl);
        yield return www;

        if (www.error == null)
        {
            // World size of the current sprite, read before the sprite is replaced.
            var sizeX = icon.GetComponent<SpriteRenderer>().bounds.size.x;
            var sizeY = icon.GetComponent<SpriteRenderer>().bounds.size.y;

            var width = www.texture.width;
            var height = www.texture.height;

            icon.GetComponent<SpriteRenderer>().sprite = Sprite.Create(www.texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));

            // Get the conversion factor between the pixel size and the object size.
            var convertX = sizeX * 100 / width;
            // Sprite.Create uses 100 pixels per unit by default, so the new sprite is width/100
            // units wide and this scale restores the old size. For example, an old width of 2
            // units and a 400-pixel texture give a scale of 0.5.
            var convertY = sizeY * 100 / height;

            icon.transform.localScale = new Vector3(convertX, convertY, 1);
        }
    }

    private List<object> Deserialize(string response)
    {
        var dict = MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;
        object data;
        List<object> results = new List<object>();

        if (dict != null && dict.TryGetValue("data", out data))
        {
            results = (List<object>)data;
        }
        return results;
    }

    // Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// A call while the panel is active quits. Otherwise, if a game was found, the panel opens and
    /// both texts are enabled; if none was found, it quits at once.
    /// </summary>
    public void QuitOrPromote()
    {
        
        if (panel.activeSelf)
        {
            Application.Quit();
        }
        else if (gamelink != string.Empty)
        {
            panel.SetActive(true);

            text1.enabled = true;
            text2.enabled = true;
        }
        else
        {
            Application.Quit();
        }
    }
}
