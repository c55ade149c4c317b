// Stand-in for Unity's MeshRenderer: each renderer gets its own material, as Unity's material does.
namespace UnityEngine;

public class MeshRenderer : Component {
    Material own;

    public Material material => own ??= new Material();
}
