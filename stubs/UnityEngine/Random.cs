// Stand-in for Unity's Random. Host.Reset seeds it again, so a run repeats itself.
namespace UnityEngine;

public static class Random {
    internal static System.Random rng = new System.Random(0);

    public static float value => (float)rng.NextDouble();

    public static float Range(float min, float max) => min + (max - min) * value;
}
