/*
 * Handles the Escape key for the in-game menu. Each press closes one open sub-page or prompt and
 * returns to the main menu page. If only the menu itself is open, the press closes it; otherwise
 * the game freezes and the menu opens. ResumeGame unfreezes the game and resets every panel so the
 * menu reopens on its main page.
 */
using UnityEngine;

public class MenuSwitcher : MonoBehaviour {

    //Panels
    public GameObject gameMenu;
    public GameObject menuPage;
    public GameObject savePage;
    public GameObject loadPage;
    public GameObject settingsPage;
    public GameObject titlePrompt;
    public GameObject quitPrompt;

    void Update() {
        if (Input.GetKeyDown("escape")) {
            // The checks run from the inner panels outward, and each return keeps a single press
            // from also closing the menu.
            if (savePage.activeInHierarchy) { //Set what panel is shown on press
                savePage.SetActive(false);
                menuPage.SetActive(true);
                return;
            } else if (loadPage.activeInHierarchy) {
                loadPage.SetActive(false);
                menuPage.SetActive(true);
                return;
            } else if (settingsPage.activeInHierarchy) {
                settingsPage.SetActive(false);
                menuPage.SetActive(true);
                return;
            } else if (titlePrompt.activeInHierarchy) {
                titlePrompt.SetActive(false);
                menuPage.SetActive(true);
                return;
            } else if (quitPrompt.activeInHierarchy) {
                quitPrompt.SetActive(false);
                menuPage.SetActive(true);
                return;
            } else if (gameMenu.activeInHierarchy) { //Resume the game on 'Esc' key
                ResumeGame(); //and close the menu
                return;
            }

            // Reached only when the menu is closed.
            Global.isStopped = true; //Freeze game
            gameMenu.SetActive(true); //Show the menu
        }
    }

    public void ResumeGame() {
        Global.isStopped = false; //Unfreeze game
        gameMenu.SetActive(false); //Hide the menu
        menuPage.SetActive(true);
        savePage.SetActive(false);
        loadPage.SetActive(false);
        settingsPage.SetActive(false);
        titlePrompt.SetActive(false);
        quitPrompt.SetActive(false);
    }
}
