/*
 * Builds the save or load menu as a list of buttons, one per file in the Saves folder under the
 * persistent data path, newest write time first. GetFileList runs at Start and again after each
 * deletion. It clears the old children and spawns fresh buttons, first adding a new-save button
 * that opens the name screen when isSaving is set. Each file button hands its path to its SaveLoad
 * component and sends clicks either to the overwrite prompt or straight to loading.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetSaveFiles : MonoBehaviour {

    public bool isSaving;
    public GameObject buttonPrefab;
    public GameObject newSavePrefab;

    [Header("Set in UI Canvas")]
    public GameObject saveNameScreen;
    public GameObject overwriteConfirm;
    public GameObject noFiles;

    [Header("Set in GameScene")]
    public GameObject playerCamera;

    void Start() {
        GetFileList();
    }

    public void GetFileList() {
        // Creating the folder first keeps the GetFiles calls below from failing on a first run; it
        // does nothing when the folder already exists.
        Directory.CreateDirectory($"{Application.persistentDataPath}/Saves");
        // The empty-list message counts every file, so a folder holding only the skipped
        // steam_autocloud.vdf file still hides it.
        noFiles.SetActive(Directory.GetFiles($"{Application.persistentDataPath}/Saves").Length == 0);

        // Clearing first means repeated calls, such as the one after a delete, replace the list
        // instead of appending to it.
        ClearFileList();

        if (isSaving) { //New save button, when saving only
            GameObject newSave = Instantiate(newSavePrefab);
            newSave.transform.SetParent(transform, false);

            Button newSaveButton = newSave.GetComponent<Button>();
            newSaveButton.onClick.AddListener(delegate { SaveNameProvider(); });
        }

        //Select all files in Saves folder, create FileInfo, order by last write date in descending order
        List<FileInfo> files = (from fileName in Directory.GetFiles($"{Application.persistentDataPath}/Saves")
                                select new FileInfo(fileName) into file
                                orderby file.LastWriteTime descending
                                select file).ToList();

        foreach (FileInfo file in files) {
            if (file.Name != "steam_autocloud.vdf") { //Exclude steam default file - has no use
                //Spawn a button
                GameObject button = Instantiate(buttonPrefab);
                button.transform.SetParent(transform, false);

                // Child order in the button prefab is fixed: 0 holds the time, 1 the name and 2
                // the delete button.
                button.transform.GetChild(1).GetComponent<Text>().text = Path.GetFileNameWithoutExtension(file.Name); //Set name
                button.transform.GetChild(0).GetComponent<Text>().text = file.LastWriteTime.ToString(); //Set updated time

                button.GetComponent<SaveLoad>().isSaving = isSaving;
                button.GetComponent<SaveLoad>().filePath = $"{Application.persistentDataPath}/Saves/{file.Name}"; //Set File Path

                if (isSaving) {
                    button.GetComponent<SaveLoad>().PlayerCamera = playerCamera;
                    Button loadButton = button.GetComponent<Button>();
                    // While saving, a click only opens the confirmation; the actual write happens
                    // in OverwriteSave.
                    loadButton.onClick.AddListener(delegate { SaveOverwriter(button); }); //Overwrite prompt
                } else {
                    Button loadButton = button.GetComponent<Button>();
                    loadButton.onClick.AddListener(delegate { LoadSavedData(button); }); //Save file load function
                }

                Button deleteButton = button.transform.GetChild(2).GetComponent<Button>();
                // The lambda captures this iteration's file, so each delete button removes its own
                // file.
                deleteButton.onClick.AddListener(delegate { DeleteFile($"{Application.persistentDataPath}/Saves/{file.Name}"); }); //Delete file function
            }
        }
    }

    //Clear list of files
    public void ClearFileList() {
        if (transform.childCount > 0) {
            foreach (Transform child in transform) {
                Destroy(child.gameObject);
            }
        }
    }

    //Functions below bind save procedure from button to the input field
    void SaveNameProvider() {
        saveNameScreen.SetActive(true);
    }

    void SaveOverwriter(GameObject button) {
        overwriteConfirm.SetActive(true);
        overwriteConfirm.GetComponent<OverwriteSave>().playerCamera = playerCamera;
        overwriteConfirm.GetComponent<OverwriteSave>().filePath = button.GetComponent<SaveLoad>().filePath;
    }

    void LoadSavedData(GameObject button) {
        button.GetComponent<SaveLoad>().ExecuteAction();
    }

    void DeleteFile(string filePath) {
        File.Delete(filePath);
        GetFileList(); //Return save list
    }
}
