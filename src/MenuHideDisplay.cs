/*
 * Animates a collapsible button menu, with this object as the toggle. Start records each button's
 * open position and stacks all of them on the toggle, starting hidden. OnMouseDown only flips
 * isHide, and Update moves everything one step per frame toward that state: the buttons slide at 4
 * units per second, CenterBtn spins between 0 and 180 degrees, and FrameBtn slides between local y
 * -1.28 and 1.28.
 */
using UnityEngine;

public class MenuHideDisplay : MonoBehaviour
{
    private bool isHide;

    public Transform[] Button;
    public Vector3[] BtnPos;

    public Transform CenterBtn;
    public Transform FrameBtn;

    void Start()
    {
        BtnPos = new Vector3[Button.Length];
        for (int i = 0;  i < Button.Length; i++)
        {
            // The open position keeps each button's own y but takes this object's x, so the
            // buttons open in a vertical line.
            Button[i].position = new Vector2(transform.position.x, Button[i].position.y);
            BtnPos[i] = Button[i].position;

            Button[i].position = transform.position;
        }

        isHide = true;
        FrameBtn.localPosition = new Vector2(FrameBtn.localPosition.x, -1.28f);
        CenterBtn.localEulerAngles = new Vector3(0, 0, 0);
    }

    void OnMouseDown()
    {
        // Clicks are ignored while CenterBtn is mid-spin, so an animation cannot be reversed
        // halfway.
        if (Mathf.RoundToInt(CenterBtn.localEulerAngles.z) != 0 && Mathf.RoundToInt(CenterBtn.localEulerAngles.z) != 180)
        {
            return;
        }

        isHide = !isHide;
    }

    void Update()
    {
        if (isHide == true)
        {
            for (int i = 0; i < Button.Length; i++)
            {
                Button[i].position = Vector2.MoveTowards(Button[i].position, transform.position, Time.deltaTime * 4.0f);
                // Colliders are off while hidden so stacked buttons can't be clicked; they come
                // back on as soon as opening starts.
                Button[i].GetComponent<Collider2D>().enabled = false;
            }

            // Ten degrees per frame takes 180 down to 0 in 18 frames; a value that wrapped below 0
            // reads near 360, fails the 200 bound and snaps to 0.
            if (CenterBtn.localEulerAngles.z > 0 && CenterBtn.localEulerAngles.z <= 200)
            {
                CenterBtn.localEulerAngles -= new Vector3(0, 0, 10);
            }
            else
            {
                CenterBtn.localEulerAngles = new Vector3(0, 0, 0);
            }

            FrameBtn.localPosition = Vector2.MoveTowards(FrameBtn.localPosition, new Vector2(FrameBtn.localPosition.x, -1.28f), Time.deltaTime * 5.0f);
        } else
        {
            for (int i = 0; i < Button.Length; i++)
            {
                Button[i].position = Vector2.MoveTowards(Button[i].position, BtnPos[i], Time.deltaTime * 4.0f);
                Button[i].GetComponent<Collider2D>().enabled = true;
            }

            // Opening spins 0 up to 180 in 18 frames, then holds at 180.
            if (CenterBtn.localEulerAngles.z < 180)
            {
                CenterBtn.localEulerAngles += new Vector3(0, 0, 10);
            } else
            {
                CenterBtn.localEulerAngles = new Vector3(0, 0, 180);
            }

            FrameBtn.localPosition = Vector2.MoveTowards(FrameBtn.localPosition, new Vector2(FrameBtn.localPosition.x, 1.28f), Time.deltaTime * 5.0f);
        }
    }
}
