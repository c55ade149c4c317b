using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One course: its positions in terrain cells, start first and goal last.
/// </summary>
public class CoursePost {
    public List<Vector2> postPos = new List<Vector2>();
}
