/*
 * Pages the level grid by shifting every tagged tile by the tile count. NextPage and PrevPage
 * ignore presses while moving or at either end, then call the base slide. They update the tiles
 * rate * 5 seconds later.
 */
using System.Collections;
using UnityEngine;

public class LevelPanelControl : PanelControl
{
    public GameObject[] level_menu;
    private int last_page;
    private int curr_page;

    private void Start()
    {
        // FindGameObjectsWithTag returns only active objects, in no set order. Order doesn't
        // matter because each tile shifts its own base_level.
        this.level_menu = GameObject.FindGameObjectsWithTag("level menu");
        // Integer division: with 20 tiles, 79 / 20 = 3 gives pages 0–3, and the last page shows
        // levels 61–80.
        this.last_page = GV.max_level / this.level_menu.Length;
    }

    public override void NextPage()
    {
        if (this.moving)
            return;
        if (this.curr_page == this.last_page)
            return;
        ++this.curr_page;
        this.StartCoroutine(this.UpdateLevelMenus(this.level_menu.Length));
        base.NextPage();
    }

    public override void PrevPage()
    {
        if (this.moving)
            return;
        if (this.curr_page == 0)
            return;
        --this.curr_page;
        this.StartCoroutine(this.UpdateLevelMenus(-this.level_menu.Length));
        base.PrevPage();
    }

    private IEnumerator UpdateLevelMenus(int inc)
    {
        yield return new WaitForSeconds(this.rate * 5f);
        int i = 0;
        while (i < this.level_menu.Length)
        {
            this.level_menu[i].GetComponent<LevelMenuControl>().updateLocalLevel(inc);
            ++i;
        }
    }
}
