/*
 * Tests for the wheel betting game, driven through a Play harness that owns a scene and is
 * disposed by using. Taps and game button calls set up a round, and PlayerLoop steps advance time
 * before the scene's texts, sprites and selection flags are checked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    // The winner panel and the blinking buttons follow the slot the wheel stopped on; returns the winning button.
    private static int CheckResult(Play play, bool afterDragon)
    {
        Scene scene = play.scene;
        string animal = scene.slots[scene.wheel.GetIndexOfWheel()].imgName;
        // A slot whose imgName ends in "Dragon" maps to button 10; any other slot maps to the
        // button whose imageName equals it.
        int button = animal.EndsWith("Dragon") ? 10 : scene.buttons.ToList().FindIndex(b => b.imageName == animal);
        List<int> blinking = new List<int> { button };
        if (button < 10)
        {
            // Buttons 0 to 4 also blink 11, and buttons 5 to 9 blink 12, so a stop on button 3
            // expects {3, 11}.
            blinking.Add(button <= 4 ? 11 : 12);
        }
        if (afterDragon)
        {
            blinking.Add(10);
        }
        // The whole selected set of buttons 0 to 12 must match, so an extra blinking button also
        // fails.
        Assert.Equal(blinking.OrderBy(b => b), Enumerable.Range(0, 13).Where(b => scene.buttons[b].isSelected));

        PlayerLoop.Run(0.5f);
        Assert.StartsWith(animal, scene.winner.imgAnimal1.sprite.name);
        Assert.Equal("x " + scene.buttons[button].oddValue, scene.winner.txtOdd1.text);
        return button;
    }

    [Fact]
    public void ResultsFollowTheStopAndTheBonusIsNeverADragon()
    {
        using Play play = new Play(5);
        HashSet<int> results = new HashSet<int>();
        int dragons = 0;
        play.scene.Tap(0);
        // Buttons 0 to 10 are eleven results, so the loop runs until every button has won and at
        // least three dragon rounds have been seen.
        for (int game = 0; results.Count < 11 || dragons < 3; game++)
        {
            Assert.True(game < 500);
            play.scene.game.ButtonStartTouch();
            // A gold image shown right after start marks a dragon round, which has two stops.
            bool isDragon = play.scene.game.imgGold.enabled;
            if (isDragon)
            {
                // The dragon stop is checked at Finish_Long; the bonus stop follows at Finish.
                play.RunUntil(GameScript.GameStatus.GameStatus_Finish_Long);
                results.Add(CheckResult(play, false));
                dragons++;
            }
            play.RunUntil(GameScript.GameStatus.GameStatus_Finish);
            int button = CheckResult(play, isDragon);
            Assert.True(button < 10 || !isDragon);
            results.Add(button);
            play.Finish();
        }
    }

    [Theory]
    [InlineData(5, 2, false)]
    [InlineData(2, 5, false)]
    [InlineData(20, 3, true)]
    [InlineData(3, 20, true)]
    public void WheelStopsOnTheTargetSlot(int from, int to, bool bonus)
    {
        using Play play = new Play();
        WheelScript wheel = play.scene.wheel;
        if (bonus)
        {
            wheel.BonusSpin(from, to);
        }
        else
        {
            wheel.NormalSpin(from, to, 1);
            // Right after NormalSpin the wheel still reports the start slot.
            Assert.Equal(from, wheel.GetIndexOfWheel());
            PlayerLoop.Run(1.3f);
        }
        // Frames are capped at 1200, so a wheel that never stops fails the assertions below.
        for (int frame = 0; frame < 1200 && wheel.isWheel; frame++)
        {
            PlayerLoop.Step();
        }
        Assert.False(wheel.isWheel);
        Assert.Equal(to, wheel.GetIndexOfWheel());
    }

    [Fact]
    public void NoBetBelowTheMinBetNorPast100000()
    {
        using Play play = new Play();
        // Taps on buttons 1 and 2 each add 1000, so 101 taps on button 0 stop at 100000. With 1000
        // more on each of buttons 1 and 2, all 102000 credit is bet, and a further tap is refused.
        PlayerPrefs.SetString("CreditKey", "102000");
        play.Restart();
        GameScript game = play.scene.game;
        game.ButtonMinBetTouch();
        game.ButtonMinBetTouch();
        game.ButtonMinBetTouch();
        for (int i = 0; i < 101; i++)
        {
            play.scene.Tap(0);
        }
        Assert.Equal("100000", play.scene.buttons[0].txtBet.text);
        play.scene.Tap(1);
        play.scene.Tap(2);
        Assert.Equal("1000", play.scene.buttons[1].txtBet.text);
        Assert.Equal("1000", play.scene.buttons[2].txtBet.text);
        play.scene.Tap(2);
        Assert.Equal("1000", play.scene.buttons[2].txtBet.text);
        Assert.Equal("0", game.txtCredit.text);
    }

    [Fact]
    public void PlayWithNoBetsSpinsNothingAndMinBetAndRateWaitForTheGameToEnd()
    {
        using Play play = new Play();
        GameScript game = play.scene.game;
        game.ButtonStartTouch();
        // With no bets, ten seconds later the game is still betting and no start sound is logged.
        PlayerLoop.Run(10);
        Assert.Equal(GameScript.GameStatus.GameStatus_Betting, game.gameStatus);
        Assert.Empty(play.Lines("start_Sound"));

        play.scene.Tap(0);
        game.ButtonStartTouch();
        // Pressed during a spin, min bet stays "1" and nothing is logged as "opens".
        game.ButtonMinBetTouch();
        game.ButtonRateTouch();
        Assert.Equal("1", game.txtMinBet.text);
        Assert.Empty(play.Lines("opens"));
    }
}
