using UnityEngine;
using Xunit;

public class SmokeTest : EngineTest
{
    [Fact]
    public void Frames_Run()
    {
        var p = Player();
        Step();
        Assert.Equal(p, PlayerScript.player);
        Assert.Equal(1f, CycleManager.frameSpeed);
        Observer.PlayerDeath();
    }
}
