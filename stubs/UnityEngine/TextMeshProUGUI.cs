// Stand-in for TextMesh Pro's UI text.
using UnityEngine;

namespace TMPro;

public class TextMeshProUGUI : Component {
    public string text = "";
    public float fontSize;
}
