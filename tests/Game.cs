using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host example does, in a fresh save folder, and drives it with the
/// host's typed commands.
/// </summary>
public static class Game
{
    public static string Folder { get; private set; }

    public static void Start()
    {
        Folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Restart();
    }

    /// <summary>
    /// A new run of the game on the same saves. The game's own statics start afresh, as in a new
    /// process: MyLog's file and the billing controller.
    /// </summary>
    public static void Restart()
    {
        Engine.echo = false;
        Directory.CreateDirectory(Folder);
        Application.persistentDataPath = Folder;
        FieldInfo log = typeof(MyLog).GetField("sw", BindingFlags.NonPublic | BindingFlags.Static);
        ((StreamWriter)log.GetValue(null)).Dispose();
        log.SetValue(null, new StreamWriter(System.IO.Path.Combine(Folder, "MyLog.txt")));
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Host.Start(Folder);
    }

    /// <summary>
    /// Plays a level scene of the test's own rooms, built with the example's level parts.
    /// </summary>
    public static void PlayLevel(Action build)
    {
        Start();
        Engine.RegisterScene(Scenes.FirstLevel, () =>
        {
            build();
            Level.Core(new Level.LevelCanvas().canvas, Scenes.SecondLevel, 8);
        });
        Engine.LoadScene(Scenes.FirstLevel);
        Engine.RunSeconds(1);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            string said = Host.Do(command);
            Assert.True(said == "" || command == "show", command + ": " + said);
        }
    }

    public static GameObject Find(string name) => Engine.Find(name);

    public static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();

    public static T Tagged<T>(string tag) => GameObject.FindWithTag(tag).GetComponent<T>();

    public static bool Active(string name) => Engine.Find(name).activeInHierarchy;

    public static int Asset(string asset) => Tagged<PlayingDataManager>("PlayingDataManager").playingData.getAssetAmount(asset);

    public static bool Logged(string line) => Engine.log.Any(l => l.Contains(line));

    /// <summary>
    /// No script threw during the run.
    /// </summary>
    public static void NoErrors() => Assert.Empty(Engine.errors);
}
