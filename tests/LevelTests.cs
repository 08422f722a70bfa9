using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void WispPatrolsAndTurnsAtATurnPoint()
    {
        Play.Load("Level");
        var wisp = Scenes.wisp.GetComponent<EnemyMovement>();
        Typed.Play("50");
        Assert.Equal(120 + wisp.xspeed, wisp.transform.position.x, 2);
        Typed.Play("100");
        Assert.Equal(-1, wisp.faceleft);
        Assert.Equal(-1, wisp.transform.localScale.x);
        float turnedAt = wisp.transform.position.x;
        Typed.Play("10");
        Assert.True(wisp.transform.position.x < turnedAt);
    }
}
