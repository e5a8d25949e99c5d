/*
 * Plays an intro. Sprites fade in one after another at 0.01 alpha per frame, about 100 frames
 * each, and once all are opaque a click fades them all out together. When every alpha reaches zero
 * the menu is shown, this object is disabled and PlayerPrefs "Story" is set to 1, so later
 * launches skip straight to the menu in Start.
 */
using UnityEngine;

public class Story : MonoBehaviour
{
    public Transform[] sprite;

    private bool isFadingOut;

    void Start()
    {
        // The game screen is hidden whether or not the intro plays.
        ScreenManager.GetScreens("MainGame").gameObject.SetActive(false);

        if (PlayerPrefs.GetInt("Story") == 1)
        {
            ScreenManager.GetScreens("MenuScreen").gameObject.SetActive(true);
            gameObject.SetActive(false);
        }

        AD_Controller AdController = FindObjectOfType<AD_Controller>();
        if (AdController != null)
        {
            AdController.hideBanner();
        }
    }

    void Update()
    {
        if (isFadingOut == false)
        {
            for (int i = 0; i < sprite.Length; i++)
            {
                if (sprite[i].GetComponent<SpriteRenderer>().color.a < 1.0f)
                {
                    Color Alpha = sprite[i].GetComponent<SpriteRenderer>().color;
                    sprite[i].GetComponent<SpriteRenderer>().color = new Color(Alpha.r, Alpha.g, Alpha.b, Alpha.a + 0.01f);
                    // The break lets only the first sprite that isn't yet opaque brighten each
                    // frame, which gives the one-by-one reveal.
                    break;
                }
            }
        } else
        {
            for (int i = 0; i < sprite.Length; i++)
            {
                if (sprite[i].GetComponent<SpriteRenderer>().color.a > 0.0f)
                {
                    Color Alpha = sprite[i].GetComponent<SpriteRenderer>().color;
                    sprite[i].GetComponent<SpriteRenderer>().color = new Color(Alpha.r, Alpha.g, Alpha.b, Alpha.a - 0.01f);
                }
            }

            for (int i = 0; i < sprite.Length; i++)
            {
                if (sprite[i].GetComponent<SpriteRenderer>().color.a > 0.0f)
                {
                    // Any sprite still visible delays the switch to the menu until a later frame.
                    return;
                }
            }

            ScreenManager.GetScreens("MenuScreen").gameObject.SetActive(true);
            gameObject.SetActive(false);

            PlayerPrefs.SetInt("Story", 1);
        }

        if (Input.GetMouseButtonDown(0))
        {
            for (int i = 0; i < sprite.Length; i++)
            {
                // Clicks are ignored until every sprite is fully opaque, so the fade-out cannot
                // start early.
                if (sprite[i].GetComponent<SpriteRenderer>().color.a < 1.0f)
                {
                    return;
                }
            }

            isFadingOut = true;
        }
    }
}
