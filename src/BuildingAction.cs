using UnityEngine;

public class BuildingAction : MonoBehaviour
{
    // Active hours in minutes since midnight; an end of 0 means always active.
    public int startMinutes;
    public int endMinutes;
    public int hourlyIncome;
    public int hourlyRestroomCapacity;
    public string infoText = "";
    public bool increaseRating;
}
