/*
 * A notification panel that destroys itself six seconds after it appears. When its button calls
 * MoveToPosition, it also glides the player camera toward a stored position.
 */
using UnityEngine;

public class NotificationDeparture : MonoBehaviour {

    float fadeTime = 6f; //Panel display time
    float moveTimer;
    bool isMoving;
    float timer;

    [HideInInspector]
    public GameObject playerCamera;
    [HideInInspector]
    public Vector3 position;

    void Update() {
        // Unscaled time makes both timers independent of Time.timeScale.
        timer += Time.unscaledDeltaTime;
        if (timer >= fadeTime) {
            Destroy(gameObject);
        }

        if (isMoving) { //Move camera towards the given position
            moveTimer += Time.unscaledDeltaTime;
            playerCamera.transform.position = Vector3.Lerp(playerCamera.transform.position, position, moveTimer);
            if (moveTimer >= 0.75f) { isMoving = false; }
        }
    }

    public void MoveToPosition() { //Start movement - called by button hit
        isMoving = true;
    }
}
