/*
 * Checks what the game sets up at launch: ads, music, camera, odds, credit, Play in place and a
 * full history.
 */
using System.Linq;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchShowsAdsMusicOddsCreditAndHistory()
    {
        using Play play = new Play();
        Scene scene = play.scene;

        Assert.Single(play.Lines("StartApp banner at TOP"));
        Assert.Single(play.Lines("GameScript plays music_1"));
        // At launch the game replaces the scene's camera size of 9 with 16.
        Assert.Equal(16, UnityEngine.Camera.main.orthographicSize, 3);
        Assert.NotEqual(-1, play.OddsRow());
        Assert.Equal("1000", scene.game.txtCredit.text);
        Assert.True(scene.IsPlayInPlace());
        Assert.Equal(20, scene.History().Count(name => name.EndsWith("H")));
    }
}
