// Stand-in for Unity's SplatPrototype: a ground texture layer.
namespace UnityEngine;

public class SplatPrototype {
    public Texture2D texture;
    public Vector2 tileSize;
}
