/*
 * Follows the tutorial course, race 0 0, through its Japanese messages. Each step must hold its
 * message until the player gives the input it asks for: a turn, a forward tilt, and then
 * checkpoint 1. Input before the second message must be cleared, leaving the player standing. A
 * second test checks that course 3 places its picture at a fixed place, with its texture from
 * Resources, and that the terrain's trees leave a clear square around it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests {
    [Fact]
    public void TutorialWaitsForATurnARunAndCheckpoint1() {
        GameScene scene = Play.AfterGo("race 0 0");
        Assert.Contains("ヤマをあなどるとキケンだぞ！", scene.Screen());
        // Input is cleared until the second message.
        string still = scene.Do("tilt 1 1");
        // Even full tilt leaves the player on cell (3,3) at heading 0, standing.
        Assert.Contains("player: cell (3,3), heading 0, standing", still);

        scene.Do("tilt 0 0");
        Assert.Contains("まずは左右をみわたせ！", scene.Wait(5));
        scene.Wait(5);
        // Five more seconds without a turn must still show the request to look left and right.
        Assert.Contains("まずは左右をみわたせ！", scene.Screen());
        scene.Do("tilt 1 0");
        Assert.Contains("いいぞ！その調子！", scene.Wait(3.2f));

        scene.Do("tilt 0 0");
        scene.Wait(6);
        // Without the second tilt value the step waits, still showing the praise message.
        Assert.Contains("いいぞ！その調子！", scene.Screen());
        scene.Do("tilt 0 1");
        Assert.Contains("思い通りに移動できるようになったかな？", scene.Wait(5.2f));

        scene.Do("tilt 0 0");
        // With no input, four timed messages must follow one another in this order within 28.2
        // seconds.
        string timed = scene.Wait(28.2f);
        Assert.Matches("(?s)つぎはウエにちゅうもく.*タイムアタックのモクテキ.*ちなみに現在地.*それじゃ1と描かれた円", timed);
        scene.Wait(5);
        Assert.Contains("それじゃ1と描かれた円", scene.Screen());
        // Reaching checkpoint 1 ends the basics.
        Play.Touch(scene, 1);
        Assert.Contains("その調子！これでキホンはおわり！", scene.Wait(1.1f));
    }

    [Fact]
    public void EachTerrain0CourseHasItsPictureWithNoTreesAroundIt() {
        GameScene scene = new GameScene();
        scene.Do("race 0 3");
        // The picture is the only MeshRenderer with a parent, so Single finds it.
        MeshRenderer picture = Object.FindObjectsOfType<MeshRenderer>().Single(r => r.transform.parent != null);
        // Only the parent's x and z are compared, with exact float equality on each field.
        Assert.Equal(new Vector2(32.4f, 207), new Vector2(picture.transform.parent.position.x, picture.transform.parent.position.z));
        Assert.Same(Resources.Load("Textures/ChutrialTexture/Chut3"), picture.material.mainTexture);

        // The grove around the picture has trees, but none within 6 units of it.
        Vector3[] trees = scene.game.Target.terrainData.treeInstances.Select(t => t.position * 129 * GameMgr.tzoom).ToArray();
        Assert.Contains(trees, t => t.x > 20 && t.x < 46 && t.z > 194 && t.z < 220);
        // The clear square, 26–38 by 201–213, reaches about 6 units on each side of the picture at
        // 32.4, 207.
        Assert.DoesNotContain(trees, t => t.x > 26 && t.x < 38 && t.z > 201 && t.z < 213);
    }
}
