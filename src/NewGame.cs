/*
 * Resets the shared Global state to a fresh game and then loads the game scene, so values from an
 * earlier session do not carry over.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NewGame : MonoBehaviour {

    public void StartGame() { //Load game scene
        Resources.UnloadUnusedAssets();
        Global.timeFlow = 1;
        Global.currentTime = 450f;
        Global.days = 1;
        // Starting cash covers the parcel price with 1000 to spare.
        Global.cash = Global.parcelPrice + 1000f;
        Global.accumulated = 0f;
        Global.visitors = 0;
        Global.rating = 0;
        Global.placingFirst = Global.placingLast = Global.placementMode = Global.isPaused = false;
        Global.destructionMode = Global.buildMode = Global.clientPlacementCanceled = Global.clientArrived = false;
        Global.hasPlaced = true;
        Global.isClosed = false;
        Global.restroomCapacity = 0;
        Global.parcels = new();
        Global.clients = new();
        Global.buildings = new();
        Global.cameraPosition = new(0f, 10f, 0f, 0f);
        Global.adultsCount = 0;
        Global.childrenCount = 0;
        // Loading comes last so the new scene starts from the reset values.
        SceneManager.LoadScene("GameScene");
    }
}
