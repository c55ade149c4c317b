// Stand-in for Unity's Transform. Position and rotation are kept as set, without composing parents.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component {
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);
    internal List<Transform> children = new List<Transform>();
    Transform parentTransform;

    public Transform parent {
        get => parentTransform;
        set {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    /// <summary>
    /// Read only here; Unity's forward can also be set, turning the object to face it.
    /// </summary>
    public Vector3 forward => rotation * Vector3.forward;

    public Transform GetChild(int index) => children[index];

    public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

    public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }

    public void LookAt(Vector3 target) {
        Vector3 d = target - position;
        float pitch = Mathf.Atan2(-d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
        rotation = Quaternion.Euler(pitch, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
    }

    internal override Component Copy() {
        Transform t = (Transform)base.Copy();
        t.children = new List<Transform>();
        t.parentTransform = null;
        return t;
    }
}
