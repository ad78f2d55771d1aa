/*
 * Moves the player camera to a fixed overhead parcel view while parcel mode is on, and back to
 * where it was afterwards. Start creates two empty objects to act as targets. Toggle stores the
 * camera pose in the return point before entering. Update lerps toward whichever target applies
 * and ends the return when moveTimer wraps. Right click or Escape also leave the mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleParcelMode : MonoBehaviour {

    public GameObject playerCamera;

    Button button;

    GameObject destinationPoint;
    GameObject returnPoint;

    float moveTimer;

    bool isReturning;


    void Start() {
        button = GetComponent<Button>();
        destinationPoint = new("CameraParcelView");
        //Set rotation and position
        destinationPoint.transform.SetPositionAndRotation(new Vector3(0f, 180f, 6f), Quaternion.Euler(45f, 0f, 0f));
        returnPoint = new("CameraReturnPoint");
    }

    void Update() {
        //Cannot set during other modes
        button.interactable = Global.hasPlaced && !Global.clientArrived && !Global.placementMode && !Global.buildMode && !Global.destructionMode && !Global.isStopped;

        if (Global.parcelMode) {
            if (Input.GetMouseButtonDown(1) || Input.GetKeyDown("escape")) {
                if (!Global.isStopped) {
                    Global.parcelMode = Global.isPaused = false;
                    isReturning = true;
                }
            }
        }

        if (Global.parcelMode) {
            //Lerp towards destination
            moveTimer += Time.unscaledDeltaTime * 5.0f;
            playerCamera.transform.position = Vector3.Lerp(playerCamera.transform.position, destinationPoint.transform.position, moveTimer);
            playerCamera.transform.rotation = Quaternion.Lerp(playerCamera.transform.rotation, destinationPoint.transform.rotation, moveTimer);
            // Resetting at 1 restarts the interpolation from 0, so the camera keeps converging on
            // the view while the mode stays on.
            moveTimer = moveTimer >= 1f ? 0f : moveTimer; //Ensure disabling mode on next use
        }
        if (!Global.parcelMode && isReturning) {
            //Lerp towards origin
            moveTimer += Time.unscaledDeltaTime * 5.0f;
            playerCamera.transform.position = Vector3.Lerp(playerCamera.transform.position, returnPoint.transform.position, moveTimer);
            playerCamera.transform.rotation = Quaternion.Lerp(playerCamera.transform.rotation, returnPoint.transform.rotation, moveTimer);
            moveTimer = moveTimer >= 1f ? 0f : moveTimer; //Ensure disabling mode on next use
            // The return ends only in the frame the timer wraps to 0. That frame's lerp used a
            // factor of at least 1, which places the camera exactly at the return point.
            isReturning = !(moveTimer == 0f); //Stop player movement
        }
    }

    public void Toggle() {
        if (!Global.parcelMode) { //Save position and rotation of camera for return
            returnPoint.transform.SetPositionAndRotation(playerCamera.transform.position, playerCamera.transform.rotation);
        } else {
            isReturning = true; //Enable lerp
        }
        Global.isPaused = !Global.isPaused;
        Global.parcelMode = !Global.parcelMode;
    }
}
