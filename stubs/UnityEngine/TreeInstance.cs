// Stand-in for Unity's TreeInstance: a tree placed on the terrain, its position from 0 to 1.
namespace UnityEngine;

public struct TreeInstance {
    public Vector3 position;
    public float widthScale;
    public float heightScale;
    public Color color;
    public Color lightmapColor;
    public int prototypeIndex;
}
