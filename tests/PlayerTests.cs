/*
 * Tests the player's running, jumping, crouching, death and bow in the Level scene, reading the
 * live player through Scenes.player after Play.Level. Input comes through Typed.Play, and expected
 * velocities and charges come from 0.02-second steps. The last test builds a Projectile template
 * and a copy by hand after Engine.Reset to check lifespan and the wiggly path without a scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// These are looked up again on each access, so they follow a player that was replaced by a
    /// reload.
    /// </summary>
    static Rigidbody2D Body => Scenes.player.GetComponent<Rigidbody2D>();
    static Animator Ann => Scenes.player.GetComponent<Animator>();
    static SpriteRenderer Sprite => Scenes.player.GetComponent<SpriteRenderer>();
    /// <summary>
    /// The bow is a Gun on a child of the player.
    /// </summary>
    static Gun Bow => Scenes.player.GetComponentInChildren<Gun>();
    static Projectile[] Arrows => Object.FindObjectsOfType<Projectile>();

    [Fact]
    public void RunsAndFacesTheWayOfTheKey()
    {
        var player = Play.Level();
        Typed.Play("5 D");
        // Holding D for five steps sets the x velocity to exactly speed.
        Assert.Equal(player.speed, Body.velocity.x);
        Assert.True(player.playerfaceR && Ann.GetBool("IsRunning") && !Sprite.flipX);
        Typed.Play("5 A");
        Assert.Equal(-player.speed, Body.velocity.x);
        Assert.True(!player.playerfaceR && Sprite.flipX);
        // One step with no key held brings it back to zero.
        Typed.Play("1");
        Assert.Equal(0, Body.velocity.x);
        Assert.False(Ann.GetBool("IsRunning"));
        // Holding Space together with D keeps the x velocity at zero.
        Typed.Play("5 D Space");
        Assert.Equal(0, Body.velocity.x);
    }

    [Fact]
    public void MovesAtHorUpRisingAndHorDownFallingAndFacesTheKey()
    {
        var player = Play.Level();
        // After W, moving right while rising uses HorUp.
        Typed.Play("1 W");
        Typed.Play("5 D");
        Assert.Equal(player.HorUp, Body.velocity.x);
        // Forty steps later the player is falling, so A gives -HorDown and flips the sprite.
        Typed.Play("40");
        Typed.Play("1 A");
        Assert.Equal(-player.HorDown, Body.velocity.x);
        Assert.True(Sprite.flipX);
    }

    [Fact]
    public void JumpsFromTheGroundAndLandsAgain()
    {
        var player = Play.Level();
        Assert.True(player.IsOnGround && player.s_Land.isPlaying);
        Typed.Play("1 W");
        Assert.False(player.IsOnGround);
        // One step after W, the y velocity is jumpHight less one step of gravity: 9.81 times
        // gravityScale times 0.02.
        Assert.Equal(player.jumpHight - 9.81f * Body.gravityScale * 0.02f, Body.velocity.y, 3);
        Typed.Play("70");
        Assert.True(player.IsOnGround);
        // s_Land's time is under 0.5, so the landing clip restarted on this landing.
        Assert.True(player.s_Land.time < 0.5f);
        // At x -200 there is no ground, so IsOnGround clears within one step.
        Play.MoveTo(Scenes.player, -200, 0);
        Typed.Play("1");
        Assert.False(player.IsOnGround);
    }

    [Fact]
    public void ContactWhoseTopIsAboveThePivotDoesNotGround()
    {
        var player = Play.Level();
        // A wall 2 wide and 40 tall stands at x 10; touching it at height 10 means touching a
        // collider whose top is above the pivot, and that must not count as ground.
        Scenes.Box<BoxCollider2D>(Scenes.Make("Wall", 10, 0), 2, 40);
        Play.MoveTo(Scenes.player, 10, 10);
        Typed.Play("2");
        Assert.False(player.IsOnGround);
    }

    [Fact]
    public void CrouchesWhileSIsHeld()
    {
        var player = Play.Level();
        Typed.Play("5 D");
        // Crouching stops all motion, even right after D, and shrinks the collider.
        Typed.Play("3 S");
        Assert.True(Ann.GetBool("Crouch"));
        Assert.Equal(Vector2.zero, Body.velocity);
        Assert.Equal(new Vector2(6, 6.8691f), player.col2D.size);
        Assert.Equal(-6.2834454f, player.col2D.offset.y);
        Typed.Play("1");
        Assert.False(Ann.GetBool("Crouch"));
        // When S is released, the collider's standing size and offset come back exactly.
        Assert.Equal(new Vector2(6, 13.5382f), player.col2D.size);
        Assert.Equal(-2.848895f, player.col2D.offset.y);
    }

    [Fact]
    public void ReleasingSOrPressingWWhileThePauseSignStopsTimeTakesEffectOnResuming()
    {
        var player = Play.Level();
        // S is held into the pause and released while time is stopped, and one step after resuming
        // Crouch clears, so the release is not lost.
        Typed.Play("1 S Escape");
        Typed.Play("60 S");
        Typed.Play("1");
        Typed.Play("click 350 270");
        Typed.Play("1");
        Assert.False(Ann.GetBool("Crouch"));
        // In the same way, W pressed during the pause makes the player jump once play resumes.
        Typed.Play("1 Escape");
        Typed.Play("60");
        Typed.Play("1 W");
        Typed.Play("click 350 270");
        Typed.Play("1");
        Assert.False(player.IsOnGround);
        Assert.True(Body.velocity.y > 0);
    }

    [Fact]
    public void DiesWhenHealthRunsOutAndTheLevelReloadsAfterTheDeathClip()
    {
        var player = Play.Level();
        // With health at 1, one contact with the wisp kills the player.
        player.health = 1;
        Play.MoveTo(Scenes.wisp, 0, 0);
        Typed.Play("1");
        Assert.Equal(0, player.health);
        Assert.True(player.s_playerhurt.isPlaying && Ann.GetBool("Dead"));
        // The reload comes between 46 and 56 steps after the death, and it reloads Level.
        Typed.Play("45");
        Assert.Same(player.gameObject, Scenes.player);
        Typed.Play("10");
        Assert.NotSame(player.gameObject, Scenes.player);
        Assert.Equal("Level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ChargedBowLoosesAnArrowWithDamageFromTheCurve()
    {
        var player = Play.Level();
        Typed.Play("1 Space");
        Assert.True(player.s_charge.isPlaying && Ann.GetBool("FireTrig"));
        Typed.Play("25 Space");
        float charge = Bow.charge;
        // Twenty-five steps with Space held give a charge of chargeRate per second over half a
        // second.
        Assert.Equal(25 * Bow.chargeRate * 0.02f, charge, 3);
        Typed.Play("1");
        Projectile arrow = Assert.Single(Arrows);
        // Damage is 10 times damageScaler times the chargeLevels curve at that charge, cut down to
        // an int.
        Assert.Equal((int)(10 * Bow.damageScaler * Bow.chargeLevels.Evaluate(charge)), arrow.damage);
        Assert.Equal(Bow.LaunchForce * 0.02f, arrow.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.True(player.s_fire.isPlaying && !player.s_charge.isPlaying);
        var sound = Scenes.player.GetComponent<PlayerSound>();
        // Two ShootSound calls in a row write Pew to the console only once.
        string log = Play.Logged(() => { sound.ShootSound(); sound.ShootSound(); });
        Assert.Equal("Pew", log.Trim());
    }

    [Fact]
    public void ChargeStopsAtMaxChargeAndAnEarlyReleaseFiresNothing()
    {
        Play.Level();
        // Releasing after five steps fires nothing.
        Typed.Play("5 Space");
        Typed.Play("1");
        Assert.Empty(Arrows);
        // Charge stops at maxCharge, going over it by at most one step's worth.
        Typed.Play("80 Space");
        Assert.InRange(Bow.charge, Bow.maxCharge, Bow.maxCharge + Bow.chargeRate * 0.02f);
    }

    /// <summary>
    /// x and y give the arrow's expected unit direction, and 0.7071 is the diagonal.
    /// </summary>
    [Theory]
    [InlineData(Gun.AimType.NoAim, "D", "", 1, 0)]
    [InlineData(Gun.AimType.NoAim, "A", "", -1, 0)]
    [InlineData(Gun.AimType.FullMouse, "", "", 0, 1)]
    [InlineData(Gun.AimType.DualControlTri, "", "UpArrow", 0, 1)]
    [InlineData(Gun.AimType.DualControlPent, "", "UpArrow LeftArrow", -0.7071f, 0.7071f)]
    [InlineData(Gun.AimType.DualControlPent, "", "UpArrow RightArrow", 0.7071f, 0.7071f)]
    public void ArrowsFlyTheWayTheBowAims(Gun.AimType aim, string turn, string aimKeys, float x, float y)
    {
        Play.Level();
        Bow.aim = aim;
        // The mouse is fixed at (400, 500), and for FullMouse that gives straight up.
        Input.mousePosition = new Vector3(400, 500, 0);
        Typed.Play("1 " + turn);
        Typed.Play("30 Space " + aimKeys);
        Typed.Play("1 " + aimKeys);
        // Dividing by LaunchForce times the step turns the velocity into the aim direction.
        Vector2 velocity = Assert.Single(Arrows).GetComponent<Rigidbody2D>().velocity * (1 / (Bow.LaunchForce * 0.02f));
        Assert.Equal(x, velocity.x, 3);
        Assert.Equal(y, velocity.y, 3);
    }

    [Fact]
    public void PauseFireStopsThePlayerWhileTheFireKeyIsHeld()
    {
        Play.Level();
        // Under PauseFire, holding Space stops the player even in the middle of a jump.
        Bow.aim = Gun.AimType.PauseFire;
        Typed.Play("1 W");
        Typed.Play("3 Space");
        Assert.Equal(Vector2.zero, Body.velocity);
    }

    [Fact]
    public void LinearBowChargesWhileHeldAndFiresWithDamageFromTheCharge()
    {
        Play.Level();
        Bow.style = Gun.ChargeType.Linear;
        Typed.Play("5 Space");
        Typed.Play("1");
        Assert.Empty(Arrows);
        Typed.Play("25 Space");
        float charge = Bow.charge;
        // The charge counts 30 held steps, the 5 before the early release plus 25, so the early
        // release did not reset it.
        Assert.Equal(30 * Bow.chargeRate * 0.02f, charge, 3);
        Typed.Play("1");
        Assert.Equal((int)(10 * Bow.damageScaler * charge), Assert.Single(Arrows).damage);
        // Firing resets the charge to zero.
        Assert.Equal(0, Bow.charge);
    }

    [Fact]
    public void FlatBowFiresOnRelease()
    {
        Play.Level();
        Bow.style = Gun.ChargeType.Flat;
        // Flat fires only when the key is released, at 10 times damageScaler however long it was
        // held.
        Typed.Play("1 Space");
        Assert.Empty(Arrows);
        Typed.Play("1");
        Assert.Equal((int)(10 * Bow.damageScaler), Assert.Single(Arrows).damage);
    }

    [Fact]
    public void AutoBowFiresFireRateArrowsASecondWhileHeld()
    {
        Play.Level();
        Bow.style = Gun.ChargeType.Auto;
        // Fifty steps make one second, so about fireRate arrows are fired, give or take one.
        Typed.Play("50 Space");
        Assert.InRange(Arrows.Length, Bow.fireRate - 1, Bow.fireRate + 1);
        Assert.All(Arrows, arrow => Assert.Equal((int)(10 * Bow.damageScaler), arrow.damage));
    }

    [Fact]
    public void ArrowPassesThePlayerHurtsItsTargetAndAKillScoresTheLifespanLeft()
    {
        Play.Level();
        var wisp = Scenes.wisp.GetComponent<EnemyMovement>();
        // The wisp is placed at x 40, in the arrow's path, so the arrow must pass the player to
        // reach it.
        Play.MoveTo(Scenes.wisp, 40, 0);
        Typed.Play("30 Space");
        Typed.Play("2");
        Projectile arrow = Assert.Single(Arrows);
        Typed.Play("70");
        Assert.Empty(Arrows);
        // The wisp's health goes from 20 down by the arrow's damage.
        Assert.Equal(20 - arrow.damage, wisp.health);
        Assert.True(arrow.lifespan > 0);
        // The score equals the lifespan the arrow had left, which is still positive.
        Assert.Equal(arrow.lifespan, Camera.main.GetComponent<gameControl>().score);
    }

    [Fact]
    public void CopiesRunOutOfLifespanTheTemplateNeverDoesAndWigglyShotsFollowASine()
    {
        Engine.Reset();
        // The shot is a child of a root at y 10, so its world y starts at 10.
        var template = Scenes.Make("Shot", 0, 0, Scenes.Make("Root", 0, 10)).AddComponent<Projectile>();
        template.lifespan = 2;
        template.isOG = true;
        template.tragetory = Projectile.ShotMovment.wiggly;
        template.wiggle = new Projectile.Wiggly();
        // The copy is marked as not the template.
        Object.Instantiate(template.gameObject).GetComponent<Projectile>().isOG = false;
        Engine.Step(2);
        Assert.Equal(2, Arrows.Length);
        // On the third step the copy has run out of lifespan and only the template is left, with
        // its lifespan still at 2.
        Engine.Step(1);
        Assert.Same(template, Assert.Single(Arrows));
        Assert.Equal(2, template.lifespan);
        // The expected y is the root's 10 plus a sine offset; the 4 is the decimal precision.
        Assert.Equal(10 + 0.25f * Mathf.Sin(2 / Mathf.PI), template.transform.position.y, 4);
    }
}
