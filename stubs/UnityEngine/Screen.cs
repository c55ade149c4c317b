// Stand-in for Unity's Screen: the size of a portrait phone screen, in pixels.
namespace UnityEngine;

public static class Screen {
    public static int width = 1080;
    public static int height = 1920;
}
