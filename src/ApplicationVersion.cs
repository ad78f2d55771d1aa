/*
 * Shows the application version, prefixed with v, in the attached TextMeshPro text.
 */
using UnityEngine;
using TMPro;

public class ApplicationVersion : MonoBehaviour {

    void Start() {
        GetComponent<TMP_Text>().text = $"v{Application.version}";
    }
}
