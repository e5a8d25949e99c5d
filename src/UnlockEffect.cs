/*
 * Plays an unlock animation on a sprite. InitEffect sets the sprite to black at normal size and
 * angle, and PlayEffect starts ZoomIn. Update then steps through ZoomIn and Rotate each frame
 * until the sprite reaches Unlocked, and the sprite stays idle in Start and Unlocked.
 */
using UnityEngine;

public class UnlockEffect : MonoBehaviour {
    public enum Effect { Start, ZoomIn, Rotate, ZoomOut, Unlocked};
    public Effect eff;
    public void InitEffect()
    {
        this.GetComponent<SpriteRenderer>().color = Color.black;
        this.transform.localEulerAngles = Vector3.zero;
        this.transform.localScale = Vector3.one;
        eff = Effect.Start;
    }
    public void PlayEffect()
    {
        eff = Effect.ZoomIn;
    }
    private void Update()
    {
        switch (eff)
        {
            case Effect.ZoomIn:
                ZoomIn();
                break;
            case Effect.Rotate:
                Rotate();
                break;
        }
    }
    private void ZoomIn()
    {
        if(this.GetComponent<SpriteRenderer>().color != Color.white)
        {
            Color c = this.GetComponent<SpriteRenderer>().color;
            // Each frame brightens by 0.05 and grows by 0.1, so from black it reaches white in
            // about 20 frames at about scale 3.
            this.GetComponent<SpriteRenderer>().color = new Color(c.r + 0.05f, c.b + 0.05f, c.g + 0.05f, c.a);
            this.transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
        }
        else
        {
            eff = Effect.Rotate;
        }
    }
    private void Rotate()
    {
        // The sprite shrinks 0.1 and turns 10 degrees per frame, about 20 frames from scale 3, and
        // then snaps exactly to scale 1 with zero rotation.
        if(this.transform.localScale.x > 1)
        {
            this.transform.localScale -= new Vector3(0.1f, 0.1f, 0.1f);
            this.transform.localEulerAngles += new Vector3(0, 0, 10);
        }
        else
        {
            this.transform.localScale = Vector3.one;
            this.transform.localEulerAngles = new Vector3(0, 0, 0);
            eff = Effect.Unlocked;
        }
    }
}
