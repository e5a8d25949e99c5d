/*
 * Runs a one-time guided tutorial as a state machine that Update advances each frame. In the Right
 * and Left stages a hand sprite slides out and pulses while the player holds the matching half of
 * the screen to push the ball to it. Danger then plays an automatic ball path, End shows the
 * finish, and a final click pauses MainGame. DisableAll runs between stages to hide every shown
 * child and reset the ball and step. Completion is saved in PlayerPrefs under "Tutorial", and
 * Awake reads that key to skip straight to Done.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {
    /// <summary>
    /// Stages run in declared order, and Done makes Update do nothing except leave the switch.
    /// </summary>
    public enum Action{Right, Left, Danger, End, Done}
    public Transform[]Text;
    public Transform RightHand;
    public Transform LeftHand;
    public Transform Ball;
    public Transform Water;
    public Transform Tagg;
    public Transform End;
    public Transform Label;

    public Action action;
    /// <summary>
    /// This is the sub-stage of the Danger path: 0 moves the ball to Water, 1 moves it to Tagg, and
    /// 2 moves it back home.
    /// </summary>
    private int step;

    // Use this for initialization
    private void Awake () {
        if(PlayerPrefs.GetInt("Tutorial") == 1)
        {
            action = Action.Done;
        }
    }
	
    private void DisableAll()
    {
        // GetComponentsInChildren also returns this object's own transform, so the name check
        // keeps the root active while its children are hidden.
        Transform[] children = this.GetComponentsInChildren<Transform>();
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i].gameObject.name != this.name)
                children[i].gameObject.SetActive(false);
        }
        // The ball returns to its local origin and the step is cleared, so each stage starts from
        // the same place.
        this.Ball.localPosition = Vector2.zero;
        step = 0;
    }

	// Update is called once per frame
	private void Update () {
        if (action != Action.Done)
        {
            // The label stays on for every stage until the tutorial is done.
            Label.gameObject.SetActive(true);
        }
        switch (action) {
            case Action.Right:
                RightHand.gameObject.SetActive(true);
                Ball.gameObject.SetActive(true);

                // The hand slides right at 3 units per second until its local x reaches 1, and
                // only then does input count.
                if(RightHand.localPosition.x < 1f)
                {
                    RightHand.Translate(Vector2.right * Time.deltaTime * 3f);
                }
                else
                {
                    Color c = RightHand.GetComponent<SpriteRenderer>().color;
                    // Alpha drops 0.025 each frame, so it goes from 1 to 0 in about 40 frames and
                    // then jumps back to 1, which makes the hand blink.
                    RightHand.GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, c.a - 0.025f);
                    if (RightHand.GetComponent<SpriteRenderer>().color.a <= 0)
                    {
                        RightHand.GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, 1f);
                    }
                    Text[0].gameObject.SetActive(true);
                    if(Input.GetMouseButton(0))
                    {
                        if(Input.mousePosition.x > Screen.width /2 )
                        {
                            Ball.Translate(Vector2.right * Time.deltaTime * 3f);
                            // Holding on the right half moves the ball at 3 units per second; the
                            // stage ends once its world x reaches the hand's.
                            if(Ball.position.x >= RightHand.position.x)
                            {
                                DisableAll();
                                action = Action.Left;
                            }
                        }
                    }
                }
                break;

            case Action.Left:
                LeftHand.gameObject.SetActive(true);
                Ball.gameObject.SetActive(true);

                if (LeftHand.localPosition.x > -1f)
                {
                    LeftHand.Translate(Vector2.right * Time.deltaTime * -3f);
                }
                else
                {
                    Color c = LeftHand.GetComponent<SpriteRenderer>().color;
                    LeftHand.GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, c.a - 0.025f);
                    if (LeftHand.GetComponent<SpriteRenderer>().color.a <= 0)
                    {
                        LeftHand.GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, 1f);
                    }
                    Text[1].gameObject.SetActive(true);
                    if (Input.GetMouseButton(0))
                    {
                        if (Input.mousePosition.x < Screen.width / 2)
                        {
                            Ball.Translate(Vector2.right * Time.deltaTime * -3f);
                            if (Ball.position.x <= LeftHand.position.x)
                            {
                                DisableAll();
                                action = Action.Danger;
                                // This line comes after DisableAll because DisableAll zeroes the
                                // ball's position; the Danger path then starts from local x -0.5.
                                Ball.localPosition = new Vector2(-0.5f, Ball.localPosition.y);
                            }
                        }
                    }
                }
                break;
            case Action.Danger:
                Ball.gameObject.SetActive(true);
                Water.gameObject.SetActive(true);
                Tagg.gameObject.SetActive(true);
                
                // These steps are separate ifs, not else-ifs, so the next step can start in the
                // same frame the previous one finishes.
                if(step == 0)
                {
                    if(Ball.position != Water.position)
                    {
                        // MoveTowards lands exactly on the target once it is within one frame's
                        // distance, so the inequality check ends.
                        Ball.position = Vector2.MoveTowards(Ball.position, Water.position, Time.deltaTime * 3f);
                    }
                    else
                    {
                        step += 1;
                    }
                }
                if(step == 1)
                {
                    if(Ball.position != Tagg.position)
                    {
                        Ball.position = Vector2.MoveTowards(Ball.position, Tagg.position, Time.deltaTime * 3f);
                    }
                    else
                    {
                        step += 1;
                    }
                }
                if (step == 2)
                {
                    // Once the ball is home, the step waits for a fresh tap rather than a held
                    // button before moving on.
                    if (Ball.localPosition != Vector3.zero)
                    {
                        Ball.localPosition = Vector2.MoveTowards(Ball.localPosition, Vector2.zero, Time.deltaTime * 3f);
                    }
                    else
                    {
                        Text[2].gameObject.SetActive(true);
                        if (Input.GetMouseButtonDown(0))
                        {
                            action = Action.End;
                            DisableAll();
                        }
                    }
                }

                break;
            case Action.End:
                Ball.gameObject.SetActive(true);
                End.gameObject.SetActive(true);
                Text[3].gameObject.SetActive(true);
                // The ball approaches End at 1 unit per second.
                if (Ball.position != End.position)
                {
                    Ball.position = Vector2.MoveTowards(Ball.position, End.position, Time.deltaTime);
                    // While the ball is above End, it also drops an extra 0.5 units per second.
                    if (Ball.position.y > End.position.y)
                    {
                        Ball.Translate(Vector2.up * Time.deltaTime * -0.5f);
                    }
                }
                else
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        action = Action.Done;
                        DisableAll();
                        // The game is paused first, and then the key is saved, so the tutorial
                        // does not run again on later launches.
                        GameObject.Find("MainGame").GetComponent<MainGame>().PauseGame();
                        PlayerPrefs.SetInt("Tutorial", 1);
                    }
                }
                break;
        }
	}
}
