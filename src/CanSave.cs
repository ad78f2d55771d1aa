/*
 * Keeps the attached button clickable only while Global.hasPlaced is true, rechecking it every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanSave : MonoBehaviour
{
    private Button button;

    void Start ()
    {
        button = GetComponent<Button>();
        button.interactable = Global.hasPlaced;
    }

    void Update ()
    {
        button.interactable = Global.hasPlaced;
    }
}
