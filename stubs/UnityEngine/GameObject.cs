// Stand-in for Unity's GameObject: a name, an active flag and a list of components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    public Transform transform;
    bool active = true;

    public GameObject(string name, params Type[] components) : this(name, true, components) { }

    /// <summary>A prefab template is made outside the scene; its copies are in it.</summary>
    internal GameObject(string name, bool inScene, params Type[] types) {
        this.name = name;
        Add(new Transform());
        foreach (Type t in types) Add((Component)Activator.CreateInstance(t));
        if (inScene) Host.objects.Add(this);
    }

    public GameObject gameObject => this;

    public bool activeSelf => active;

    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) { active = value; }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>A Transform added replaces the one the object has, as a RectTransform does in Unity.</summary>
    internal Component Add(Component c) {
        c.gameObject = this;
        if (c is Transform t) {
            components.Remove(transform);
            transform = t;
        }
        components.Add(c);
        return c;
    }

    internal GameObject Clone(Transform parent) {
        GameObject copy = new GameObject(name, true) { active = active };
        foreach (Component c in components) copy.Add(c.Copy());
        copy.transform.parent = parent;
        foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
        return copy;
    }
}
