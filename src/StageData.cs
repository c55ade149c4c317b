using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The positions of a course in terrain cells, start first and goal last.
/// </summary>
public class StageData {
    public List<Vector2> pos;
    public int postnum;

    public StageData(List<Vector2> pos) {
        this.pos = pos;
    }
}
