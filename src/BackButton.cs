/*
 * Each frame, Escape or Backspace loads nextScene, or quits when nextScene is empty. Going from
 * the Level scene back to Intro after GV.playonce is set first calls
 * AdMobManager2.ShowInterstitial.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
    public string nextScene = string.Empty;

    private void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape) && !Input.GetKeyDown(KeyCode.Backspace))
            return;
        if (this.nextScene != string.Empty)
        {
            if (Application.loadedLevelName == "Level" && this.nextScene == "Intro" && GV.playonce)
                AdMobManager2.ShowInterstitial();
            Application.LoadLevel(this.nextScene);
        }
        else
            Application.Quit();
    }
}
