/*
 * Button for endless mode, which plays as level index max_level + 1. It unlocks once done_level
 * reaches 19, meaning the twentieth level is finished, and shows the matching sprite. A click
 * while unlocked enters play after 0.5 s. A click while locked shows the reminder object, which
 * this script never hides again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EndlessLevelControl : MonoBehaviour
{
    public Sprite lockedSprite;
    public Sprite unlockedSprite;
    public Sprite doneSprite;

    public GameObject reminder;

    private int local_level;
    private SpriteRenderer renderSprite;
    private Text leveltext;
    private bool unlocked;
    
    // Use this for initialization
    void Start()
    {
        // The children "State" and "Canvas/Text" must exist, or Start throws and updateLocalLevel
        // never runs.
        renderSprite = transform.Find("State").GetComponent<SpriteRenderer>();
        leveltext = transform.Find("Canvas/Text").GetComponent<Text>();
        updateLocalLevel();
    }

    public void updateLocalLevel()
    {
        // The level is fixed at 80 with the defaults, so it never matches a real level index.
        local_level = GV.max_level + 1;
        leveltext.text = "Endless";
        if (GV.done_level >= 19)
        {
            unlocked = true;
        }
        else
        {
            unlocked = false;
        }

        if (unlocked)
        {
            renderSprite.sprite = unlockedSprite;
        }
        else
        {
            renderSprite.sprite = lockedSprite;
        }
    }

    public void OnMouseDown()
    {
        if (unlocked)
        {
            StartCoroutine(enterPlayroom());
        }
        else
        {
            reminder.SetActive(true);
        }
    }

    IEnumerator enterPlayroom()
    {
        yield return new WaitForSeconds(0.5f);
        // With webdemo, 80 exceeds demo_level 15, so the demo always loads DemoLanding here.
        if (GV.appstore == GV.STORE.webdemo && local_level > GV.demo_level)
        {
            Application.LoadLevel("DemoLanding");
        }
        else
        {
            GV.level = local_level;
            Application.LoadLevel("Play");
        }
    }
}
