/*
 * Continue button: a press starts a coroutine that waits 0.5 s, sets GV.level from the saved
 * "level" preference (0 if none), then loads Play.
 */
using System.Collections;
using UnityEngine;

public class LoadButton : MonoBehaviour
{
    public GameObject blackmask;

    private void Start()
    {
    }

    private void OnMouseDown()
    {
        this.StartCoroutine(this.enterPlayroom());
    }

    private IEnumerator enterPlayroom()
    {
        yield return new WaitForSeconds(0.5f);
        GV.level = EncryptedPlayerPrefs.GetInt("level", 0);
        Application.LoadLevel("Play");
    }
}
