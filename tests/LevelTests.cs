/*
 * Drives the Level and StartScene scenes through typed input, then checks enemies, the dryad's
 * seeds, the camera, the pause sign, the menu buttons, platforms and the HUD through their public
 * fields. Each test starts with Play.Load or Play.Level, which reset the engine, so no state
 * carries from one test to the next. Play.cs turns off parallel runs because the tests share the
 * engine, Camera.main and the static Scenes fields. A Typed.Play string starts with a step count
 * and may name held keys or a click. Expected values assume 0.02-second steps, since Play.Level's
 * fifty steps make one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// These are looked up again on each access, so after a scene reload they find the new main
    /// camera instead of a destroyed one.
    /// </summary>
    static Transform Camera => UnityEngine.Camera.main.transform;
    static gameControl Game => UnityEngine.Camera.main.GetComponent<gameControl>();
    /// <summary>
    /// Every Projectile in the scene is found, so the dryad tests can count its seeds one per shot.
    /// </summary>
    static Projectile[] Shots => Object.FindObjectsOfType<Projectile>();

    [Fact]
    public void WispPatrolsAndTurnsAtATurnPoint()
    {
        Play.Load("Level");
        var wisp = Scenes.wisp.GetComponent<EnemyMovement>();
        Typed.Play("50");
        // Fifty steps make one second, so the wisp, which starts at x 120, has moved one xspeed to
        // the right; the 2 is the decimal precision of the comparison.
        Assert.Equal(120 + wisp.xspeed, wisp.transform.position.x, 2);
        Typed.Play("100");
        // By step 150 it has met a turn point, and both faceleft and the x scale are -1.
        Assert.Equal(-1, wisp.faceleft);
        Assert.Equal(-1, wisp.transform.localScale.x);
        // The position is recorded after the turn so that ten more steps show it now moves left,
        // not only that it faces left.
        float turnedAt = wisp.transform.position.x;
        Typed.Play("10");
        Assert.True(wisp.transform.position.x < turnedAt);
    }

    [Fact]
    public void AnotherEnemyAtATurnPointTurnsItselfAndNotTheWisp()
    {
        Play.Load("Level");
        // A copy of the wisp is placed at x 80, where it reaches a turn point first; the turn goes
        // to the enemy that touches the point, so the original still faces 1.
        var other = Object.Instantiate(Scenes.wisp).GetComponent<EnemyMovement>();
        Play.MoveTo(other.gameObject, 80, 0);
        Typed.Play("50");
        Assert.Equal(-1, other.faceleft);
        Assert.Equal(1, Scenes.wisp.GetComponent<EnemyMovement>().faceleft);
    }

    [Fact]
    public void WispHurtsThePlayerThenWaitsOutItsDelay()
    {
        var player = Play.Level();
        // The wisp is put on the player at the origin for one step and then away at x 60 for
        // another, so each call is one fresh contact.
        void Touch()
        {
            Play.MoveTo(Scenes.wisp, 0, 0);
            Typed.Play("1");
            Play.MoveTo(Scenes.wisp, 60, 0);
            Typed.Play("1");
        }
        Touch();
        // The first contact lowers health to 4.
        Assert.Equal(4, player.health);
        Touch();
        // A second contact straight after changes nothing, because the wisp is still inside its
        // delay.
        Assert.Equal(4, player.health);
        // Twenty-five steps, half a second, outlast the delay, so the third contact lands.
        Typed.Play("25");
        Touch();
        Assert.Equal(3, player.health);
    }

    [Fact]
    public void DeadEnemiesPlayTheirDeathThenSwitchOff()
    {
        Play.Load("Level");
        var wisp = Scenes.wisp.GetComponent<EnemyMovement>();
        var dryad = Scenes.dryad.GetComponent<DryadMain>();
        // Health is set to zero directly, and each enemy notices it in its own update.
        wisp.health = 0;
        dryad.health = 0;
        // A bare Enemy with no death clip is switched off within these twenty steps, while the
        // wisp and the dryad are still playing s_Die with their parents active.
        var imp = Scenes.Make("Imp", 0, 0).AddComponent<Enemy>();
        Typed.Play("20");
        Assert.True(wisp.s_Die.isPlaying && dryad.s_Die.isPlaying);
        Assert.True(wisp.transform.parent.gameObject.activeSelf && dryad.transform.parent.gameObject.activeSelf);
        Assert.False(imp.gameObject.activeSelf);
        // Ten more steps let the clips finish, and then the parent objects, not only the enemies,
        // are deactivated.
        Typed.Play("10");
        Assert.False(wisp.transform.parent.gameObject.activeSelf || dryad.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void DryadFacesAndFiresAtThePlayerInAZoneEveryFirerateSeconds()
    {
        Play.Level();
        var dryad = Scenes.dryad.GetComponent<DryadMain>();
        // At x 215 the player is in the zone on the dryad's left, so the seed spawns at x 250 and
        // flies left at LaunchForce scaled by one 0.02-second step.
        Play.MoveTo(Scenes.player, 215, 0);
        Typed.Play("1");
        Projectile seed = Assert.Single(Shots);
        Assert.Equal(new Vector3(250, -5, 0), seed.transform.position);
        Assert.Equal(new Vector2(-dryad.LaunchForce * 0.02f, 0), seed.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(dryad.damage, seed.damage);
        Assert.True(dryad.AnnFire.GetBool("SnareFire") && !Scenes.dryad.GetComponent<SpriteRenderer>().flipX);
        // At x 285 the player is on the dryad's right; no second seed comes 46 steps after the
        // first, but one has come by 56, which brackets the firing interval.
        Play.MoveTo(Scenes.player, 285, 0);
        Typed.Play("45");
        Assert.Single(Shots);
        Typed.Play("10");
        Assert.Equal(2, Shots.Length);
        // The second seed flies right, and the dryad's sprite is flipped to face the player.
        Assert.True(Shots[1].GetComponent<Rigidbody2D>().velocity.x > 0 && Scenes.dryad.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void CameraFollowsAndScrollsOnlyToAPlayerRestingOutsideItsBand()
    {
        Play.Level();
        // Music is already playing when the level starts.
        Assert.True(Game.music.isPlaying);
        // After twenty steps of running right, the camera's x matches the player's exactly.
        Typed.Play("20 D");
        Assert.Equal(Scenes.player.transform.position.x, Camera.position.x);
        // The player is dropped 25 units above the first moving platform, so that they come to
        // rest on it.
        Play.MoveTo(Scenes.player, Object.FindObjectsOfType<MovingPlatform>()[0].transform.position.x, 25);
        Typed.Play("3");
        // Three steps in, the camera's y has not moved, because the player has not yet rested
        // outside the band.
        Assert.Equal(0, Camera.position.y);
        // After sixty steps resting above height 20, the camera has scrolled to within one unit of
        // the player's height.
        Typed.Play("60");
        float height = Scenes.player.transform.position.y;
        Assert.True(height > 20);
        Assert.InRange(Camera.position.y, height - 1, height + 1);
    }

    [Fact]
    public void CamZoneMakesTheCameraMatchThePlayersHeight()
    {
        Play.Level();
        // The point (370, 20) lies in a CamZone, where within three steps the camera's y is set to
        // the player's height exactly instead of scrolling there.
        Play.MoveTo(Scenes.player, 370, 20);
        Typed.Play("3");
        Assert.Equal(Scenes.player.transform.position.y, Camera.position.y);
    }

    [Fact]
    public void FallingFasterThanTheSpeedLimitReloadsTheLevel()
    {
        Play.Level();
        GameObject player = Scenes.player;
        // At x -200 there is no floor, so the player falls; after 100 steps it is the same object,
        // and by 110 the level has reloaded, which Scenes.player shows as a new instance.
        Play.MoveTo(player, -200, 0);
        Typed.Play("100");
        Assert.Same(player, Scenes.player);
        Typed.Play("10");
        Assert.NotSame(player, Scenes.player);
    }

    [Fact]
    public void EscapeDropsTheSignWhichPausesAndAClickResumesOrGoesToTheMenu()
    {
        Play.Level();
        GameObject sign = Game.exitSign;
        // One step after Escape, the sign has been placed at (0, 50, 0) to fall from.
        Typed.Play("1 Escape");
        Assert.Equal(new Vector3(0, 50, 0), sign.transform.position);
        // Sixty steps later it has landed, and time is stopped with the sign's body frozen.
        Typed.Play("60");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, sign.GetComponent<Rigidbody2D>().constraints);
        Vector3 resting = sign.transform.position;
        // A second Escape while paused leaves the sign where it lies.
        Typed.Play("1 Escape");
        Assert.Equal(resting, sign.transform.position);
        // A click at (350, 270) resumes play: timeScale goes back to 1 and the sign rises at
        // raisespeed.
        Typed.Play("click 350 270");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(sign.GetComponent<ExitSign>().raisespeed, sign.GetComponent<Rigidbody2D>().velocity.y);
        Typed.Play("1 Escape");
        Typed.Play("60");
        // A click at (450, 270) instead loads StartScene, and timeScale is set back to 1 there as
        // well.
        Typed.Play("click 450 270");
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PlayLoadsTheLevelAndQuitEndsTheGame()
    {
        Play.Load("StartScene");
        var play = Object.FindObjectsOfType<PlayButton>()[0];
        // timeScale is set to zero first, so that seeing it at 1 afterwards shows the play button
        // restored it.
        Time.timeScale = 0;
        Typed.Play("click 400 360");
        Assert.True(play.s_playbutton.isPlaying);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Play.Load("StartScene");
        var quit = Object.FindObjectsOfType<QuitButton>()[0];
        // The click at (400, 240) plays the quit clip and sets Engine.hasQuit.
        Typed.Play("click 400 240");
        Assert.True(quit.s_quitbutton.isPlaying && Engine.hasQuit);
    }

    [Fact]
    public void EnteringTheWinZoneLoadsEndScene()
    {
        Play.Level();
        // x 650 is inside the win zone, and one step there is enough to load EndScene.
        Play.MoveTo(Scenes.player, 650, 0);
        Typed.Play("1");
        Assert.Equal("EndScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BouncePadLaunchesAPlayerRestingOnIt()
    {
        Play.Level();
        var pad = Object.FindObjectsOfType<bouncePad>()[0];
        Play.MoveTo(Scenes.player, 330, 2);
        Typed.Play("5");
        Assert.True(pad.Ann.GetBool("Bounce") && pad.s_Bounce.isPlaying);
        // Within five steps the pad has set the upward velocity to launchForce, and gravity since
        // then may have taken up to 10 off it.
        Assert.InRange(Scenes.player.GetComponent<Rigidbody2D>().velocity.y, pad.launchForce - 10, pad.launchForce);
    }

    [Fact]
    public void PlatformShuttlesBetweenItsNodesCarryingThePlayer()
    {
        Play.Level();
        var platform = Object.FindObjectsOfType<MovingPlatform>()[0];
        // At the start the platform moves left at its speed; the 3 is the decimal precision.
        Assert.Equal(-platform.speed, platform.GetComponent<Rigidbody2D>().velocity.x, 3);
        Typed.Play("100");
        // By step 150 it has changed its target to node 1.
        Assert.Equal(1, platform.nodeTarget);
        Play.MoveTo(Scenes.player, platform.transform.position.x, 25);
        Typed.Play("20");
        // Landing on the platform makes it the player's parent, so the player rides along with it.
        Assert.Same(platform.transform, Scenes.player.transform.parent);
        float x = Scenes.player.transform.position.x;
        Typed.Play("10");
        // Ten steps later the player is 2 units further right, which is the platform's own travel
        // over those steps.
        Assert.Equal(x + 2, Scenes.player.transform.position.x, 2);
        Typed.Play("200");
        // After 200 more steps the platform has turned back toward node 0.
        Assert.Equal(0, platform.nodeTarget);
        // Moving the player off the platform clears the parent.
        Play.MoveTo(Scenes.player, 0, 0);
        Typed.Play("1");
        Assert.Null(Scenes.player.transform.parent);
    }

    [Fact]
    public void PlatformKeepsItsTargetWhenTouchingAnotherNode()
    {
        Play.Level();
        var platform = Object.FindObjectsOfType<MovingPlatform>()[0];
        platform.nodeTarget = 1;
        // At (405, 10) the platform touches a node other than its target, and that contact leaves
        // nodeTarget at 1.
        Play.MoveTo(platform.gameObject, 405, 10);
        Typed.Play("1");
        Assert.Equal(1, platform.nodeTarget);
    }

    [Fact]
    public void HudShowsTheScoreAndTheHealthSprite()
    {
        var player = Play.Level();
        // Score and health are set directly; one step later the HUD shows them.
        Game.score = 7;
        player.health = 3;
        Typed.Play("1");
        Assert.Equal("Score:7", Object.FindObjectsOfType<Text>()[0].text);
        var meter = Object.FindObjectsOfType<healthUI>()[0];
        // The meter shows healthmeter[3] when health is 3, so the sprite array is indexed by
        // health.
        Assert.Same(meter.healthmeter[3], meter.GetComponent<Image>().sprite);
    }
}
