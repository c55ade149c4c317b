// Stand-in for Unity's RectTransform.
namespace UnityEngine;

public class RectTransform : Transform {
    public Vector2 anchoredPosition;
    public Vector2 pivot = new Vector2(0.5f, 0.5f);
}
