/*
 * After delay, throws the object along a random arc. Every 0.02 s it spins 10 degrees, lowers z by
 * 0.01 and loses 0.04 of vertical speed. It is destroyed once it drops to y -9.8 or below. The
 * do-while loop always moves it at least one step.
 */
using System.Collections;
using UnityEngine;

public class IntroTitleT : MonoBehaviour
{
    public float delay;

    private void Start()
    {
        this.StartCoroutine(this.bouncing());
    }

    private IEnumerator bouncing()
    {
        yield return new WaitForSeconds(this.delay);
        float vel_x = Random.Range(-0.35f, 0.35f);
        float vel_y = Random.Range(0.3f, 0.5f);
        float g = -0.04f;
        do
        {
            this.transform.position += new Vector3(vel_x, vel_y, -0.01f);
            this.transform.Rotate(0.0f, 0.0f, 10f);
            vel_y += g;
            yield return new WaitForSeconds(0.02f);
        }
        while (this.transform.position.y > -9.8f);
        Destroy(this.gameObject);
    }
}
