/*
 * Splash screen that ignores clicks for waitTime seconds. On the first click after that, it lowers
 * its material alpha by 0.1 ten times, fadeTime apart, then loads next_scene. Clearing can_click
 * on that click stops a second fade from starting.
 */
using System.Collections;
using UnityEngine;

public class SplashFader : MonoBehaviour
{
    public string next_scene;
    public float waitTime = 2f;
    public float fadeTime = 0.03f;
    private bool can_click;

    private void Start()
    {
        this.StartCoroutine(this.wait());
    }

    private IEnumerator wait()
    {
        yield return new WaitForSeconds(this.waitTime);
        this.can_click = true;
    }

    private IEnumerator fade()
    {
        int step = 0;
        while (step < 10)
        {
            // Ten steps of 0.1 take alpha from 1 to 0. With the default 0.03 s, the fade lasts
            // about 0.3 s.
            this.renderer.material.color -= new Color(0.0f, 0.0f, 0.0f, 0.1f);
            yield return new WaitForSeconds(this.fadeTime);
            step += 1;
        }
        Application.LoadLevel(this.next_scene);
    }

    private void OnMouseDown()
    {
        if (!this.can_click)
            return;
        this.can_click = false;
        this.StartCoroutine(this.fade());
    }
}
