// The stand-in's own frame loop, doing what the Unity engine does for a scene: one RunFrame is one
// frame. Reset clears the scene, for tests.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Host {
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Object> destroys = new List<Object>();
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    public static void RunFrame(float deltaTime) {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // Awake is never called here. Unity calls it when the object is created.
        foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started)) {
            b.started = true;
            b.Call("Start");
        }
        CheckTriggers();
        foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started && !b.destroyed)) b.Call("Update");
        foreach (Coroutine c in coroutines.ToArray()) {
            if (!c.done && !c.owner.destroyed && Time.time >= c.resumeTime - 0.0001f) c.Step();
        }
        coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>()) r.transform.position += r.velocity * deltaTime;
        while (destroys.Count > 0) {
            Object[] list = destroys.ToArray();
            destroys.Clear();
            foreach (Object o in list) Kill(o);
        }
    }

    public static void Reset() {
        objects.Clear();
        destroys.Clear();
        coroutines.Clear();
        touching.Clear();
        Time.time = 0;
        Random.rng = new System.Random(0);
        Input.acceleration = Vector3.zero;
        Input.mousePosition = Vector3.zero;
        Input.mouseHeld = false;
    }

    /// <summary>A trigger and another collider within their two radii touch; entering sends OnTriggerEnter to both.</summary>
    static void CheckTriggers() {
        Collider[] all = Object.FindObjectsOfType<Collider>();
        HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < all.Length; i++) {
            for (int j = i + 1; j < all.Length; j++) {
                Collider a = all[i], b = all[j];
                // Unlike Unity, a pair fires here with no Rigidbody on either object, and only
                // entering is reported, never OnTriggerStay or OnTriggerExit.
                if (!a.isTrigger && !b.isTrigger) continue;
                if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                now.Add((a, b));
                if (touching.Contains((a, b))) continue;
                Send(a.gameObject, b);
                Send(b.gameObject, a);
            }
        }
        touching = now;
    }

    static void Send(GameObject target, Collider other) {
        foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToArray()) m.Call("OnTriggerEnter", other);
    }

    static void Kill(Object o) {
        if (o.destroyed) return;
        o.destroyed = true;
        if (o is GameObject g) {
            foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component c in g.components) {
                c.destroyed = true;
                (c as MonoBehaviour)?.Call("OnDestroy");
            }
            g.transform.parent = null;
            objects.Remove(g);
        } else if (o is MonoBehaviour m) {
            m.Call("OnDestroy");
            m.gameObject?.components.Remove(m);
        }
    }
}
