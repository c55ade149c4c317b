// Stand-in for Unity's Object: Instantiate, Destroy at the end of the frame, and Unity's rule that a
// destroyed object equals null.
using System.Linq;

namespace UnityEngine;

public class Object {
    public string name;
    internal bool destroyed;

    public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

    public static T Instantiate<T>(T original, Transform parent) where T : Object =>
        (T)(Object)((GameObject)(Object)original).Clone(parent);

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
        T copy = Instantiate(original);
        Transform t = ((GameObject)(Object)copy).transform;
        t.position = position;
        t.rotation = rotation;
        return copy;
    }

    public static void Destroy(Object obj) {
        if (obj != null) Host.destroys.Add(obj);
    }

    /// <summary>The components of type T on active objects, in the scene's order.</summary>
    public static T[] FindObjectsOfType<T>() where T : Object =>
        Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

    public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => base.Equals(o);
    public override int GetHashCode() => base.GetHashCode();

    static bool IsNull(Object o) => o is null || o.destroyed;
}
