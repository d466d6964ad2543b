/*
 * Base class for two-state setting buttons. Subclasses supply isTurnedOn, turnOn and turnOff. This
 * class reads the current state, shows the opposite sprite, applies the change, then gives a 90%
 * shrink for waitTime with clicks blocked. Start only caches the renderer and never sets the first
 * sprite, so the scene's sprite must already match the saved value. Overriding Start without
 * calling base.Start leaves render null.
 */
using System.Collections;
using UnityEngine;

public class IToggleSetting : MonoBehaviour
{
    public Sprite onSprite;
    public Sprite offSprite;

    protected bool clicked;
    protected SpriteRenderer render;
    protected float waitTime = 0.2f;

    // Use this for initialization
    public virtual void Start()
    {
        render = GetComponent<SpriteRenderer>();
        clicked = false;
    }

    private void OnMouseDown()
    {
        if (clicked)
            return;
        StartCoroutine(click());
    }

    private IEnumerator click()
    {
        this.clicked = true;
        AudioManager.play("click");

        // The state is read before changing it, so the sprite set here shows the new state.
        if (isTurnedOn())
        {
            render.sprite = offSprite;
            turnOff();
        }
        else
        {
            render.sprite = onSprite;
            turnOn();
        }

        this.transform.localScale *= 0.9f;
        yield return new WaitForSeconds(this.waitTime);
        this.transform.localScale /= 0.9f;
        this.clicked = false;
    }

    public virtual bool isTurnedOn()
    {
        // The base default reports off, so a plain instance always takes the turn-on branch and
        // does nothing else.
        return false;
    }

    public virtual void turnOn()
    {
    }

    public virtual void turnOff()
    {
    }
}
