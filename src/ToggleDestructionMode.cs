/*
 * Turns destruction mode on and off, spawning a destruction tool while it is on. The tool is
 * destroyed when the mode ends, either by the button or by a right click. The button is usable
 * only when no other mode is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleDestructionMode : MonoBehaviour {

    public GameObject destructionTool;

    Button button;
    [HideInInspector]
    public GameObject activeDestructionTool;

    void Start() {
        button = GetComponent<Button>();
    }

    void Update() {
        //Cannot set during other modes
        button.interactable = Global.hasPlaced && !Global.clientArrived && !Global.placementMode && !Global.buildMode && !Global.parcelMode && !Global.isStopped;


        if (Global.destructionMode && Input.GetMouseButtonDown(1) && !Global.isStopped) {
            Global.destructionMode = Global.isPaused = false;
            Destroy(activeDestructionTool);
        }
    }

    public void Toggle() {
        Global.isPaused = !Global.isPaused;
        Global.destructionMode = !Global.destructionMode;

        if (Global.destructionMode) {
            // The spawned tool is kept here so either exit path can destroy it.
            activeDestructionTool = Instantiate(destructionTool);
        } else {
            Destroy(activeDestructionTool);
        }
    }
}
