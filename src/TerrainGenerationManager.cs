using UnityEngine;

public class TerrainGenerationManager : MonoBehaviour {

    public int size = 4; //Tiles along each side of the preview
    public float noiseScale = 0.3f;
    public float heightScale = 10f;

    public void GenerateMap() { //Preview from the current random state, so one seed gives one map
        CleanPreview();
        float offsetX = Random.Range(0f, 10000f);
        float offsetZ = Random.Range(0f, 10000f);
        for (int x = 0; x < size; x++) {
            for (int z = 0; z < size; z++) {
                GameObject tile = new("Tile");
                tile.transform.SetParent(transform, false);
                tile.transform.position = new Vector3(x, Mathf.PerlinNoise(offsetX + x * noiseScale, offsetZ + z * noiseScale) * heightScale, z);
            }
        }
    }

    public void CleanPreview() {
        foreach (Transform tile in transform) {
            Destroy(tile.gameObject);
        }
    }
}
