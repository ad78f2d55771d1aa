using UnityEngine;
using UnityEngine.UI;

public class ToggleCreativeMode : MonoBehaviour {

    void Start() { //Set creative mode from the toggle
        Global.creativeMode = GetComponent<Toggle>().isOn;
    }

    public void CreativeModeToggle(bool creativeMode) {
        Global.creativeMode = creativeMode;
    }
}
