/*
 * Moves the panel to its next page in two ways: a click on this object, or a left-button drag
 * anywhere that travels leftward.
 */
using UnityEngine;

public class NextPage : MonoBehaviour
{
    private Vector3 mD = Vector3.zero;
    private Vector3 mU = Vector3.zero;
    public GameObject panel;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
            this.mD = Input.mousePosition;
        if (Input.GetMouseButtonUp(0))
        {
            this.mU = Input.mousePosition;
            // The press-to-release distance must exceed 30% of the screen width. On a 1080-wide
            // screen, that means more than 324 px to the left.
            if (this.mD.x - this.mU.x > Screen.width * 0.3)
                this.panel.GetComponent<PanelControl>().NextPage();
        }
    }

    private void OnMouseDown()
    {
        this.panel.GetComponent<PanelControl>().NextPage();
    }
}
