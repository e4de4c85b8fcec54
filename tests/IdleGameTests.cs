using Xunit;

// One class: Time and Application in the Unity stand-in are static, so these tests run one at a time.
public class IdleGameTests
{
    private readonly Player player = new Player();
    private Idle_game Game => player.game;

    [Fact]
    public void StartShowsThePrices()
    {
        Assert.Equal("1 - (1/u)", Game.prixs[0].text);
        Assert.Equal("4 - (4/u)", Game.prixs[1].text);
        Assert.Equal("794 - (3/u)", Game.prixs[9].text);
    }
}
