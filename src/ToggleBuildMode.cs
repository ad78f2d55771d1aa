/*
 * Opens and closes the build panel, pausing while it is open. The button is usable only when no
 * other mode is active and the game is not stopped. Keys 1 to 3 or a right click also close the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleBuildMode : MonoBehaviour {

    public GameObject buildPanel;

    Button button;

    void Start() {
        buildPanel.SetActive(false);
        button = GetComponent<Button>();
    }

    void Update() {
        //Cannot set during other modes
        button.interactable = Global.hasPlaced && !Global.clientArrived && !Global.placementMode && !Global.destructionMode && !Global.parcelMode && !Global.isStopped;

        if (Global.buildMode && !Global.placementMode && !Global.destructionMode) {
            if (Input.GetKeyDown("1") || Input.GetKeyDown("2") || Input.GetKeyDown("3") || Input.GetMouseButtonDown(1)) {
                if (!Global.isStopped) {
                    Global.buildMode = Global.isPaused = false;
                    buildPanel.SetActive(false);
                }
            }
        }
    }

    public void Toggle() {
        // isPaused and buildMode flip together, so they stay in step only if they started equal.
        Global.isPaused = !Global.isPaused;
        Global.buildMode = !Global.buildMode;
        buildPanel.SetActive(Global.isPaused);
    }
}
