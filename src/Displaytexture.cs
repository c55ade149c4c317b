using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD map: the colour map of a terrain with contour lines, 2 map pixels a cell, kept centred on
/// the player and turned to the player's heading.
/// </summary>
public class Displaytexture {
    private RawImage map;

    private Color contourColor = new Color(0.4f, 0.25f, 0.1f);

    public void GenerateMap(RawImage maptex, int terrainid) {
        map = maptex;
        Texture2D heightMap = Resources.Load("Textures/Maps/m_" + terrainid + "_0") as Texture2D;
        Texture2D colorMap = Resources.Load("Textures/Maps/m_" + terrainid + "_1") as Texture2D;
        Texture2D tex = new Texture2D(colorMap.width * 2, colorMap.height * 2);
        for (int y = 0; y < colorMap.height; y++) {
            for (int x = 0; x < colorMap.width; x++) {
                // A contour line runs where the height map turns between dark and bright.
                bool dark = isDark(heightMap, x, y);
                bool contour = (x + 1 < colorMap.width && isDark(heightMap, x + 1, y) != dark) ||
                               (y + 1 < colorMap.height && isDark(heightMap, x, y + 1) != dark);
                Color c = contour ? contourColor : colorMap.GetPixel(x, y);
                for (int k = 0; k < 4; k++) {
                    tex.SetPixel(x * 2 + k % 2, y * 2 + k / 2, c);
                }
            }
        }
        tex.Apply();
        maptex.texture = tex;
    }

    bool isDark(Texture2D heightMap, int x, int y) {
        return heightMap.GetPixel(x, y).grayscale < 0.5f;
    }

    /// <summary>
    /// Puts the map's pivot on the player's cell, so that the cell sits at the window's centre.
    /// </summary>
    public void SetMapPos(int x, int y, int sizex, int sizey) {
        map.GetComponent<RectTransform>().pivot = new Vector2((float)x / sizex, (float)y / sizey);
    }

    /// <summary>
    /// Turns the map by the player's heading, so that the way the player faces points up.
    /// </summary>
    public void SetRotation(Quaternion q) {
        map.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, q.eulerAngles.y);
    }
}
