using UnityEngine;
using Xunit;

public class SmokeTests : World
{
    [Fact]
    public void ExampleGameBoots()
    {
        Scene scene = Scene.Build();
        Engine.Run(3f);
        Assert.Equal("State: Main Menu", scene.StateMachine.GetNodeType.name);
        Assert.True(Logged("interstitial ca-app-pub-0000000000000000/100000001 shown"));
    }
}
