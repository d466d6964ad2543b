/*
 * One tile of the level grid, showing level local_level + 1. base_level sets its first level, and
 * LevelPanelControl shifts it a page at a time through updateLocalLevel. That method also hides
 * tiles beyond max_level and picks a done, unlocked or locked sprite from GV.done_level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelMenuControl : MonoBehaviour {

	public Sprite lockedSprite;
	public Sprite unlockedSprite;
	public Sprite doneSprite;
	public int base_level;

	private int local_level;

	private SpriteRenderer renderSprite;
	private Text leveltext;

	// Use this for initialization
	void Start () {
		local_level = base_level;
		renderSprite = transform.Find("State").GetComponent<SpriteRenderer>();
		leveltext = transform.Find("Canvas/Text").GetComponent<Text>();

		updateLocalLevel(0);
	}

	public void updateLocalLevel(int level_inc)
	{
		local_level += level_inc;
		leveltext.text = "Level " + (local_level + 1);
		// A hidden tile still keeps local_level, so paging back shows it again.
		gameObject.SetActive(local_level <= GV.max_level);

		// Example: with done_level 4, tiles 0–4 show done, tile 5 shows unlocked, and tile 6
		// onward shows locked.
		if(local_level <= GV.done_level){
			renderSprite.sprite = doneSprite;
		}
		else if(local_level == GV.done_level+1){
			renderSprite.sprite = unlockedSprite;
		}
		else{
			renderSprite.sprite = lockedSprite;
		}
	}

	public void OnMouseDown(){
		// Only finished levels and the next one are playable. Taps on locked tiles do nothing.
		if(local_level <= GV.done_level + 1){
			StartCoroutine(enterPlayroom());
		}
	}

	IEnumerator enterPlayroom(){
		yield return new WaitForSeconds (0.5f);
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
