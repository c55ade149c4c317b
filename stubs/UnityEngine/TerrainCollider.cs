// Stand-in for Unity's TerrainCollider. The player is kept on the ground by Terrain.SampleHeight.
namespace UnityEngine;

public class TerrainCollider : Component {
    public TerrainData terrainData;
}
