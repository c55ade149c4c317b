// Stand-in for Unity's MonoBehaviour: the Host calls Start, Update, OnTriggerEnter and OnDestroy by
// name, as Unity does.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour : Component {
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine) {
        Coroutine c = new Coroutine(this, routine);
        c.Step();
        Host.coroutines.Add(c);
        return c;
    }

    internal void Call(string method, params object[] args) {
        MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
    }
}
