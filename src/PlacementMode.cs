/*
 * A placement tool that follows the pointer across the ground plane y = 0. A left click places a
 * copy of prefab at that point, takes cost from Global.cash and, for a building, adds its
 * catalogue index and position to Global.buildings; a right click cancels. Global.placementMode is
 * true from Awake until either click, which also destroys the tool.
 */
using UnityEngine;

public class PlacementMode : MonoBehaviour {

    //Set by InstantiateOnClick
    [HideInInspector]
    public GameObject prefab;
    [HideInInspector]
    public int index;
    [HideInInspector]
    public int[] buildingIndex;
    [HideInInspector]
    public bool isBuilding;
    [HideInInspector]
    public bool isElectricity;
    [HideInInspector]
    public int cost;

    Plane ground = new(Vector3.up, 0f);

    void Awake() {
        Global.placementMode = true;
    }

    void Update() {
        if (Global.isStopped) return;

        //Follow the pointer on the ground
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Raycast is false when the ray runs parallel to or away from the ground, and the tool
        // then keeps its last position.
        if (ground.Raycast(ray, out float distance)) {
            transform.position = ray.GetPoint(distance);
        }

        if (Input.GetMouseButtonDown(0)) { //Place
            GameObject placed = Instantiate(prefab);
            placed.transform.position = transform.position;
            Global.cash -= cost;
            if (isBuilding) {
                Global.buildings.Add(new Global.Building { buildingIndex = buildingIndex, position = transform.position });
            }
            EndPlacement();
        } else if (Input.GetMouseButtonDown(1)) { //Cancel
            EndPlacement();
        }
    }

    void EndPlacement() {
        Global.placementMode = false;
        Destroy(gameObject);
    }
}
