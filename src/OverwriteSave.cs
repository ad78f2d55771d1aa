using UnityEngine;

public class OverwriteSave : MonoBehaviour {

    [HideInInspector]
    public string filePath;
    [HideInInspector]
    public GameObject playerCamera;
    public GameObject saveButton;

    //Functions below bind save procedure from button to the input field
    public void Overwrite() {
        saveButton.GetComponent<SaveLoad>().isSaving = true; //By setting SaveLoad from save button
        saveButton.GetComponent<SaveLoad>().filePath = filePath;
        saveButton.GetComponent<SaveLoad>().PlayerCamera = playerCamera;
        saveButton.GetComponent<SaveLoad>().ExecuteAction();
    }
}
