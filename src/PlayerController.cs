/*
 * Drives a bouncing ball player. While isActive, Update steers it from arrow keys or from presses
 * on either half of the screen. FixedUpdate spins the sprite and runs a hand-made bounce, in which
 * JumpSpeed decays each step and is reset by point probes or collision normals. Triggers end the
 * run: the portal starts a delayed win, spikes a delayed loss, and "dim" pickups add score.
 * Falling below y -3 or passing local x 200 is reported to the MainGame screen.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public Transform Ball;

    public float MoveSpeed;
    public float JumpSpeed;
    /// <summary>
    /// Holds the inspector launch speed, because JumpSpeed is reused as the current vertical
    /// velocity and changes every step.
    /// </summary>
    private float JumpVelocity;

    private int Direction = 1;

    internal bool isActive;
    private bool isComplete;

    void Start ()
    {
        Direction = 1;
        JumpVelocity = JumpSpeed;
    }
	
	void Update ()
    {
        if (isActive == true)
        {
            Moving();
        }
        
        if (isComplete == true)
        {
            transform.Translate(Vector2.right * Time.deltaTime * 0.5f);
        }
	}

    void FixedUpdate()
    {
        if (isActive == true)
        {
            RotateBall();
            Jumping();
        }
    }

    void RotateBall()
    {
        // Minus 15 degrees per step times Direction makes the ball roll the way it last moved.
        Ball.localEulerAngles += new Vector3(0, 0, -15 * Direction);
    }

    void Jumping()
    {
        // Gravity is a fixed 0.2 per physics step; e.g. JumpSpeed 6 reaches 0, the top of the arc,
        // after 30 steps and then goes negative.
        JumpSpeed -= 0.2f;
        transform.Translate(Vector2.up * JumpSpeed * Time.deltaTime);

        Vector2 DownPoint = new Vector2(transform.position.x, transform.position.y - Ball.GetComponent<SpriteRenderer>().bounds.size.y / 2.0f);
        // A zero-length raycast only reports a collider covering its start point, so these probe
        // just below and just above the sprite bounds.
        RaycastHit2D DownRay = Physics2D.Raycast(DownPoint, -Vector2.up, 0.0f);

        Vector2 UpPoint = new Vector2(transform.position.x, transform.position.y + Ball.GetComponent<SpriteRenderer>().bounds.size.y / 2.0f);
        RaycastHit2D UpRay = Physics2D.Raycast(UpPoint, Vector2.up, 0.0f);

        // Landing on a solid collider relaunches at full JumpVelocity; hitting one overhead sends
        // the ball down at half that speed.
        if (DownRay && DownRay.transform.GetComponent<Collider2D>() && DownRay.transform.GetComponent<Collider2D>().isTrigger == false)
        {
            JumpSpeed = JumpVelocity;
            SoundManager.PlaySounds("Hit");
        }

        if (UpRay && UpRay.transform.GetComponent<Collider2D>() && UpRay.transform.GetComponent<Collider2D>().isTrigger == false)
        {
            JumpSpeed = -JumpVelocity / 2;
            SoundManager.PlaySounds("Hit");
        }
    }

    void Moving()
    {
        // && binds tighter than ||, so this means a press on the left half or the Left arrow; a
        // press exactly at mid-screen moves neither way.
        if (Input.GetMouseButton(0) && Input.mousePosition.x < Screen.width / 2 || Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Translate(Vector2.right * Time.deltaTime * -MoveSpeed);
            Direction = -1;

            Vector2 Point = new Vector2(transform.position.x - Ball.GetComponent<SpriteRenderer>().bounds.size.x / 2, transform.position.y);
            RaycastHit2D Ray = Physics2D.Raycast(Point, -Vector2.right, 0.0f);

            // The ball moves first and then probes its leading edge; if that point is inside a
            // solid collider, the move is undone, so walls stop it.
            if (Ray && Ray.transform.GetComponent<Collider2D>().isTrigger == false)
            {
                transform.Translate(Vector2.right * Time.deltaTime * MoveSpeed);
            }
        }

        if (Input.GetMouseButton(0) && Input.mousePosition.x > Screen.width / 2 || Input.GetKey(KeyCode.RightArrow))
        {
            transform.Translate(Vector2.right * Time.deltaTime * MoveSpeed);
            Direction = 1;

            Vector2 Point = new Vector2(transform.position.x + Ball.GetComponent<SpriteRenderer>().bounds.size.x / 2, transform.position.y);
            RaycastHit2D Ray = Physics2D.Raycast(Point, Vector2.right, 0.0f);

            if (Ray && Ray.transform.GetComponent<Collider2D>().isTrigger == false)
            {
                transform.Translate(Vector2.right * Time.deltaTime * -MoveSpeed);
            }
        }

        // Checked only while isActive, since Moving runs only then.
        if (transform.position.y < -3.0f)
        {
            LoseGame();
        }

        if (transform.localPosition.x > 200)
        {
            CompleteGame();
        }
    }

    void LoseGame()
    {
        ScreenManager.GetScreens("MainGame").GetComponent<MainGame>().LoseGame();
        SoundManager.PlaySounds("Lose");
    }

    void CompleteGame()
    {
        ScreenManager.GetScreens("MainGame").GetComponent<MainGame>().CompleteGame();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Only the first contact's normal counts; above 0.8 is a floor and below -0.8 a ceiling,
        // and side hits leave JumpSpeed alone.
        Vector2 Hit = col.contacts[0].normal;

        if (Hit.y > 0.8)
        {
            JumpSpeed = JumpVelocity;
            SoundManager.PlaySounds("Hit");
        }

        if (Hit.y < -0.8)
        {
            JumpSpeed = -JumpVelocity / 2;
            SoundManager.PlaySounds("Hit");
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "Portal")
        {
            // After the portal the player stops steering but keeps drifting right until Win runs
            // 1.5 s later.
            // Clears any pending LoseGame so a spike hit just before the portal cannot also lose the
            // level.
            CancelInvoke();
            Invoke("Win", 1.5f);
            isActive = false;
            ScreenManager.GetScreens("MainGame").GetComponent<MainGame>().isActive = false;
            isComplete = true;
        }

        // Touching a spike plays the death animation and loses after a 1 s delay; isActive stops
        // movement meanwhile, and a second spike or one after the portal is ignored.
        if (isActive && (col.gameObject.name.Contains("tagg") || col.gameObject.name == "spikes"))
        {
            isActive = false;
            Ball.GetComponent<Animator>().SetInteger("state", 1);
            Invoke("LoseGame", 1.0f);
            SoundManager.PlaySounds("Spike");
        }

        // The pickup is deactivated so it scores once; CheckUnlock runs after the score rises.
        if (col.gameObject.name.Contains("dim"))
        {
            col.gameObject.SetActive(false);
            ScreenManager.GetScreens("MainGame").GetComponent<MainGame>().Score++;
            ScreenManager.GetScreens("MainGame").GetComponent<MainGame>().CheckUnlock();
            SoundManager.PlaySounds("Red");
        }
    }

    void Win()
    {
        // Stops the drift and any pending invokes, then reports completion.
        isComplete = false;
        CancelInvoke();
        CompleteGame();
    }
}
