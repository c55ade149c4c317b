// Stand-in for Unity's Mathf. Round rounds halves to even, as Unity's does.
using System;

namespace UnityEngine;

public static class Mathf {
    public const float PI = MathF.PI;
    public const float Deg2Rad = PI / 180;
    public const float Rad2Deg = 180 / PI;

    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float Sqrt(float f) => MathF.Sqrt(f);
    public static float Pow(float f, float p) => MathF.Pow(f, p);
    public static float Floor(float f) => MathF.Floor(f);
    public static float Round(float f) => MathF.Round(f);
    public static int Max(int a, int b) => Math.Max(a, b);
    /// <summary>
    /// Gives NaN for any NaN argument. Unity's Max gives b when a is NaN.
    /// </summary>
    public static float Max(float a, float b) => Math.Max(a, b);
    public static int Min(int a, int b) => Math.Min(a, b);
    public static float Clamp01(float f) => Math.Clamp(f, 0f, 1f);
}
