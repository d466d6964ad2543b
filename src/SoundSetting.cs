/*
 * Sound toggle for IToggleSetting. Each change sets the global AudioListener pause, mirrors the
 * flag in GV.sound_on and saves it under "sound_on", which GV.Start reads on the next launch.
 */
using UnityEngine;

public class SoundSetting : IToggleSetting
{
    public override void Start()
    {
        base.Start();
    }

    public override void turnOn()
    {
        AudioListener.pause = false;
        GV.sound_on = 1;
        EncryptedPlayerPrefs.SetInt("sound_on", GV.sound_on);
    }

    public override void turnOff()
    {
        AudioListener.pause = true;
        GV.sound_on = 0;
        EncryptedPlayerPrefs.SetInt("sound_on", GV.sound_on);
    }

    public override bool isTurnedOn()
    {
        return GV.sound_on == 1;
    }
}
