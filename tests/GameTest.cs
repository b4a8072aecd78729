using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the host does, on a fresh stand-in engine with its own save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameMgr game;

    protected GameTest()
    {
        Start();
    }

    protected void Start()
    {
        Host.Reset(folder);
        UnityEngine.Random.InitState(1);
        game = new GameObject("GameMgr").AddComponent<GameMgr>();
    }

    /// <summary>
    /// Quits and starts again on the same save folder.
    /// </summary>
    protected void Restart()
    {
        Stop();
        Start();
    }

    private void Stop()
    {
        Host.Quit();
        UnityEngine.Object.DestroyImmediate(game.gameObject);
    }

    public void Dispose()
    {
        Stop();
        Directory.Delete(folder, true);
    }

    protected static GameObject Find(string path)
    {
        GameObject go = Host.Find(path);
        Assert.True(go != null, "no object at " + path);
        return go;
    }

    protected static void Tap(string path)
    {
        Assert.True(Host.Click(Find(path)), "nothing handled a tap on " + path);
    }

    protected static string TextAt(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }
}
