// The example host: builds the game's scene, reads typed commands a line each, steps the frames and prints
// what the screen shows after each command.
using System;
using System.Globalization;
using UnityEngine;

Scene scene = new Scene("playerprefs.txt");
PlayerLoop.Step();
Console.Write(scene.Show());

string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = words.Length > 0 ? words[0] : "";
    int button = 0;
    float seconds;
    // A button index is accepted only when the command has exactly two words and the number is 0
    // to 12, one for each of the 13 bet buttons; "tap 13" or "tap" alone falls through to the help
    // text.
    bool hasButton = words.Length == 2 && int.TryParse(words[1], out button) && button >= 0 && button < 13;

    if (command == "down" && hasButton)
    {
        scene.buttons[button].ButtonBetTouchDown();
    }
    else if (command == "up" && hasButton)
    {
        scene.buttons[button].ButtonBetTouchUp();
    }
    else if (command == "tap" && hasButton)
    {
        scene.Tap(button);
    }
    else if (command == "play" && scene.IsPlayInPlace())
    {
        scene.game.ButtonStartTouch();
    }
    else if (command == "insert" && !scene.IsPlayInPlace())
    {
        scene.game.ButtonInsertTouch();
    }
    else if (command == "arrow")
    {
        // Released keys are only seen on the next frame, so the key-up reaches the game during the
        // Step that follows this chain.
        Input.Release(KeyCode.DownArrow);
    }
    else if (command == "minbet")
    {
        scene.game.ButtonMinBetTouch();
    }
    else if (command == "rate")
    {
        scene.game.ButtonRateTouch();
    }
    else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
    {
        // Runs whole frames, rounded to the nearest, and then one more frame below before the
        // screen is printed.
        PlayerLoop.Run(seconds);
    }
    else if (command != "show")
    {
        Console.WriteLine("commands: down N, up N, tap N (N a bet button, 0-12), play, arrow (the down-arrow key), minbet, insert, rate, wait SECONDS, show, quit");
        Console.WriteLine("(play only while Play is in place, insert only while Insert is)");
        continue;
    }
    PlayerLoop.Step();
    Console.Write(scene.Show());
}
