// Stand-in for Unity's Time, set by the Host's frame loop.
namespace UnityEngine;

public static class Time {
    public static float deltaTime;
    public static float time;
}
