using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuildManager : MonoBehaviour
{
    public PlaceablesLists buildingsList;
    public GameObject buildPanel;

    int selected;

    void Awake()
    {
        // create menu buttons for each category
        for (var i = 0; i < buildingsList.categories.Count; i++)
        {
            var index = i; // unique index because lambda closures
            var panelToggle = Instantiate(buildPanel);
            panelToggle.transform.SetParent(transform, false);

            // set button position & icon
            var toggle = panelToggle.transform.GetChild(1);
            // Category buttons sit in a row 45 units apart: category 0 at x -250, category 1 at
            // -205, category 2 at -160.
            toggle.GetComponent<RectTransform>().localPosition = new Vector3(-250 + (45 * i), 60);
            toggle.GetChild(0).GetComponent<Image>().sprite = buildingsList.categories[i].icon;
            toggle.GetComponent<Button>().onClick.AddListener(() => SelectCategory(index));

            // add specific category items (buildings, roads, etc.)
            for (var j = 0; j < buildingsList.categories[i].placeables.Count; j++)
            {
                var placeable = Instantiate(buildingsList.categories[i].placeables[j]);
                placeable.transform.SetParent(panelToggle.transform.GetChild(0), false);

                // make sure clicking the item selects the right prefab
                placeable.GetComponent<InstantiateOnClick>().buildingIndex = new [] { i, j };
            }

            // hide panel by default
            panelToggle.transform.GetChild(0).gameObject.SetActive(false);
        }

        // Selected starts at 0, so the first category's items are shown at startup.
        SelectCategory(selected);
    }

    void SelectCategory(int i)
    {
        selected = i;
        for (var j = 0; j < buildingsList.categories.Count; j++)
        {
            // Child j must be category j's panel, so this object needs no other children ahead of
            // the created panels. Child 0 of each panel holds its items.
            transform.GetChild(j).GetChild(0).gameObject.SetActive(selected == j);
        }
    }
}
