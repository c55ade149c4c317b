// Stand-in for Unity's Sprite.
namespace UnityEngine;

public class Sprite : Object {
    public Texture2D texture;
}
