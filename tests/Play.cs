/*
 * Shared helpers for the tests: NewSave resets the static game state that every test touches,
 * Frames and Until drive Engine.Frame at Program.FrameSeconds, and Level builds a map from text
 * rows, starts it and returns the camera's GameplayManager. Because that state is static, the
 * assembly attribute below makes the tests run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the example does, with a save of the test's own.</summary>
public static class Play
{
    public static void NewSave()
    {
        // Each call gets a new GUID-named prefs file, so saves from one test never reach the next.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        Time.timeScale = 1;
        Language.LanguageID = 0;
        Engine.Errors.Clear();
    }

    public static void Frames(float seconds)
    {
        for (float t = 0; t < seconds; t += Program.FrameSeconds) Engine.Frame(Program.FrameSeconds);
    }

    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 5000; i++)
        {
            if (done()) return;
            Engine.Frame(Program.FrameSeconds);
        }
        Assert.Fail("not reached in 5000 frames");
    }

    /// <summary>A level from map rows (as the image shows them), in play.</summary>
    public static GameplayManager Level(string[] rows, Vector2 start, Vector2 goal, Action<MapGrid> setup = null)
    {
        NewSave();
        MapGrid map = Layout.LevelScene(Layout.Map(rows), start, goal);
        map.Town_ = 1;
        map.Level_ = 1;
        setup?.Invoke(map);
        Engine.Play();
        // One frame after Play lets the scene run once before the caller starts tapping.
        Engine.Frame(Program.FrameSeconds);
        return Camera.main.GetComponent<GameplayManager>();
    }

    public static void Tap(this GameplayManager gm, float x, float y) { gm.TapGrid(gm.Grid[(int)x, (int)y]); }

    public static void Turns(this GameplayManager gm, int turn) { Until(() => gm.Turn >= turn); }
}
