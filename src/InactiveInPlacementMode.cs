/*
 * Disables the attached button every frame while a client has arrived or placement mode is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class InactiveInPlacementMode : MonoBehaviour {

    Button button;

    void Start() {
        button = GetComponent<Button>();
    }

    void Update() {
        if (Global.clientArrived) {
            button.interactable = false;
        } else {
            button.interactable = !Global.placementMode;
        }
    }
}
