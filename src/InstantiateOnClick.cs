using UnityEngine;
using UnityEngine.UI;

public class InstantiateOnClick : MonoBehaviour {

    public GameObject placementTool;

    public GameObject prefab;

    [HideInInspector]
    public int index;
    [HideInInspector]
    public int[] buildingIndex;

    public bool isBuilding;
    public bool isElectricity;

    public int cost;

    Button button;
    Text price;

    void Start() {
        if (isBuilding) {
            button = GetComponent<Button>();
            price = GetComponentInChildren<Text>();
            price.text = $"${cost}";
        }
    }

    void Update() {
        if (isBuilding) {
            if (Global.cash < cost) {
                button.interactable = false;
                price.color = Color.red;
            } else {
                button.interactable = true;
                price.color = Color.black;
            }
        }
    }

    public void Spawn() {
        GameObject newPrefab = Instantiate(placementTool);
        PlacementMode placeType = newPrefab.GetComponent<PlacementMode>();
        placeType.prefab = prefab;
        placeType.index = index;
        placeType.buildingIndex = buildingIndex;
        placeType.isBuilding = isBuilding;
        placeType.isElectricity = isElectricity;
        placeType.cost = cost;
    }

    public void SelfDestruct() {
        Destroy(gameObject);
    }
}
