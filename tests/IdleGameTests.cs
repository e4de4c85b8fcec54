using UnityEngine;
using Xunit;

// One class: Time and Application in the Unity stand-in are static, so these tests run one at a time.
public class IdleGameTests
{
    private readonly Player player = new Player();
    private Idle_game Game => player.game;

    private void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            // Spacing presses 0.1 s apart keeps consecutive clicks from being dropped as too
            // close; all four clicks in BuyingAnUpgradeAddsIncomeEachSecond count.
            player.Frame(0.1f);
            player.Press(line);
        }
        // A zero-length frame runs Update once more, so the texts reflect the last press without
        // letting any time pass.
        player.Frame(0);
    }

    // Clicks and buys upgrades 1 and 9 once a second until done.
    private void PlayUntil(System.Func<bool> done)
    {
        for (int second = 0; second < 100000; second++)
        {
            player.Frame(1);
            // The condition is checked after the frame and before the round of presses, so it sees
            // the texts that frame produced.
            if (done())
                return;
            foreach (string line in new[] { "click", "buy 1", "buy 9" })
                player.Press(line);
        }
        Assert.Fail("not done in 100000 seconds");
    }

    [Fact]
    public void StartShowsThePrices()
    {
        Assert.Equal("1 - (1/u)", Game.prixs[0].text);
        Assert.Equal("4 - (4/u)", Game.prixs[1].text);
        Assert.Equal("794 - (3/u)", Game.prixs[9].text);
    }

    [Fact]
    public void ClicksCloserThanTheLimitAreIgnored()
    {
        Play("click");
        Assert.Equal("1", Game.textTotal.text);
        // The second click comes 0.05 s after the first, which falls under the limit, so the total
        // stays 1.
        player.Frame(0.05f);
        player.Press("click");
        player.Frame(0);
        Assert.Equal("1", Game.textTotal.text);
    }

    [Fact]
    public void BuyingUpgradeZeroDoublesPerClickOnlyWhenPaid()
    {
        // Trace: the click makes 1. The first buy 0 pays its listed price of 1, which leaves 0,
        // doubles per click to 2 and raises the price to 4. The second buy 0, with no money left,
        // must change nothing.
        Play("click", "buy 0", "buy 0");
        Assert.Equal("0", Game.textTotal.text);
        Assert.Equal("2", Game.textPerClick.text);
        Assert.Equal("4 - (4/u)", Game.prixs[0].text);
    }

    [Fact]
    public void BuyingAnUpgradeAddsIncomeEachSecond()
    {
        // Four clicks at 1 each pay exactly the listed price of 4 for upgrade 1, which gives 1 per
        // second and a new price of 8.
        Play("click", "click", "click", "click", "buy 1");
        Assert.Equal("1", Game.textTotalParSec.text);
        Assert.Equal("8 - (8/u)", Game.prixs[1].text);
        // The assertions expect the income to show only on the zero-length frame after this one,
        // so the text trails the 0.6 s frame by one frame.
        player.Frame(0.6f);
        Assert.Equal("0", Game.textTotal.text);
        player.Frame(0);
        Assert.Equal("1", Game.textTotal.text);
    }

    [Fact]
    public void RestartRaisesTheMultiplierAndStartsOver()
    {
        PlayUntil(() => Game.textAddMultiplicateur.text != "0");
        int added = int.Parse(Game.textAddMultiplicateur.text);
        Play("restart");
        Assert.Equal((1 + added).ToString(), Game.textMultiplicateur.text);
        Assert.Equal(["0", "0", "1"], [Game.textTotal.text, Game.textTotalParSec.text, Game.textPerClick.text]);
        // Upgrade prices return to their Start values.
        Assert.Equal("794 - (3/u)", Game.prixs[9].text);
        // On a fresh start a single click yields 1 + added, so click income is scaled by the new
        // multiplier.
        Play("click");
        Assert.Equal((1 + added).ToString(), Game.textTotal.text);
    }

    [Fact]
    public void TheCapStopsTheMoneyAndQuits()
    {
        PlayUntil(() => int.Parse(Game.textTotalParSec.text) >= 100000);
        // Upgrade 0 is bought every second until the game calls Application.Quit, with 100000
        // seconds as the bound.
        for (int second = 0; second < 100000 && !Application.quitAsked; second++)
        {
            player.Frame(1);
            player.Press("buy 0");
        }
        string total = Game.textTotal.text;
        // One more frame after the quit must leave the total unchanged.
        player.Frame(1);
        Assert.True(Application.quitAsked);
        Assert.Equal(total, Game.textTotal.text);
        Assert.True(int.Parse(total) > int.MaxValue - 200000);
        Assert.Equal(["65536", "463"], [Game.textPerClick.text, Game.textAddMultiplicateur.text]);
        // Where Quit does not stop the game: after a restart, income times the multiplier passes int range.
        Play("restart");
        // Player.Frame does not check Application.quitAsked, so these frames keep running Update;
        // 20000 rounds of three one-second frames give 60000 seconds of income.
        for (int second = 0; second < 20000; second++)
            foreach (string line in new[] { "click", "buy 1", "buy 9" })
            {
                player.Frame(1);
                player.Press(line);
            }
        // The total must never read as negative.
        Assert.True(int.Parse(Game.textTotal.text) >= 0);
    }
}
