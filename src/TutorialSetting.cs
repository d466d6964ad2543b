/*
 * Tutorial toggle for IToggleSetting. Every change mirrors the state in GV.tutorial_on and saves
 * it under "tutorial_on", which GV.Start reads on the next launch. isTurnedOn reads only the
 * static, so the button follows whatever value GV currently holds.
 */
using UnityEngine;

public class TutorialSetting : IToggleSetting
{
    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    public override void turnOn()
    {
        GV.tutorial_on = 1;
        EncryptedPlayerPrefs.SetInt("tutorial_on", GV.tutorial_on);
    }

    public override void turnOff()
    {
        GV.tutorial_on = 0;
        EncryptedPlayerPrefs.SetInt("tutorial_on", GV.tutorial_on);
    }

    public override bool isTurnedOn()
    {
        return GV.tutorial_on == 1; 
    }
}
