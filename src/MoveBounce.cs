/*
 * Slides the object from where it sits after delay to dest_pos with a damped spring overshoot.
 * Start precomputes bounce[i] = 1 − e^(−0.35·i)·cos(0.4·i), which starts at 0 and settles near 1.
 * bouncing steps through that table every bounce_rate seconds, optionally after a slide sound.
 */
using System.Collections;
using UnityEngine;

public class MoveBounce : MonoBehaviour
{
    public int max_bounce = 30;
    public float bounce_rate = 0.03f;
    public float delay;
    public Vector3 dest_pos;
    public bool sound;
    private float[] bounce;

    private void Start()
    {
        this.bounce = new float[this.max_bounce];
        int index = 0;
        while (index < this.max_bounce)
        {
            this.bounce[index] = 1f - Mathf.Exp(-0.35f * index) * Mathf.Cos(0.4f * index);
            ++index;
        }
        this.StartCoroutine(this.bouncing());
    }

    private IEnumerator bouncing()
    {
        yield return new WaitForSeconds(this.delay);
        if (this.sound)
            AudioManager.play("slide");
        // The start point is read after the delay, so any move made during the wait becomes the
        // origin.
        Vector3 org_pos = this.transform.position;
        Vector3 diff_pos = this.dest_pos - org_pos;
        int i = 0;
        while (i < this.max_bounce)
        {
            // With 30 steps, the last factor is 1 − e^(−10.15)·cos(11.6), which is about 1. The
            // object therefore stops within a negligible distance of dest_pos and is not snapped.
            this.transform.position = org_pos + diff_pos * this.bounce[i];
            yield return new WaitForSeconds(this.bounce_rate);
            ++i;
        }
    }
}
