// Stand-in for Unity's Rigidbody: the Host moves its object by its velocity each frame.
namespace UnityEngine;

public class Rigidbody : Component {
    public Vector3 velocity;
}
