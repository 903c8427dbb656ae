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

    public void Tap(int button)
    {
        scene.buttons[button].ButtonBetTouchDown();
        scene.buttons[button].ButtonBetTouchUp();
    }

    // Lets the game run until it is back between games.
    public void Finish()
    {
        for (int frame = 0; frame < 3600 && scene.game.gameStatus != GameScript.GameStatus.GameStatus_Relax; frame++)
        {
            PlayerLoop.Step();
        }
        Assert.Equal(GameScript.GameStatus.GameStatus_Relax, scene.game.gameStatus);
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }
}
