/*
 * Opens a fixed store page in the system browser when called.
 */
using UnityEngine;

public class MoreGamesURL : MonoBehaviour {
    public void OpenSteamPage() {
        Application.OpenURL("https://store.steampowered.com/developer/calmetia");
    }
}
