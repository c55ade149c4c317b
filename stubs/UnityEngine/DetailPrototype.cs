// Stand-in for Unity's DetailPrototype: a kind of grass or small plant. Nothing is drawn.
namespace UnityEngine;

public class DetailPrototype {
    public GameObject prototype;
    public Texture2D prototypeTexture;
    public float minWidth, maxWidth, minHeight, maxHeight, noiseSpread;
    public Color healthyColor, dryColor;
    public bool usePrototypeMesh;
}
