// Stand-in for Unity's Camera: the part of the screen it draws to. Nothing is drawn.
namespace UnityEngine;

public class Camera : Component {
    public Rect rect = new Rect(0, 0, 1, 1);
}
