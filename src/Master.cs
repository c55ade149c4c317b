using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's fixed data: the courses of each terrain, read from Resources/Data/CourseN.txt, one
/// course a line, each position "x,y" in terrain cells, start first and goal last.
/// </summary>
public class Master {
    public static Master ist = new Master();

    public List<TerrainCourse> CourseData = new List<TerrainCourse>();

    Master() {
        for (int t = 0; Resources.Load("Data/Course" + t) is TextAsset file; t++) {
            TerrainCourse terrain = new TerrainCourse();
            foreach (string line in file.text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)) {
                CoursePost cource = new CoursePost();
                foreach (string p in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
                    string[] xy = p.Split(',');
                    cource.postPos.Add(new Vector2(int.Parse(xy[0]), int.Parse(xy[1])));
                }
                terrain.CorsePostLis.Add(cource);
            }
            CourseData.Add(terrain);
        }
    }
}
