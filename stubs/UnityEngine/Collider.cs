// Stand-in for Unity's Collider: a sphere of the given radius around its object.
namespace UnityEngine;

public class Collider : Component {
    public bool isTrigger;
    public float radius = 0.5f;
}
