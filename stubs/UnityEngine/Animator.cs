// Stand-in for Unity's Animator: keeps the parameters set on it. Nothing is animated.
using System.Collections.Generic;

namespace UnityEngine;

public class Animator : Component {
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public void SetBool(string name, bool value) { bools[name] = value; }

    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}
