/*
 * Writes or reads every public static field of Global as one JSON object in the file at filePath,
 * with isSaving choosing which. Before saving, the camera's position and turn about the vertical
 * axis go into Global.cameraPosition when a camera is set. Loading restores each field, clears the
 * listed mode flags so none carries over from the save, and then reloads GameScene.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveLoad : MonoBehaviour {

    [HideInInspector]
    public bool isSaving;
    [HideInInspector]
    public string filePath;
    public GameObject PlayerCamera;

    public void ExecuteAction() {
        if (isSaving) {
            Save();
        } else {
            Load();
        }
    }

    void Save() {
        if (PlayerCamera) {
            Transform camera = PlayerCamera.transform;
            Global.cameraPosition = new(camera.position.x, camera.position.y, camera.position.z, camera.rotation.eulerAngles.y);
        }
        JObject state = new();
        foreach (var field in typeof(Global).GetFields()) { //The whole game state
            state[field.Name] = JToken.FromObject(field.GetValue(null));
        }
        File.WriteAllText(filePath, state.ToString());
    }

    void Load() {
        JObject state = JObject.Parse(File.ReadAllText(filePath));
        foreach (var field in typeof(Global).GetFields()) {
            // A field missing from the file makes state[field.Name] null, so ToObject throws
            // there.
            field.SetValue(null, state[field.Name].ToObject(field.FieldType));
        }
        Global.isStopped = Global.placingFirst = Global.placingLast = Global.placementMode = Global.isPaused = false;
        Global.parcelMode = Global.destructionMode = Global.buildMode = Global.clientPlacementCanceled = Global.clientArrived = false;
        SceneManager.LoadScene("GameScene");
    }
}
