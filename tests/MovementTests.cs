/*
 * Drives fresh GameScenes through typed commands and timed waits, checking how tilt and touch turn
 * and move the player, how a slope shortens a run, how running into a checkpoint counts it, and
 * where the camera stands. Most tests start with Play.AfterGo, so the countdown is already over.
 * Play.Place moves the player to a cell times GameMgr.tzoom with y at 0, and sets a heading. After
 * each Wait the test reads the player's transform or the scene's state.
 */
using UnityEngine;
using Xunit;

public class MovementTests {
    [Fact]
    public void TiltAndTouchTurnAndRunOnTheGroundInsideTheMap() {
        GameScene scene = Play.AfterGo("race 0 1");
        Transform p = scene.player.transform;
        scene.Do("tilt 0.5 0");
        scene.Wait(1);
        // Half tilt held for one second must turn the heading to between 45 and 48 degrees.
        Assert.InRange(p.rotation.eulerAngles.y, 45, 48);
        scene.Do("tilt 0 0");
        // The touch at x 100 of the 1080-pixel width must bring the heading from about 46 back
        // past 0 to 312–315, roughly 90 degrees to the left in one second.
        scene.Do("touch 100 900");
        scene.Wait(1);
        Assert.InRange(p.rotation.eulerAngles.y, 312, 315);

        Vector3 from = p.position;
        // A touch at 540, the middle of the width, starts a run instead of a turn.
        Assert.Contains("running", scene.Do("touch 540 900"));
        scene.Wait(1);
        // The distance is taken in the x–z plane only, so rising or falling with the ground does
        // not count toward the 3 to 6.3 units.
        Assert.InRange(Vector3.Distance(new Vector3(from.x, 0, from.z), new Vector3(p.position.x, 0, p.position.z)), 3, 6.3f);
        // Exact equality: the player's y must be set to the terrain height itself, not merely near
        // it.
        Assert.Equal(scene.game.Target.SampleHeight(p.position), p.position.y);
        Assert.Contains("standing", scene.Do("release"));
        Assert.True(unityPlayerMove.instance.isPlayerStop());

        // Heading 270 turns forward (0,0,1) into (−1,0,0), so a run from x 0 heads straight at
        // smaller x.
        Play.Place(scene, 0, 40, 270);
        scene.Do("touch 540 900");
        scene.Wait(1);
        // After a second of running the player may be at most one unit below x 0, and must have
        // stopped.
        Assert.InRange(p.position.x, -1, 0);
        Assert.True(unityPlayerMove.instance.isPlayerStop());
    }

    [Fact]
    public void RunningUphillCoversLessGroundThanOnTheFlat() {
        GameScene scene = Play.AfterGo("race 0 1");
        // Places the player on a cell facing +x (heading 90), runs for half a second and returns
        // the x gained in world units.
        float Run(int x, int y) {
            Play.Place(scene, x, y, 90);
            scene.Do("touch 540 900");
            scene.Wait(0.5f);
            scene.Do("release");
            return scene.player.transform.position.x - x * GameMgr.tzoom;
        }
        // The run from cell 116 must cover less than 90% of the run from cell 110.
        Assert.True(Run(116, 64) < Run(110, 64) * 0.9f);
    }

    [Fact]
    public void RunningIntoACheckpointCountsIt() {
        GameScene scene = Play.AfterGo("race 0 1");
        scene.Do("touch 1000 900");
        // Holding the touch near the right edge for 0.43 s turns the player before the run, which
        // must reach checkpoint 1 within 7 seconds.
        scene.Wait(0.43f);
        scene.Do("touch 540 900");
        Assert.Contains("チェックポイント1に とうたつ!", scene.Wait(7));
        // nextpostNo starts at 1, so 2 means exactly one checkpoint was counted.
        Assert.Equal(2, scene.game.pl.nextpostNo);
    }

    [Fact]
    public void CameraLooksFromTheFrontInTheMenuAndChasesFromBehindInTheRace() {
        GameScene scene = new GameScene();
        Transform cam = scene.backCam.transform, p = scene.player.transform;
        scene.Wait(3);
        // In the menu the camera stands at greater z than the player; in the race it must stand at
        // smaller z.
        Assert.True(cam.position.z > p.position.z);

        scene.Do("race 0 1");
        scene.Wait(6);
        Assert.True(cam.position.z < p.position.z);
        float height = cam.position.y - p.position.y;
        scene.Do("camera");
        scene.Wait(2);
        // The camera command must bring the camera more than one unit lower relative to the
        // player.
        Assert.True(cam.position.y - p.position.y < height - 1);

        // Facing downhill the ground behind is higher, and the camera rises over it.
        Play.Place(scene, 118, 64, 90);
        scene.Wait(0.1f);
        Assert.False(scene.backCam.isUnderTerrain);
        Play.Place(scene, 118, 64, 270);
        scene.Wait(0.1f);
        // The same cell gives the opposite result for the opposite heading, so isUnderTerrain
        // depends on which way the player faces.
        Assert.True(scene.backCam.isUnderTerrain);
    }
}
