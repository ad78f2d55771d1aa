/*
 * Builds info text once from the BuildingAction on its InstantiateOnClick prefab; showPanel opens
 * the panel only when that action exists. Each stat that is set is appended on its own line.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayBuildingInfo : MonoBehaviour
{
    public GameObject infoPanel;
    public Text displayText;

    BuildingAction actions;
    string activeStart, activeEnd;

    void Start()
    {
        infoPanel.SetActive(false);
        displayText.text = "";

        if (GetComponent<InstantiateOnClick>().prefab.GetComponent<BuildingAction>())
        {
            actions = GetComponent<InstantiateOnClick>().prefab.GetComponent<BuildingAction>();

            // Minutes become HH:MM, so 570 gives 09:30 (570 / 60 floors to 9, 570 % 60 is 30).
            activeStart = string.Format("{0:00}:{1:00}", Mathf.FloorToInt(actions.startMinutes / 60f), Mathf.FloorToInt(actions.startMinutes % 60f));
            activeEnd = string.Format("{0:00}:{1:00}", Mathf.FloorToInt(actions.endMinutes / 60f), Mathf.FloorToInt(actions.endMinutes % 60f));

            // An endMinutes of zero leaves out the active-hours line.
            if (actions.endMinutes != 0)
                displayText.text += "Active: " + activeStart + "-" + activeEnd;

            if (actions.hourlyIncome != 0)
                displayText.text += (displayText.text != "" ? "\n" : "") + "+$" + actions.hourlyIncome.ToString() + " * person / hour";

            if (actions.hourlyRestroomCapacity != 0)
            {
                // Separators go only between entries, so the text never starts with a newline.
                if (displayText.text != "") displayText.text += "\n";
                displayText.text += "Can service " + actions.hourlyRestroomCapacity.ToString() + " people";
            }
            
            if (actions.infoText != "" || actions.increaseRating)
            {
                if (displayText.text != "") displayText.text += "\n";
                // When increaseRating is set, infoText is not shown.
                displayText.text += (actions.increaseRating) ? "Increases rating ★+" : actions.infoText;
            }
        }
    }

    public void showPanel()
    {
        if (actions != null) infoPanel.SetActive(true);
    }
}
