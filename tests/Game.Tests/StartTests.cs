// The start: the Splash scene as the program loads it.
using UnityEngine.StandIn;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashWakesTheAdLayer()
    {
        Engine.LoadScene("Splash");
        Engine.RunFrames(5);
        Assert.NotNull(ZALDATO.ZALDATOScripts.THIS);
    }
}
