using UnityEngine;
using Xunit;

public class PlayerStartTests : GameTest
{
    [Fact]
    public void LocalPlayerShowsItsCanvasFillsItsStatsAndTakesTheCamera()
    {
        StartLocal();
        Assert.True(Find("Canvas").GetComponent<Canvas>().enabled);
        Assert.Equal(new[] { 100f, 100f, 100f, 100f }, new[] { player.hp, player.maxhp, player.stamina, player.maxstamina });
        var camera = scene.camera.transform.position;
        Assert.Equal(-4, camera.z);
        Assert.True(Vector2.Distance(camera, scene.player.transform.position) < 2 / 60f);
    }
}
