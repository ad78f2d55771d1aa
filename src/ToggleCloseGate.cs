/*
 * Flips Global.isClosed on click and tints the button red while closed and white while open,
 * matching the stored state at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleCloseGate : MonoBehaviour {

    Image button;
    Color color;

    void Start() { //Set color based on Global.isClosed
        button = GetComponent<Image>();
        color = Global.isClosed ? Color.red : Color.white;
        button.color = color;
    }

    public void ToggleClosed() {
        Global.isClosed = !Global.isClosed; //Toggle associated Global variable
        color = Global.isClosed ? Color.red : Color.white;
        button.color = color;
    }
}
