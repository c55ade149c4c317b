using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Steps a run the way a player would, through the example's scene.</summary>
static class Play {
    /// <summary>A new scene, a menu command, and the countdown run to Go!</summary>
    public static GameScene AfterGo(string command) {
        GameScene scene = new GameScene();
        scene.Do(command);
        scene.Wait(4.1f);
        return scene;
    }

    public static ObjectInfo Post(int id) => Object.FindObjectsOfType<ObjectInfo>().Single(o => o.id == id);

    /// <summary>Puts the player on a checkpoint for one frame.</summary>
    public static void Touch(GameScene scene, int id) {
        scene.player.transform.position = Post(id).transform.position;
        Host.RunFrame(GameScene.FrameTime);
    }

    /// <summary>Puts the player on a cell, facing the given heading.</summary>
    public static void Place(GameScene scene, int x, int y, float heading) {
        scene.player.transform.position = new Vector3(x * GameMgr.tzoom, 0, y * GameMgr.tzoom);
        scene.player.transform.rotation = Quaternion.Euler(0, heading, 0);
    }
}
