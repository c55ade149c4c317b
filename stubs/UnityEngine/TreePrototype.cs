// Stand-in for Unity's TreePrototype.
namespace UnityEngine;

public class TreePrototype {
    public GameObject prefab;
}
