/*
 * Pops the object in from zero scale after a random 0–0.5 s delay, so several objects don't appear
 * in step. Its scale follows the damped curve 1 − e^(−0.35·i)·cos(0.4·i), one step every
 * bounce_rate seconds. The final line snaps to the exact original scale.
 */
using System.Collections;
using UnityEngine;

public class Bounce : MonoBehaviour
{
    public int max_bounce = 30;
    public float bounce_rate = 0.03f;
    private Vector3 max_scale;
    private float[] bounce;

    private void Start()
    {
        // The full scale must be captured before zeroing, or it would read as zero.
        this.max_scale = this.transform.localScale;
        this.transform.localScale = Vector3.zero;
        this.bounce = new float[this.max_bounce];
        int index = 0;
        while (index < this.max_bounce)
        {
            this.bounce[index] = 1f - Mathf.Exp(-0.35f * index) * Mathf.Cos(0.4f * index);
            ++index;
        }
        this.StartCoroutine(this.appear());
    }

    private IEnumerator appear()
    {
        yield return new WaitForSeconds(Random.Range(0.0f, 0.5f));
        int i = 0;
        while (i < this.max_bounce)
        {
            this.transform.localScale = this.max_scale * this.bounce[i];
            yield return new WaitForSeconds(this.bounce_rate);
            ++i;
        }
        this.transform.localScale = this.max_scale;
    }
}
