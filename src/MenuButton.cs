/*
 * One component shared by several menu objects, branching on the GameObject's name: "startScreen"
 * stretches to fill the camera view, "GuideText" dismisses the tutorial, and "Start", "Guide",
 * "Score", "Gotit", "Rate" and "More" act as press-and-release buttons. OnMouseDown only changes
 * the look, either a pressed sprite or a grey tint, and OnMouseUp restores it and performs the
 * action. Most actions toggle screens looked up through ScreenManager.GetScreens. Renaming an
 * object in the scene quietly drops its behaviour, because no case matches.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour
{
    /// <summary>
    /// Each On/Off pair is a pressed and released look; only the pair matching the object's name is
    /// ever used.
    /// </summary>
    public Sprite StartOn;
    public Sprite StartOff;
    public Sprite GuideOn;
    public Sprite GuideOff;
    public Sprite ScoreOn;
    public Sprite ScoreOff;
    public Sprite GotitOn;
    public Sprite GotitOff;

    public Transform BG;

    private void Awake()
    {
        if (name == "startScreen")
        {
            // Scale equals visible world size divided by the sprite's current world size; e.g.
            // orthographicSize 5 at 1920x1080 shows 17.78 by 10 units, so a sprite 8.89 by 5 units
            // gets scale 2 by 2. Bounds already include the current scale, so this is exact only
            // when the object starts at scale 1.
            transform.localScale = new Vector2(Camera.main.orthographicSize * 2.0f * Screen.width / Screen.height / GetComponent<SpriteRenderer>().bounds.size.x,
                Camera.main.orthographicSize * 2 / GetComponent<SpriteRenderer>().bounds.size.y);
        }
    }

    void Update()
    {
        // Escape here and a click below do the same swap, so either one returns from the tutorial
        // to the menu.
        if (name == "GuideText" && Input.GetKeyDown(KeyCode.Escape))
        {
            ScreenManager.GetScreens("MenuScreen").gameObject.SetActive(true);
            ScreenManager.GetScreens("Tutorial").gameObject.SetActive(false);
        }

        // Escape while the Start button is live hands back/quit handling to BackPromote.
        if (name == "Start" && Input.GetKeyDown(KeyCode.Escape))
        {
            // Assumes a BackPromote exists in the scene; if FindObjectOfType returns null the call
            // throws.
            FindObjectOfType<BackPromote>().QuitOrPromote();
        }

        if (name == "GuideText" && Input.GetMouseButtonDown(0))
        {
            ScreenManager.GetScreens("MenuScreen").gameObject.SetActive(true);
            ScreenManager.GetScreens("Tutorial").gameObject.SetActive(false);
        }
    }

    void OnMouseDown()
    {
        // Pressing only gives visual feedback; nothing switches until release.
        switch (name)
        {
            case "Start":
                GetComponent<SpriteRenderer>().sprite = StartOn;
                break;

            case "Guide":
                GetComponent<SpriteRenderer>().sprite = GuideOn;
                break;

            case "Score":
                GetComponent<SpriteRenderer>().sprite = ScoreOn;
                break;

            case "Gotit":
                GetComponent<SpriteRenderer>().sprite = GotitOn;
                break;

            // Rate and More have no sprite pair, so they dim to grey while held and go back to
            // white on release.
            case "Rate":
                GetComponent<SpriteRenderer>().color = Color.gray;
                break;

            case "More":
                GetComponent<SpriteRenderer>().color = Color.gray;
                break;
        }
    }

    void OnMouseUp()
    {
        // Unity calls OnMouseUp on the object that got the press even if the pointer was released
        // elsewhere, so dragging off a button still triggers its action.
        switch (name)
        {
            case "Start":
                GetComponent<SpriteRenderer>().sprite = StartOff;
                ScreenManager.GetScreens("MenuScreen").gameObject.SetActive(false);
                ScreenManager.GetScreens("LevelScreen").gameObject.SetActive(true);
                // The level map is rebuilt after the level screen is activated, on every release
                // of Start.
                ScreenManager.GetScreens("LevelScreen").GetComponent<LevelSelection>().InitLevelMap();
                break;

            case "Guide":
                GetComponent<SpriteRenderer>().sprite = GuideOff;
                ScreenManager.GetScreens("MenuScreen").gameObject.SetActive(false);
                ScreenManager.GetScreens("Tutorial").gameObject.SetActive(true);
                break;

            case "Score":
                GetComponent<SpriteRenderer>().sprite = ScoreOff;
                GameCenter.ShowHighScore();
                break;

            case "Gotit":
                GetComponent<SpriteRenderer>().sprite = GotitOff;
                ScreenManager.GetScreens("MenuScreen").gameObject.SetActive(true);
                ScreenManager.GetScreens("Tutorial").gameObject.SetActive(false);
                break;

            case "Rate":
                GetComponent<SpriteRenderer>().color = Color.white;
                GameCenter.Rate();
                break;

            case "More":
                GetComponent<SpriteRenderer>().color = Color.white;
                GameCenter.More();
                break;
        }
    }

    void OnEnable()
    {
        // Runs every time the Start button is enabled again, so BG reappears whenever the menu
        // comes back; BG must be assigned on that object.
        if (name == "Start")
        {
            BG.gameObject.SetActive(true);
        }
    }
}
