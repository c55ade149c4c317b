// Stand-in for Unity's TextAsset.
namespace UnityEngine;

public class TextAsset : Object {
    public readonly string text;

    public TextAsset(string text) { this.text = text; }
}
