/*
 * Checks that terrain 0 is built from the shipped map images, that the HUD map follows and turns
 * with the player, and that running speed depends on the ground. Each test starts a new GameScene
 * and drives it with the example's text commands. It then inspects the terrain data, the HUD
 * texture and transforms, or calls calcMoveSpeed directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TerrainTests {
    [Fact]
    public void TerrainIsBuiltFromTheShippedMaps() {
        GameScene scene = new GameScene();
        scene.Do("free 0");
        TerrainData data = scene.game.Target.terrainData;
        // Cell coordinates are scaled by tzoom to world units before the ground height is sampled.
        float H(int x, int y) => scene.game.Target.SampleHeight(new Vector3(x * GameMgr.tzoom, 0, y * GameMgr.tzoom));

        // Raised from the red pixel at cell 0,0, band by band; 2 world units a cell.
        Assert.Equal(256, data.size.x);
        Assert.True(H(0, 0) < H(30, 10) && H(30, 10) < H(70, 10) && H(70, 10) < H(120, 10));
        // The middle grey pond is never raised: a hollow below the ground around it.
        Assert.True(H(64, 24) < 0.03f * data.size.y && H(55, 25) > 0.3f * data.size.y);

        // Ground layers: sky 3, river 2, else 0.
        Assert.Equal(1, data.GetAlphamaps(64, 126, 1, 1)[0, 0, 3]);
        Assert.Equal(1, data.GetAlphamaps(64, 24, 1, 1)[0, 0, 2]);
        Assert.Equal(1, data.GetAlphamaps(30, 30, 1, 1)[0, 0, 0]);

        // Trees and bushes only off the open ground, stones where m_0_2 is brown.
        Texture2D colorMap = Resources.Load<Texture2D>("Textures/Maps/m_0_1");
        Assert.NotEmpty(data.treeInstances);
        Assert.All(data.treeInstances, t => Assert.NotEqual(MapColor.c_Open,
            colorMap.GetPixel((int)(t.position.x * 129), (int)(t.position.z * 129))));
        Assert.Equal(6, Object.FindObjectsOfType<MeshRenderer>().Count(r => r.gameObject.name == "stone01"));
    }

    [Fact]
    public void HudMapFollowsThePlayerAndHidesThePlaceFromCourse3() {
        GameScene scene = Play.AfterGo("race 0 3");
        Texture2D map = (Texture2D)scene.game.maptex.texture;
        Assert.Equal(256, map.width);
        Assert.Equal(MapColor.c_black, map.GetPixel(129, 253));
        Assert.Equal(MapColor.c_Open, map.GetPixel(128, 128));
        // GenerateMap fills a 2×2 pixel block for each cell, so map pixel (9,1) belongs to cell
        // (4,0), which is drawn in the contour colour.
        Assert.Equal(new Color(0.4f, 0.25f, 0.1f), map.GetPixel(9, 1));

        // At x 540 the touch lies between the left and right fifths (216 and 864 of 1080 pixels),
        // so the player runs straight ahead.
        scene.Do("touch 540 900");
        Assert.Contains("map: shown, place hidden", scene.Do("wait 1"));
        scene.Do("release");
        Assert.Contains("げんざいちを かくにんした!", scene.Wait(7.5f));
        RealTimeData pl = scene.game.pl;
        Assert.Equal(new Vector2(pl.x * 2, pl.y * 2), scene.game.playericon.anchoredPosition);
        // The icon sits 2 map pixels per cell, and the pivot is the cell divided by 128; for
        // example, cell (64,32) gives pivot (0.5,0.25).
        Assert.Equal(new Vector2((float)pl.x / 128, (float)pl.y / 128), scene.game.maptex.GetComponent<RectTransform>().pivot);

        // Before course 3 the place is always shown, and the map turns with the player.
        scene = Play.AfterGo("race 0 1");
        // x 1000 is past 864, so this touch only turns the player right and does not run.
        scene.Do("touch 1000 900");
        Assert.Contains("map: shown, you at cell (101,29), turned 93", scene.Do("wait 1"));
    }

    [Fact]
    public void MoveSpeedFollowsTheGround() {
        GameScene scene = new GameScene();
        scene.Do("race 0 1");
        // Returns the factor calcMoveSpeed applies to a base speed of 1 for a step toward cell
        // nextx along row y.
        float Speed(int x, int y, int nextx) {
            Play.Place(scene, x, y, 90);
            Vector3 now = scene.player.transform.position;
            now.y = scene.game.Target.SampleHeight(now);
            return scene.game.calcMoveSpeed(1, new Vector3(nextx * GameMgr.tzoom, 0, y * GameMgr.tzoom), now);
        }
        Assert.Equal(1, Speed(112, 64, 112));
        Assert.Equal(0.5f, Speed(116, 64, 119));
        Assert.Equal(1.5f, Speed(64, 126, 64));
        Assert.Equal(1 / 1.5f, Speed(50, 67, 50), 3);
        Assert.Equal(1 / 1.5f, Speed(87, 87, 87), 3);
    }
}
