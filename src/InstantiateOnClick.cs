/*
 * Button handler that creates a placement tool and passes it this button's prefab, indices, type
 * flags and cost. Building buttons also show the price and grey out when cash falls short.
 */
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

    /// <summary>
    /// The button and price text are only fetched for buildings, so Update must keep the same
    /// isBuilding check.
    /// </summary>
    void Start() {
        if (isBuilding) {
            button = GetComponent<Button>();
            price = GetComponentInChildren<Text>();
            price.text = $"${cost}";
        }
    }

    void Update() {
        if (isBuilding) {
            // Example: with cost 500 and 499 cash, the button is disabled and the price turns red.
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
        GameObject tool = Instantiate(placementTool);
        PlacementMode placement = tool.GetComponent<PlacementMode>();
        placement.prefab = prefab;
        placement.index = index;
        placement.buildingIndex = buildingIndex;
        placement.isBuilding = isBuilding;
        placement.isElectricity = isElectricity;
        placement.cost = cost;
    }

    public void SelfDestruct() {
        Destroy(gameObject);
    }
}
