/*
 * Plays whole games through the example scene and checks what the game does with them. It covers
 * the spin and its payout, the dragon's gold animation and bonus spin, running out of credit and
 * Insert, ads every fifth game, the rate link and what is saved across restarts. Play seeds
 * Random, so each outcome is fixed, and collects the stub output read by Lines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void SpinPaysTheWinningBetsFiveSecondsAfterTheStop()
    {
        using Play play = new Play();
        Scene scene = play.scene;
        // The bets are 1 on button 0, 2 on button 6 and 1 on button 12, so 4 credits are staked
        // and 996 remain.
        play.scene.Tap(0);
        play.scene.Tap(6);
        play.scene.Tap(6);
        play.scene.Tap(12);
        int row = play.OddsRow();
        string[] history = scene.History();

        // The down-arrow key starts the spin; the game sees it on the Step just after.
        Input.Release(KeyCode.DownArrow);
        PlayerLoop.Step();
        Assert.Single(play.Lines("GameScript plays start_Sound"));
        play.RunUntil(GameScript.GameStatus.GameStatus_Normal_Run);
        HashSet<AnimalScript> passed = new HashSet<AnimalScript>();
        while (scene.game.gameStatus == GameScript.GameStatus.GameStatus_Normal_Run)
        {
            // Gathers every slot lit at any frame of the run; a count of 28 means the light passed
            // each slot.
            passed.UnionWith(scene.slots.Where(s => s.imgSelected.enabled));
            PlayerLoop.Step();
        }
        Assert.Equal(28, passed.Count);
        AnimalScript stop = scene.slots[scene.wheel.GetIndexOfWheel()];
        string animal = stop.imgName;
        // A button wins if its name is the animal's. Past Button_Dragon, which leaves the last two
        // buttons, a button also wins if the animal's name begins with the button's name.
        ButtonBetScript[] winners = scene.buttons.Where(b => b.imageName == animal || b.myTag > ButtonBetScript.TagOfButton.Button_Dragon && animal.StartsWith(b.imageName)).ToArray();
        // Each winning button pays its odds times its bet.
        long win = winners.Sum(b => b.oddValue * b.betValue);
        Assert.Equal("" + win, scene.game.txtWin.text);
        Assert.Single(play.Lines("GameScript plays music_2"));

        PlayerLoop.Run(0.5f);
        Assert.StartsWith(animal, scene.winner.imgAnimal1.sprite.name);
        Assert.Equal(winners[0].txtOdd.text, scene.winner.txtOdd1.text);
        Assert.Equal(new[] { stop }, scene.slots.Where(s => s.imgSelected.enabled));
        Assert.StartsWith(animal, stop.imgAnimal.sprite.name);
        // 4.9 s after the stop the credit is still 996; payment comes before the game returns to
        // Relax.
        PlayerLoop.Run(4.4f);
        Assert.Equal("996", scene.game.txtCredit.text);
        play.Finish();
        Assert.Equal("" + (996 + win), scene.game.txtCredit.text);
        Assert.Equal("" + (996 + win), PlayerPrefs.GetString("CreditKey", ""));
        // The new result, with an "H" suffix, goes to the front and the oldest of the 20 drops
        // off.
        Assert.Equal(new[] { animal + "H" }.Concat(history.Take(19)), scene.History());
        // The odds row moves one on each game, wrapping after the fifth.
        Assert.Equal((row + 1) % 5, play.OddsRow());

        scene.game.ButtonStartTouch();
        Assert.Equal(GameScript.GameStatus.GameStatus_Start, scene.game.gameStatus);
        // Start between games repeats the last bets, taking another 4 credits.
        Assert.Equal("" + (992 + win), scene.game.txtCredit.text);
        Assert.Equal(2, scene.buttons[6].betValue);
    }

    [Fact]
    public void DragonRunsTheGoldAnimationThenABonusSpinAndPaysBoth()
    {
        using Play play = new Play(13);
        Scene scene = play.scene;
        for (int i = 0; i < 13; i++)
        {
            play.scene.Tap(i);
        }
        scene.game.ButtonStartTouch();
        for (int game = 0; !scene.game.imgGold.enabled; game++)
        {
            Assert.True(game < 300);
            play.Finish();
            scene.game.ButtonStartTouch();
        }
        long credit = scene.game.creditPoint;
        string[] history = scene.History();

        Assert.Single(play.Lines("GameScript plays specialRun_Sound"));
        PlayerLoop.Run(0.5f);
        Assert.All(scene.slots, s => Assert.True(s.imgSelected.enabled));
        Assert.StartsWith("imgGold", scene.game.imgGold.sprite.name);
        // The gold image stays on for at least 7.9 s and is gone by 8.1 s.
        PlayerLoop.Run(7.4f);
        Assert.True(scene.game.imgGold.enabled);
        PlayerLoop.Run(0.2f);
        Assert.False(scene.game.imgGold.enabled);

        play.RunUntil(GameScript.GameStatus.GameStatus_Finish_Long);
        string dragon = scene.slots[scene.wheel.GetIndexOfWheel()].imgName;
        long dragonOdd = scene.buttons[10].oddValue;
        PlayerLoop.Run(0.5f);
        Assert.StartsWith(dragon, scene.winner.imgAnimal1.sprite.name);
        Assert.Equal("x " + dragonOdd, scene.winner.txtOdd1.text);
        // The dragon's winner picture stays for at least 4.4 s and is gone by 4.6 s.
        PlayerLoop.Run(3.9f);
        Assert.True(scene.winner.imgAnimal1.enabled);
        PlayerLoop.Run(0.2f);
        Assert.False(scene.winner.imgAnimal1.enabled);

        play.RunUntil(GameScript.GameStatus.GameStatus_Finish);
        string animal = scene.slots[scene.wheel.GetIndexOfWheel()].imgName;
        // Every bet is 1, so each winning button pays its odds. The dragon and the bonus animal
        // pay theirs, plus 2, the odds the last two buttons start with.
        long win = dragonOdd + scene.buttons.Single(b => b.imageName == animal).oddValue + 2;
        Assert.Equal("" + win, scene.game.txtWin.text);
        play.Finish();
        Assert.Equal("" + (credit + win), scene.game.txtCredit.text);
        // Both results enter the history: the bonus animal first, then the dragon.
        Assert.Equal(new[] { animal + "H", dragon + "H" }.Concat(history.Take(18)), scene.History());
    }

    [Fact]
    public void OutOfCreditInsertTakesPlaysPlaceAndGives1000()
    {
        using Play play = new Play();
        // The credit of 1 is saved before the restart, so the new run starts with it.
        PlayerPrefs.SetString("CreditKey", "1");
        play.Restart();
        play.scene.Tap(10);
        play.scene.game.ButtonStartTouch();
        play.Finish();
        Assert.Equal("0", play.scene.game.txtCredit.text);
        // With the credit at 0, Insert has moved into Play's place.
        Assert.False(play.scene.IsPlayInPlace());

        // Play between games clears the bets that the credit can't repeat, and spins nothing.
        Input.Release(KeyCode.DownArrow);
        PlayerLoop.Step();
        // The bet of 1 on button 10 cannot be repeated from 0 credit, so it is cleared.
        Assert.Equal(0, play.scene.buttons[10].betValue);
        Assert.Equal("0", play.scene.game.txtCredit.text);
        Assert.Equal(GameScript.GameStatus.GameStatus_Betting, play.scene.game.gameStatus);

        play.Restart();
        Assert.False(play.scene.IsPlayInPlace());
        // Insert refills the credit to 1000, saves it, puts Play back in place and shows one
        // interstitial.
        play.scene.game.ButtonInsertTouch();
        Assert.Equal("1000", play.scene.game.txtCredit.text);
        Assert.Equal("1000", PlayerPrefs.GetString("CreditKey", ""));
        Assert.True(play.scene.IsPlayInPlace());
        Assert.Single(play.Lines("interstitial shown"));
    }

    [Fact]
    public void EveryFifthGameShowsAnInterstitialOfTheNetworksInTurn()
    {
        using Play play = new Play();
        // Two runs of five games. The fifth game of a run shows one interstitial, and adsValue
        // records its network: 0 for StartApp, else 1. After the restart the other network's ad is
        // shown.
        for (int run = 0; run < 2; run++)
        {
            play.scene.Tap(0);
            for (int game = 0; game < 5; game++)
            {
                Assert.Equal(run, play.Lines("interstitial shown").Length);
                play.scene.game.ButtonStartTouch();
                play.Finish();
            }
            string network = play.Lines("interstitial shown")[run];
            Assert.Equal(network.StartsWith("StartApp") ? 0 : 1, PlayerPrefs.GetInt("adsValue", -1));
            play.Restart();
        }
        string[] shown = play.Lines("interstitial shown");
        Assert.NotEqual(shown[0], shown[1]);
    }

    [Fact]
    public void RateOpensTheStorePageBetweenGames()
    {
        using Play play = new Play();
        play.scene.game.ButtonRateTouch();
        // Rate between games opens the store page; the stub only prints the URL.
        Assert.Single(play.Lines("opens market://details?id=com.example.animalslot"));
    }

    [Fact]
    public void CreditAndHistoryComeBackAfterARestart()
    {
        using Play play = new Play();
        play.scene.Tap(0);
        play.scene.game.ButtonStartTouch();
        play.Finish();
        string credit = play.scene.game.txtCredit.text;
        string[] history = play.scene.History();
        Assert.NotEqual("1000", credit);

        // The restart keeps the same PlayerPrefs file, so the credit and the 20 result pictures
        // come back from it.
        play.Restart();
        Assert.Equal(credit, play.scene.game.txtCredit.text);
        Assert.Equal(history, play.scene.History());
    }
}
