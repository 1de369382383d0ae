using System;
using System.IO;
using UnityEngine;
using Xunit;

// the game's statics (Game.Instance, the scene) are one per process: the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as host/ does, in a data folder of its own, and plays typed lines.
/// </summary>
public class Play : IDisposable
{
    public readonly HostSession Session = new HostSession();
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "hoteltest-" + Guid.NewGuid().ToString("N"));

    public Play(int seed = 1)
    {
        Environment.SetEnvironmentVariable("HOTEL_DATA", DataPath);
        UnityEngine.Random.InitState(seed);
        Session.Start();
    }

    // runs the lines and returns the screen after the last
    public string Run(params string[] lines)
    {
        string screen = string.Empty;
        foreach (string line in lines)
        {
            screen = Session.Run(line);
        }
        return screen;
    }

    public void Dispose()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("HOTEL_DATA", null);
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }
}
