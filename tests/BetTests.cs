/*
 * Checks the betting rules through the example scene. A tap bets the minimum bet and takes it from
 * the credit, taps during a spin are refused, and the first tap after a finished game clears the
 * old bets. Holding a button repeats the bet, and the minimum bet cycles.
 */
using UnityEngine;
using Xunit;

public class BetTests
{
    [Fact]
    public void TapBetsAfterLaunchAndBetweenGamesButNotBeforeTheSpin()
    {
        using Play play = new Play();
        GameScript game = play.scene.game;
        ButtonBetScript[] buttons = play.scene.buttons;

        play.scene.Tap(9);
        Assert.Equal("1", buttons[9].txtBet.text);
        Assert.Equal("999", game.txtCredit.text);

        game.ButtonStartTouch();
        play.scene.Tap(5);
        // Once Start is touched the tap is refused: no bet, and the credit stays at 999.
        Assert.Equal(0, buttons[5].betValue);
        Assert.Equal("999", game.txtCredit.text);

        play.Finish();
        long credit = game.creditPoint;
        play.scene.Tap(0);
        // The first bet after a finished game clears the last game's bets before it is placed.
        Assert.Equal("0", buttons[9].txtBet.text);
        Assert.Equal("1", buttons[0].txtBet.text);
        Assert.Equal("" + (credit - 1), game.txtCredit.text);
    }

    [Fact]
    public void HoldingABetButtonAddsEveryFrameAfterHalfASecond()
    {
        using Play play = new Play();
        ButtonBetScript button = play.scene.buttons[3];

        button.ButtonBetTouchDown();
        // That is 27 frames, still short of half a second, so nothing is bet yet.
        PlayerLoop.Run(0.45f);
        Assert.Equal("0", button.txtBet.text);
        PlayerLoop.Run(0.5f);
        button.ButtonBetTouchUp();
        PlayerLoop.Run(1);

        // The button is held 0.95 s, about 57 frames, and repeats start after 30, so about 27
        // bets. The range allows for frame rounding.
        Assert.InRange(button.betValue, 25, 30);
        Assert.Equal("" + button.betValue, button.txtBet.text);
        Assert.Equal("" + (1000 - button.betValue), play.scene.game.txtCredit.text);
        Assert.Equal(button.betValue, play.Lines("btnGreenElephant plays betSound").Length);
    }

    [Fact]
    public void MinBetCyclesBetweenGames()
    {
        using Play play = new Play();
        GameScript game = play.scene.game;

        game.ButtonMinBetTouch();
        game.ButtonMinBetTouch();
        game.ButtonMinBetTouch();
        // Three presses take the minimum bet from 1 to 1000, and a fourth wraps it back to 1.
        Assert.Equal("1000", game.txtMinBet.text);
        play.scene.Tap(0);
        Assert.Equal("1000", play.scene.buttons[0].txtBet.text);
        Assert.Equal(GameScript.GameStatus.GameStatus_Betting, game.gameStatus);
        game.ButtonMinBetTouch();
        Assert.Equal("1", game.txtMinBet.text);
    }
}
