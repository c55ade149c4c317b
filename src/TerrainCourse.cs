using System.Collections.Generic;

/// <summary>
/// The courses of one terrain, by course id.
/// </summary>
public class TerrainCourse {
    public List<CoursePost> CorsePostLis = new List<CoursePost>();
}
