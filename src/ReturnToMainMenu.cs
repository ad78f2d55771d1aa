/*
 * Leaves the game for the main menu after clearing mode flags, clients and buildings and picking a
 * new random seed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnToMainMenu : MonoBehaviour {

    public void TitleScreen() { //Reset game state and load the title screen
        // The range starts at -int.MaxValue rather than int.MinValue, and the upper bound is
        // exclusive.
        Global.seed = Random.Range(-int.MaxValue, int.MaxValue);
        Global.placingFirst = Global.placingLast = Global.placementMode = Global.isPaused = false;
        Global.parcelMode = Global.destructionMode = Global.buildMode = Global.clientPlacementCanceled = Global.clientArrived = false;
        Global.isClosed = false;
        Global.isStopped = false;
        Global.hasPlaced = true;
        Global.clients = new();
        Global.buildings = new();
        SceneManager.LoadScene("MainMenu");
    }
}
