/*
 * Switches an animated geyser between idle and active states on a per-object random schedule. Each
 * geyser picks 3 to 5 second durations and a first switch somewhere within one idle period, so
 * geysers stay out of step.
 */
using UnityEngine;
using System;

public class Geyser : MonoBehaviour
{
    void Start()
    {
        idleDuration = UnityEngine.Random.Range(3.0f, 5.0f);
        activeDuration = UnityEngine.Random.Range(3.0f, 5.0f);
        animator = GetComponent<Animator>();

        timeToNext = UnityEngine.Random.Range(Time.time, Time.time + idleDuration);
    }

    void Update()
    {
        if (Time.time > timeToNext)
        {
            // Leaving a non-idle state turns the collider off here.
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                DeactivateCollider();
            }
            // The next switch time is added to timeToNext instead of reset from Time.time, so late
            // frames do not shift the schedule.
            timeToNext += (animator.GetCurrentAnimatorStateInfo(0).IsName("idle")) ? activeDuration : idleDuration;
            animator.SetTrigger("change");
        }
    }

    public void ActivateCollider()
    {
        collider2D.enabled = true;
    }

    public void DeactivateCollider()
    {
        collider2D.enabled = false;
    }

    private float idleDuration;
    private float activeDuration;
    private float timeToNext;
    private Animator animator;
}
