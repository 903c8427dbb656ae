using System.Linq;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchShowsAdsMusicOddsCreditAndHistory()
    {
        using Play play = new Play();
        Scene scene = play.scene;

        Assert.Contains("StartApp banner at TOP", play.output.ToString());
        Assert.Contains("GameScript plays music_1", play.output.ToString());
        Assert.Equal(16, UnityEngine.Camera.main.orthographicSize, 3);
        long[] odds = scene.buttons.Take(10).Select(b => long.Parse(b.txtOdd.text.Substring(2))).ToArray();
        Assert.Contains(Enumerable.Range(0, 5), row => odds.SequenceEqual(GameScript.ArrayOfBet.Skip(row * 10).Take(10).Select(o => (long)o)));
        Assert.Equal("1000", scene.game.txtCredit.text);
        Assert.True(scene.IsPlayInPlace());
        Assert.Equal(20, scene.History().Count(name => name.EndsWith("H")));
    }
}
