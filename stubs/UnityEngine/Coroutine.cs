// Stand-in for Unity's Coroutine: runs to its first yield at once, then again each time its wait is over.
using System.Collections;

namespace UnityEngine;

public class Coroutine {
    internal readonly MonoBehaviour owner;
    readonly IEnumerator routine;
    internal float resumeTime;
    internal bool done;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

    internal void Step() {
        done = !routine.MoveNext();
        resumeTime = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
    }
}
