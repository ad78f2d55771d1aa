using System.Collections.Generic;
using UnityEngine;

public class PlaceablesLists : ScriptableObject
{
    public List<Category> categories;

    [System.Serializable]
    public class Category
    {
        public Sprite icon;
        // Shop item prefabs, each holding an InstantiateOnClick
        public List<GameObject> placeables;
    }
}
