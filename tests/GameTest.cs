using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh engine, the player's scene, its own copy of the game's art and its own persistent data.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected Scene scene;
    protected StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string root = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

    protected GameTest()
    {
        PlayerLoop.Clear();
        NativeShare.Last = null;
        PlayGamesPlatform.Instance.Progress.Clear();
        string assets = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(assets, "Assets")))
        {
            assets = Path.GetDirectoryName(assets);
        }
        assets = Path.Combine(assets, "Assets");
        foreach (string file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(root, "Assets", Path.GetRelativePath(assets, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        Application.dataPath = Path.Combine(root, "Assets");
        Application.persistentDataPath = Path.Combine(root, "PersistentData");
        Console.SetOut(log);
        scene = Scene.Build(string.Empty);
    }

    /// <summary>
    /// What the player does with a typed line: the message, then one frame.
    /// </summary>
    protected void Send(string objectName, string method, object value = null)
    {
        GameObject.Find(objectName).SendMessage(method, value);
        PlayerLoop.Run(0);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(root, true);
    }
}
