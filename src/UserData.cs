using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's records, kept in PlayerPrefs and read back when first used: play count, distance run,
/// plays and best time of each stage. A stage id is courceid + terrainid * 10.
/// </summary>
public static class UserData {
    public static int _PlayTimes;
    public static float _RunDistance;
    public static int[] PlayCourseLog = new int[100];
    public static float[] StageBestTime = new float[100];

    static UserData() {
        Load();
    }

    public static void Load() {
        _PlayTimes = PlayerPrefs.GetInt("PlayTimes");
        _RunDistance = PlayerPrefs.GetFloat("RunDistance");
        for (int i = 0; i < StageBestTime.Length; i++) {
            PlayCourseLog[i] = PlayerPrefs.GetInt("PlayCourseLog" + i);
            StageBestTime[i] = PlayerPrefs.GetFloat("StageBestTime" + i);
        }
    }

    public static void Save() {
        PlayerPrefs.SetInt("PlayTimes", _PlayTimes);
        PlayerPrefs.SetFloat("RunDistance", _RunDistance);
        for (int i = 0; i < StageBestTime.Length; i++) {
            PlayerPrefs.SetInt("PlayCourseLog" + i, PlayCourseLog[i]);
            PlayerPrefs.SetFloat("StageBestTime" + i, StageBestTime[i]);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The length of a course in world units, leg by leg from the start to the goal.
    /// </summary>
    public static float calcDistance(List<Vector2> postPos) {
        float distance = 0;
        for (int i = 1; i < postPos.Count; i++) {
            distance += Vector2.Distance(postPos[i - 1], postPos[i]) * GameMgr.tzoom;
        }
        return distance;
    }
}
