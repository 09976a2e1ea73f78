/*
 * Moves a geyser through four timed states: off with its collider disabled, rising over 0.5
 * seconds, raised, and sinking over 0.5 seconds. Only the local y changes, measured from the
 * height passed to SetPos.
 */
using UnityEngine;
using System;

public class OldGeyser : MonoBehaviour
{
    void Start()
    {
        stateDuration = new float[] { UnityEngine.Random.Range(1.5f, 3.0f), 0.5f, UnityEngine.Random.Range(1.5f, 3.0f), 0.5f };
    }

    public void SetPos(Vector3 pos)
    {
        transform.localPosition = pos;
        initPos = transform.localPosition.y;
    }

    void Update()
    {
        time += Time.deltaTime;

        if (time > stateDuration[state])
        {
            time = 0;
            // Time restarts at 0 rather than carrying over any excess, and state wraps from 3 back
            // to 0.
            if (++state > 3) state = 0;
        }

        // The collider is enabled every frame, and only state 0 turns it off again.
        collider2D.enabled = true;

        switch (state)
        {
            case 0:
                collider2D.enabled = false;
                break;
            case 1:
                // Moves from 0.25 below the base height up to 0.244 above it as time runs to the
                // 0.5 second duration.
                transform.localPosition = new Vector3(transform.localPosition.x, initPos + Mathf.Lerp(minPos, maxPos, time / stateDuration[state]));
                break;
            case 3:
                transform.localPosition = new Vector3(transform.localPosition.x, initPos + Mathf.Lerp(maxPos, minPos, time / stateDuration[state]));
                break;
        }
    }

    private float minPos = -0.25f;
    private float maxPos = 0.244f;
    private float initPos;

    private float time;
    private float[] stateDuration;
    private int state;
}
