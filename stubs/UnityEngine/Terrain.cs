// Stand-in for Unity's Terrain: its data and the ground height under a world position.
namespace UnityEngine;

public class Terrain : Component {
    public TerrainData terrainData;

    public float SampleHeight(Vector3 worldPosition) => terrainData.Sample(worldPosition - transform.position);
}
