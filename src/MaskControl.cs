/*
 * Overlay that destroys itself on the first click after waitTime seconds, 0.5 by default. Earlier
 * clicks are ignored.
 */
using System.Collections;
using UnityEngine;

public class MaskControl : MonoBehaviour
{
    public float waitTime = 0.5f;
    private bool can_click;

    private void Start()
    {
        this.StartCoroutine(this.allowClick());
    }

    private IEnumerator allowClick()
    {
        yield return new WaitForSeconds(this.waitTime);
        this.can_click = true;
    }

    private void OnMouseDown()
    {
        if (!this.can_click)
            return;
        Destroy(this.gameObject);
    }
}
