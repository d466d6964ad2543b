/*
 * Toggles a settings panel on click. Each press plays a click, flips a private "off"/"on" string,
 * and shows or hides SoundSetting. It also swaps the sprite to match. The string starts as "off"
 * whatever the panel's starting visibility.
 */
using UnityEngine;

public class IntroSetting : MonoBehaviour
{
    private string state = "off";
    public Sprite offSprite;
    public Sprite onSprite;
    public GameObject SoundSetting;
    private SpriteRenderer ren;

    private void Start()
    {
        this.ren = this.GetComponent<SpriteRenderer>();
    }

    private void OnMouseDown()
    {
        AudioManager.play("click");
        if (this.state == "off")
        {
            this.state = "on";
            this.SoundSetting.SetActive(true);
            this.ren.sprite = this.onSprite;
        }
        else
        {
            this.state = "off";
            this.SoundSetting.SetActive(false);
            this.ren.sprite = this.offSprite;
        }
    }
}
