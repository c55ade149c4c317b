// Stand-in for Unity's Color: equal when every component is equal.
namespace UnityEngine;

public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public static Color white => new Color(1, 1, 1);

    public float grayscale => 0.299f * r + 0.587f * g + 0.114f * b;

    public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);

    /// <summary>
    /// Equality here is exact. Unity's Color equality allows a tiny difference.
    /// </summary>
    public static bool operator ==(Color c, Color d) => c.r == d.r && c.g == d.g && c.b == d.b && c.a == d.a;
    public static bool operator !=(Color c, Color d) => !(c == d);
    public override bool Equals(object o) => o is Color c && this == c;
    public override int GetHashCode() => (r, g, b, a).GetHashCode();
}
