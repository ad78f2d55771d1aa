using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CreateNewSave : MonoBehaviour
{
    // saveButton is the pop-up button (not the input field)
    public GameObject saveButton;

    private SaveLoad saveLoad;
    private TMP_InputField inputText;
    private Button button;

    void Start ()
    {
        inputText = GetComponent<TMP_InputField>();
        button = saveButton.GetComponent<Button>();

        // Stays disabled until a non-empty name is typed.
        button.interactable = false;

        saveLoad = saveButton.GetComponent<SaveLoad>();
        saveLoad.isSaving = true;
    }

    // set the filepath whenever the text is changed
    public void SetName()
    {
        if (inputText.text.Length > 0)
        {
            button.interactable = true;
            // Folders in the typed text are dropped, so "../lot1" saves to persistentDataPath/Saves/lot1.json.
            saveLoad.filePath = Application.persistentDataPath + "/Saves/" + Path.GetFileName(inputText.text) + ".json";
        }
        else
        {
            button.interactable = false;
        }
    }
}
