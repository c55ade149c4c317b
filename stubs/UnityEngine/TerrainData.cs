// Stand-in for Unity's TerrainData. As in Unity, a new heightmapResolution keeps the spacing of the
// height samples, so size grows to spacing x (resolution - 1), and the heights start again at 0.
// Heights are kept between 0 and 1.
using System.Collections.Generic;

namespace UnityEngine;

public class TerrainData : Object {
    public Vector3 size = new Vector3(32, 600, 32);
    int resolution = 33;
    float[,] heights = new float[33, 33];
    float[,,] alphamaps = new float[1, 1, 1];
    readonly Dictionary<int, int[,]> detailLayers = new Dictionary<int, int[,]>();

    public int baseMapResolution;
    public int alphamapResolution;
    public TreePrototype[] treePrototypes;
    public TreeInstance[] treeInstances;
    public SplatPrototype[] splatPrototypes;
    public DetailPrototype[] detailPrototypes;
    public float wavingGrassAmount;

    public int heightmapResolution {
        get => resolution;
        set {
            float spacing = (value - 1f) / (resolution - 1);
            size = new Vector3(size.x * spacing, size.y, size.z * spacing);
            resolution = value;
            heights = new float[value, value];
        }
    }

    public int heightmapWidth => resolution;
    public int heightmapHeight => resolution;

    public void SetHeights(int xBase, int yBase, float[,] values) {
        for (int i = 0; i < values.GetLength(0) && yBase + i < resolution; i++) {
            for (int j = 0; j < values.GetLength(1) && xBase + j < resolution; j++) {
                heights[yBase + i, xBase + j] = Mathf.Clamp01(values[i, j]);
            }
        }
    }

    /// <summary>Only whole maps are set here, so the map is kept as given.</summary>
    public void SetAlphamaps(int x, int y, float[,,] map) { alphamaps = map; }

    public float[,,] GetAlphamaps(int x, int y, int width, int height) {
        int layers = alphamaps.GetLength(2);
        float[,,] part = new float[height, width, layers];
        for (int i = 0; i < height; i++)
            for (int j = 0; j < width; j++)
                for (int k = 0; k < layers; k++) part[i, j, k] = alphamaps[y + i, x + j, k];
        return part;
    }

    public void SetDetailResolution(int detailResolution, int resolutionPerPatch) { detailLayers.Clear(); }

    public void SetDetailLayer(int xBase, int yBase, int layer, int[,] details) { detailLayers[layer] = details; }

    /// <summary>The height in world units at a position on the terrain, between the four samples around it.</summary>
    internal float Sample(Vector3 local) {
        float fx = System.Math.Clamp(local.x / (size.x / (resolution - 1)), 0, resolution - 1);
        float fz = System.Math.Clamp(local.z / (size.z / (resolution - 1)), 0, resolution - 1);
        int x = System.Math.Min((int)fx, resolution - 2), z = System.Math.Min((int)fz, resolution - 2);
        float tx = fx - x, tz = fz - z;
        float low = heights[z, x] + (heights[z, x + 1] - heights[z, x]) * tx;
        float high = heights[z + 1, x] + (heights[z + 1, x + 1] - heights[z + 1, x]) * tx;
        return (low + (high - low) * tz) * size.y;
    }
}
