using UnityEngine;

public class BackPromoteButton : MonoBehaviour {

    public BackPromote backpromote;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The action depends on this object's name: "download" and "ticon" open the promoted link, and
    /// "exit" quits.
    /// </summary>
    void OnMouseDown()
    {
        // jump to other site or App       
        if (this.name == "download")
        {
            Application.OpenURL(backpromote.gamelink);
        }

        if (this.name == "ticon")
        {
            Application.OpenURL(backpromote.gamelink);
        }

        if (this.name == "exit")
        {
            Application.Quit();
        }
    }
}
