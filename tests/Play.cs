// Starts the example's scene on a new PlayerPrefs file with the stand-in's Random seeded, so that no test
// passes or fails by chance, and keeps what the stand-ins print (sounds, URLs, ads).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
    public Scene scene;
    public StringWriter output = new StringWriter();
    private string prefsFile = Path.GetTempFileName();

    public Play(int seed = 1)
    {
        File.Delete(prefsFile);
        Console.SetOut(output);
        UnityEngine.Random.InitState(seed);
        Restart();
    }

    // A new run of the game on the same PlayerPrefs file.
    public void Restart()
    {
        scene = new Scene(prefsFile);
        PlayerLoop.Step();
    }

    public void RunUntil(GameScript.GameStatus status)
    {
        for (int frame = 0; frame < 3600 && scene.game.gameStatus != status; frame++)
        {
            PlayerLoop.Step();
        }
        Assert.Equal(status, scene.game.gameStatus);
    }

    // Lets the game run until it is back between games.
    public void Finish()
    {
        RunUntil(GameScript.GameStatus.GameStatus_Relax);
    }

    // The row of GameScript.ArrayOfBet on the ten animal buttons, or -1.
    public int OddsRow()
    {
        string odds = string.Join(" ", scene.buttons.Take(10).Select(b => b.txtOdd.text));
        return Enumerable.Range(0, 5).FirstOrDefault(row => odds == string.Join(" ", GameScript.ArrayOfBet.Skip(row * 10).Take(10).Select(o => "x " + o)), -1);
    }

    public string[] Lines(string text)
    {
        return output.ToString().Split(Environment.NewLine).Where(line => line.Contains(text)).ToArray();
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }
}
