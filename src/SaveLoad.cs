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

    //Global fields kept in a save file
    static readonly string[] savedFields = {
        "seed", "season", "creativeMode", "timeFlow", "currentTime", "days", "cash", "accumulated", "visitors", "rating",
        "hasPlaced", "isClosed", "restroomCapacity", "parcels", "clients", "buildings", "cameraPosition", "adultsCount", "childrenCount"
    };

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
        foreach (string field in savedFields) {
            state[field] = JToken.FromObject(typeof(Global).GetField(field).GetValue(null));
        }
        File.WriteAllText(filePath, state.ToString());
    }

    void Load() {
        JObject state = JObject.Parse(File.ReadAllText(filePath));
        foreach (string field in savedFields) {
            var info = typeof(Global).GetField(field);
            info.SetValue(null, state[field].ToObject(info.FieldType));
        }
        bool falseVar = Global.isStopped = Global.placingFirst = Global.placingLast = Global.placementMode = Global.isPaused = false;
        bool falseVarT = Global.parcelMode = Global.destructionMode = Global.buildMode = Global.clientPlacementCanceled = Global.clientArrived = false;
        SceneManager.LoadScene("GameScene");
    }
}
