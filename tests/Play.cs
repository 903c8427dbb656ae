// Starts the example's scene on a new PlayerPrefs file with the stand-in's Random seeded, and keeps what the
// stand-ins print (sounds, URLs, ads).
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
    public Scene scene;
    public StringWriter output = new StringWriter();
    public string prefsFile = Path.GetTempFileName();

    public Play()
    {
        File.Delete(prefsFile);
        Console.SetOut(output);
        UnityEngine.Random.InitState(1);
        Restart();
    }

    // A new run of the game on the same PlayerPrefs file.
    public void Restart()
    {
        scene = new Scene(prefsFile);
        PlayerLoop.Step();
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }
}
