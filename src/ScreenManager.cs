/*
 * Finds screen transforms by name in an inspector-filled list; the static GetScreens first looks
 * up the object named "ScreenManager", and the lookup returns null when no non-null entry matches.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    public Transform[] Screens;

    public Transform GetScreenByName(string name)
    {
        for (int i = 0; i < Screens.Length; i++)
        {
            if (Screens[i] && Screens[i].name == name)
            {
                return Screens[i];
            }
        }
        return null;
    }

    public static Transform GetScreens(string name)
    {
        return GameObject.Find("ScreenManager").GetComponent<ScreenManager>().GetScreenByName(name);
    }
}
