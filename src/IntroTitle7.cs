/*
 * Animates a title object along three parabolic hops, with a hammer sound after each landing. It
 * then switches the scene to its full-colour look, starts the main music and sets the flyer
 * spinning. jump chains hop calls so each hop starts where the previous one ended. hop gets
 * its launch speeds from count_speed, using start point, end point, duration and the fixed gravity
 * g. spinwheel runs alongside and only activates the two pinwheels after delay.
 */
using System.Collections;
using UnityEngine;

public class IntroTitle7 : MonoBehaviour
{
    private float g;
    public float delay;
    public GameObject pinWheel0;
    public GameObject pinWheel1;
    public GameObject mask;
    public GameObject skyline;
    public GameObject flyer;
    private float x_spd;
    private float y_spd;

    private void Start()
    {
        // Gravity in world units per second squared. It must be set before the first hop, because
        // count_speed and hop both use it.
        this.g = -50f;
        this.flyer.GetComponent<Pinwheel>().spin_factor = 0.0f;
        this.StartCoroutine(this.spinwheel());
        this.StartCoroutine(this.jump());
    }

    private IEnumerator spinwheel()
    {
        yield return new WaitForSeconds(this.delay);
        this.pinWheel0.SetActive(true);
        this.pinWheel1.SetActive(true);
    }

    private IEnumerator jump()
    {
        float x0_in = 10f;
        float y0_in = -5.5f;
        float x1_in = 2.2f;
        float y1_in = -4.2f;
        float t_in = 0.5f;
        // Yielding the nested coroutine waits for the hop to finish before the sound plays.
        yield return this.StartCoroutine(this.hop(x0_in, y0_in, x1_in, y1_in, t_in));
        AudioManager.play("hammer");
        x0_in = 2.2f;
        y0_in = -4.2f;
        x1_in = -2.2f;
        y1_in = -4.2f;
        t_in = 0.5f;
        yield return this.StartCoroutine(this.hop(x0_in, y0_in, x1_in, y1_in, t_in));
        AudioManager.play("hammer");
        x0_in = -2.2f;
        y0_in = -4.2f;
        x1_in = 0.0f;
        y1_in = -1.1f;
        t_in = 0.5f;
        yield return this.StartCoroutine(this.hop(x0_in, y0_in, x1_in, y1_in, t_in));
        AudioManager.play("hammer");
        yield return new WaitForSeconds(1.5f);
        AudioManager.music("main");
        AudioManager.play("hammer");
        Camera.main.backgroundColor = new Color(0.8f, 0.8f, 0.8f);
        this.mask.GetComponent<SpriteRenderer>().color = new Color(0.0f, 150f / 255f, 1f);
        this.skyline.GetComponent<SpriteRenderer>().color = Color.white;
        this.flyer.GetComponent<Pinwheel>().spin_factor = 0.01f;
        this.flyer.GetComponent<SpriteRenderer>().color = Color.white;
    }

    private IEnumerator hop(
        float x0_in,
        float y0_in,
        float x1_in,
        float y1_in,
        float t_in)
    {
        int num_steps = 25;
        // Example: 0.5 s over 25 steps gives 0.02 s per step.
        float del_t = t_in / num_steps;
        this.count_speed(x0_in, y0_in, x1_in, y1_in, t_in);
        int i = 0;
        while (i < num_steps)
        {
            // Using i + 1 means the last step reaches t = t_in and lands exactly on (x1, y1).
            float t = del_t * (i + 1);
            float x = x0_in + t * this.x_spd;
            float y = y0_in + this.y_spd * t + 0.5f * t * t * this.g;
            this.transform.position = new Vector3(x, y, this.transform.position.z);
            yield return new WaitForSeconds(del_t);
            ++i;
        }
    }

    private void count_speed(float x0, float y0, float x1, float y1, float t)
    {
        // Solves y1 = y0 + v·t + ½·g·t² for v. For example, from -5.5 to -4.2 over 0.5 s with g =
        // -50: (1.3 + 6.25) / 0.5 = 15.1.
        this.y_spd = (y1 - y0 - 0.5f * this.g * t * t) / t;
        this.x_spd = (x1 - x0) / t;
    }

    private void OnDestroy()
    {
        // Restarts the main music only while an object with that exact name exists.
        if (GameObject.Find("Audio Manager (Persistent)") == null)
            return;
        AudioManager.music("main");
    }
}
