/*
 * Stores the season chosen in the UI into Global.season.
 */
using UnityEngine;

public class SetSeason : MonoBehaviour {

    public void SelectedSeason(int season) {
        Global.season = season; //Set selected season
    }
}
