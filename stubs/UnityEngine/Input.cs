// Stand-in for Unity's Input: the device's tilt and touch, set by the host program.
namespace UnityEngine;

public static class Input {
    public static Vector3 acceleration;
    public static Vector3 mousePosition;
    public static bool mouseHeld;

    public static bool GetMouseButton(int button) => mouseHeld;
}
