/*
 * Gives short press feedback. A click plays a sound, swaps to highlightSprite if one is set, and
 * shrinks the object to 90%. After waitTime it restores the sprite and scale. The clicked flag
 * drops presses during that window, so each shrink is paired with one regrow and the scale returns
 * to where it started.
 */
using System.Collections;
using UnityEngine;

public class ClickNonSticky : MonoBehaviour
{
    public Sprite highlightSprite;
    public float waitTime = 0.2f;
    private Sprite usualSprite;
    private bool clicked;

    private void Start()
    {
        this.usualSprite = this.GetComponent<SpriteRenderer>().sprite;
        this.clicked = false;
    }

    private void OnMouseDown()
    {
        if (this.clicked)
            return;
        this.StartCoroutine(this.click());
    }

    private IEnumerator click()
    {
        this.clicked = true;
        AudioManager.play("click");
        // Unity's Object-to-bool conversion treats an unassigned sprite as false, so the sprite is
        // left unchanged.
        if (this.highlightSprite)
            this.GetComponent<SpriteRenderer>().sprite = this.highlightSprite;
        this.transform.localScale *= 0.9f;
        yield return new WaitForSeconds(this.waitTime);
        // Always restores the sprite captured in Start, overwriting any change made during the
        // wait.
        this.GetComponent<SpriteRenderer>().sprite = this.usualSprite;
        this.transform.localScale /= 0.9f;
        this.clicked = false;
    }
}
