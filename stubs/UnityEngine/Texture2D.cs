// Stand-in for Unity's Texture2D: pixels kept as Colors, row 0 at the bottom as in Unity. PNG
// decoding is StbImageSharp's.
using StbImageSharp;

namespace UnityEngine;

public class Texture2D : Texture {
    readonly Color[] pixels;

    public Texture2D(int width, int height) {
        this.width = width;
        this.height = height;
        pixels = new Color[width * height];
    }

    /// <summary>
    /// Out-of-range coordinates throw here, where Unity's GetPixel clamps or repeats them by wrap
    /// mode.
    /// </summary>
    public Color GetPixel(int x, int y) => pixels[y * width + x];

    public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

    public void Apply() { }

    internal static Texture2D Decode(byte[] png) {
        ImageResult image = ImageResult.FromMemory(png, ColorComponents.RedGreenBlueAlpha);
        Texture2D t = new Texture2D(image.Width, image.Height);
        byte[] d = image.Data;
        for (int i = 0; i < image.Width * image.Height; i++) {
            t.SetPixel(i % image.Width, image.Height - 1 - i / image.Width,
                new Color(d[i * 4] / 255f, d[i * 4 + 1] / 255f, d[i * 4 + 2] / 255f, d[i * 4 + 3] / 255f));
        }
        return t;
    }
}
