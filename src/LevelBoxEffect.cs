/*
 * Drifting decorative box. After a random delay it scales up at a random spot, then rises at a
 * random speed until its local y passes 2. It then shrinks while drifting upward and respawns with
 * fresh random values. FixedUpdate drives this cycle through action, running one step of the
 * current phase per fixed tick.
 */
using System;
using UnityEngine;

public class LevelBoxEffect : MonoBehaviour
{
    public enum Act
    {
        Appear,
        Disappear,
        GrowUp
    }

    public Act action;
    int Timer;
    float Speed, Size;

    void Awake()
    {
        SetPosition();
    }
    void SetPosition()
    {
        transform.localPosition = new Vector2(UnityEngine.Random.Range(-2.5f, 2.5f), UnityEngine.Random.Range(-1f, -2f));

        // The int Range excludes its max, so the delay is 10 to 199 fixed steps; SetPosition
        // resets it on every respawn, so each cycle waits again before it starts.
        Timer = UnityEngine.Random.Range(10, 200);
        Speed = UnityEngine.Random.Range(0.2f, 2f);
        Size = UnityEngine.Random.Range(1f, 3f);
        action = Act.Appear;
    }
    void Appear()
    {
        if (transform.localScale.x < Size)
        {
            transform.localScale += Vector3.one * 0.02f;
        }
        else
        {
            action = Act.GrowUp;
        }
    }
    void Disappear()
    {
        // Scale drops by 0.05 per step, so it can end a little below zero; SetPosition then
        // restarts the cycle, and Appear grows from that scale.
        if (transform.localScale.x > 0)
        {
            transform.localScale -= Vector3.one * 0.05f;
            transform.Translate(Vector2.up * Time.deltaTime * Speed/2);
        }
        else
        {
            SetPosition();
        }
    }
    void GrowUp()
    {
        transform.Translate(Vector2.up * Time.deltaTime * Speed);
        if (transform.localPosition.y > 2)
        {
            action = Act.Disappear;
        }
    }
    void FixedUpdate()
    {
        Timer--;
        if (Timer < 0)
        {
            switch (action)
            {
                case Act.Appear:
                    Appear();
                    break;
                case Act.Disappear:
                    Disappear();
                    break;
                case Act.GrowUp:
                    GrowUp();
                    break;
                default:
                    break;
            }
        }
    }
}
