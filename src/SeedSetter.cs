using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SeedSetter : MonoBehaviour {

    TMP_InputField inputText;
    Button button;

    public GameObject startButton; //Set in the inspector
    public GameObject mapPreview;
    TerrainGenerationManager terrGen;

    void Start() {
        inputText = GetComponent<TMP_InputField>();
        button = startButton.GetComponent<Button>();
        button.interactable = false;
        terrGen = mapPreview.GetComponent<TerrainGenerationManager>();
    }

    public void SetSeed() {
        if (inputText.text.Length > 0) { //Set initial random seed for terrain generator
            button.interactable = true;
            Random.InitState(inputText.text.GetHashCode());
            Global.seed = inputText.text.GetHashCode();
            terrGen.GenerateMap();
        } else {
            button.interactable = false;
            terrGen.CleanPreview();
        }
    }

    public void GenerateSeed() { //Called on dice button hit - sets a random seed and overwrites it to the input field
        inputText.text = Random.Range(-int.MaxValue, int.MaxValue).ToString("D");
    }
}
