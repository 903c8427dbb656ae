using Xunit;

public class BetTests
{
    [Fact]
    public void TapBetsAfterLaunchAndBetweenGamesButNotBeforeTheSpin()
    {
        using Play play = new Play();
        GameScript game = play.scene.game;
        ButtonBetScript[] buttons = play.scene.buttons;

        play.Tap(9);
        Assert.Equal("1", buttons[9].txtBet.text);
        Assert.Equal("999", game.txtCredit.text);

        game.ButtonStartTouch();
        play.Tap(5);
        Assert.Equal(0, buttons[5].betValue);
        Assert.Equal("999", game.txtCredit.text);

        play.Finish();
        long credit = game.creditPoint;
        play.Tap(0);
        Assert.Equal("0", buttons[9].txtBet.text);
        Assert.Equal("1", buttons[0].txtBet.text);
        Assert.Equal("" + (credit - 1), game.txtCredit.text);
    }
}
