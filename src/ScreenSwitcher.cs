/*
 * On Escape, closes whichever of the new game, load, settings or credits canvases is active and
 * shows the main menu again. Only the first match in that order closes per press, and nothing
 * happens when none is active.
 */
using UnityEngine;

public class ScreenSwitcher : MonoBehaviour {

    //Canvases
    public GameObject mainMenu;
    public GameObject newGame;
    public GameObject load;
    public GameObject settings;
    public GameObject credits;

    void Update() {
        if (Input.GetKeyDown("escape")) {
            if (newGame.activeInHierarchy) { //Set what canvas is shown on press
                newGame.SetActive(false);
                mainMenu.SetActive(true);
            } else if (load.activeInHierarchy) {
                load.SetActive(false);
                mainMenu.SetActive(true);
            } else if (settings.activeInHierarchy) {
                settings.SetActive(false);
                mainMenu.SetActive(true);
            } else if (credits.activeInHierarchy) {
                credits.SetActive(false);
                mainMenu.SetActive(true);
            }
        }
    }
}
