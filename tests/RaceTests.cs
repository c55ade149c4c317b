/*
 * Checks a race from the menu command to the result and back. It covers the built course with its
 * map markers and countdown, free run without checkpoints, checkpoints counted only in order, the
 * kept records, and pause. scene.Do and scene.Wait return screen text that the asserts search.
 * Play.Touch puts the player on a checkpoint for one frame, so a test reaches checkpoints without
 * steering. The tests share static state such as PlayerPrefs, UserData and
 * unityPlayerMove.instance, which is why Play.cs turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests {
    [Fact]
    public void RaceBuildsTheCourseCountsDownAndStartsTheClock() {
        // The player starts on the ground of the start cell, as the checkpoints stand on it.
        GameScene start = new GameScene();
        // StartGame is called directly here, not through a menu command, to check only where the
        // player is placed.
        start.game.StartGame(0, 2);
        Vector3 at = start.player.transform.position;
        // The player may stand up to one unit above the ground under it, never below it.
        Assert.InRange(at.y - start.game.Target.SampleHeight(at), 0, 1);

        GameScene scene = new GameScene();
        string screen = scene.Do("race 0 2");
        Assert.Contains("menu tab: hidden", screen);
        // Course 2 has five posts: checkpoints 1 to 4 and the goal.
        Assert.Equal(5, Object.FindObjectsOfType<ObjectInfo>().Length);
        // The start triangle, then a circle each checkpoint, the goal's with no number.
        Assert.Equal(6, scene.game.circleObj.Count);
        Assert.Equal("4", scene.game.circleObj[4].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("", scene.game.circleObj[5].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal(new Vector2(242, 88), scene.game.circleObj[0].GetComponent<RectTransform>().anchoredPosition);
        // The leg from 100,92 to 96,84 is 9 cells or less, so it gets no line.
        Assert.Equal(4, scene.game.lineObj.Count);

        string countdown = scene.Wait(5);
        // (?s) lets .* cross lines, and \b with \n demands 3, 2 and 1 each at a line's end, in
        // that order, before Go!.
        Assert.Matches(@"(?s)\b3\n.*\b2\n.*\b1\n.*Go!", countdown);
        float time = scene.game.pl.playtime.time;
        // A clock near 1 s after a five-second wait puts Go! about four seconds after the command,
        // the delay Play.AfterGo waits for.
        Assert.InRange(time, 0.9f, 1.1f);
        scene.Wait(2);
        // While running, the clock must move by the time waited, within 0.01 s.
        Assert.Equal(time + 2, scene.game.pl.playtime.time, 0.01f);
        // About three seconds have run, so the timer's minutes and seconds read 00:03, followed by
        // hundredths.
        Assert.StartsWith("00:03:", scene.game.tx_timer.text);
    }

    [Fact]
    public void FreeRunHasTheTerrainAndClockButNoCheckpoints() {
        GameScene scene = Play.AfterGo("free 0");
        Assert.Empty(Object.FindObjectsOfType<ObjectInfo>());
        Assert.True(scene.game.MapWindow.activeSelf);
        Assert.False(scene.game.distanceSlider.gameObject.activeSelf);
        Assert.True(scene.game.isRaceStart);
        scene.Wait(1);
        Assert.InRange(scene.game.pl.playtime.time, 0.9f, 1.2f);
    }

    [Fact]
    public void CheckpointsCountOnlyInOrder() {
        GameScene scene = Play.AfterGo("race 0 1");
        Play.Touch(scene, 2);
        // Post 2 touched before post 1 is ignored: the next post stays 1 and the slider stays at
        // 0.
        Assert.Equal(1, scene.game.pl.nextpostNo);
        Assert.Equal(0, scene.game.distanceSlider.value);

        Play.Touch(scene, 1);
        Assert.Equal(2, scene.game.pl.nextpostNo);
        Assert.Contains("チェックポイント1に とうたつ!", scene.Screen());
        // 14.21 / 68.68 ≈ 0.21, the first leg's share of the 68.68 that the finish adds, times
        // tzoom, to the run distance.
        Assert.Equal(14.21f / 68.68f, scene.game.distanceSlider.value, 0.01f);
        // A post that has been reached moves upward, since its Rigidbody gets a positive y
        // velocity.
        Assert.True(Play.Post(1).GetComponent<Rigidbody>().velocity.y > 0);

        Play.Touch(scene, 3);
        // Post 3 is skipped while post 2 is due.
        Assert.Equal(2, scene.game.pl.nextpostNo);
    }

    [Fact]
    public void FinishKeepsTheRecordsShowsTheResultAndReturnsToTheMenu() {
        // Clearing PlayerPrefs and reloading UserData makes this the first recorded run, so the
        // best time equals this time.
        PlayerPrefs.DeleteAll();
        UserData.Load();
        GameScene scene = Play.AfterGo("race 0 1");
        for (int id = 1; id < 4; id++) Play.Touch(scene, id);
        // The clock is set just before the last post, so the recorded time is known.
        scene.game.pl.playtime.time = 125.37f;
        Play.Touch(scene, 4);

        Assert.False(scene.game.isStart);
        string screen = scene.Screen();
        // 125.37 s shows as 02:05:37: 2 minutes, 5 seconds and 37 hundredths.
        Assert.Contains("ベストタイム\n  02:05:37\n  タイム\n  02:05:37", screen);
        Assert.Equal(1, UserData._PlayTimes);
        Assert.Equal(1, UserData.PlayCourseLog[1]);
        Assert.Equal(68.68f * GameMgr.tzoom, UserData._RunDistance, 0.1f);

        // A slower run keeps the best; the records are read back on the next start.
        scene.Do("press");
        scene.Do("race 0 1");
        scene.Wait(4.1f);
        for (int id = 1; id < 4; id++) Play.Touch(scene, id);
        scene.game.pl.playtime.time = 130;
        Play.Touch(scene, 4);
        // A slower 130 s shows as 02:10:00 while the best stays 02:05:37.
        Assert.Contains("ベストタイム\n  02:05:37\n  タイム\n  02:10:00", scene.Screen());
        UserData.StageBestTime[1] = 0;
        // The best time in memory is zeroed first, so 125.37 can only come back from what was
        // saved.
        UserData.Load();
        Assert.Equal(125.37f, UserData.StageBestTime[1]);

        screen = scene.Do("press とじる");
        Assert.Contains("map: hidden", screen);
        Assert.Contains("menu tab: shown", screen);
        Assert.Empty(Object.FindObjectsOfType<ObjectInfo>());
        // Each map circle and line must compare equal to null once the result is closed.
        Assert.All(scene.game.circleObj.Concat(scene.game.lineObj), o => Assert.True(o == null));
    }

    [Fact]
    public void PauseOnlyAfterGoThenContinueOrQuit() {
        GameScene scene = new GameScene();
        scene.Do("race 0 1");
        // Before Go! a pause offers no continue button.
        Assert.DoesNotContain("つづける", scene.Do("pause"));
        scene.Wait(4.1f);

        Assert.Contains("buttons: [つづける] [やめる]", scene.Do("pause"));
        float time = scene.game.pl.playtime.time;
        scene.Wait(3);
        // The clock must not move while paused.
        Assert.Equal(time, scene.game.pl.playtime.time);
        scene.Do("press つづける");
        scene.Wait(1);
        // After continuing, one more second adds 1.03 s to the clock, within 0.05.
        Assert.Equal(time + 1.03f, scene.game.pl.playtime.time, 0.05f);

        scene.Do("pause");
        string screen = scene.Do("press やめる");
        Assert.Contains("menu tab: shown", screen);
        Assert.Contains("map: hidden", screen);
        Assert.Empty(Object.FindObjectsOfType<ObjectInfo>());

        scene.Do("race 0 1");
        Assert.Contains("Go!", scene.Wait(4.1f));
        // Four posts, not eight: quitting left none behind beside the new course's four.
        Assert.Equal(4, Object.FindObjectsOfType<ObjectInfo>().Length);
    }
}
