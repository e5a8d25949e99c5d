/*
 * Button sprite that turns grey while pressed and acts on release according to its object name.
 * "Prev" and "Next" slide the level map between x 0 and x -10 through LevelSelection.TargetPos,
 * and "Back" swaps the level screen for the menu.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
    public Transform LevelScreen;
    public Transform Map;

    void OnMouseDown()
    {
        GetComponent<SpriteRenderer>().color = Color.gray;
    }
    void OnMouseUp()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
        // The x checks let each page button act only while the target is on the other page.
        if (name == "Prev" && LevelScreen.GetComponent<LevelSelection>().TargetPos.x == -10)
        {
            LevelScreen.GetComponent<LevelSelection>().TargetPos = new Vector3(0, Map.position.y, Map.position.z);
        }
        if (name == "Next" && LevelScreen.GetComponent<LevelSelection>().TargetPos.x == 0)
        {
            LevelScreen.GetComponent<LevelSelection>().TargetPos = new Vector3(-10, Map.position.y, Map.position.z);
        }
        if (name == "Back")
        {
            ScreenManager.GetScreens("LevelScreen").gameObject.SetActive(false);
            ScreenManager.GetScreens("MenuScreen").gameObject.SetActive(true);
        }
    }
}
