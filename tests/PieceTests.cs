/*
 * Builds single components on empty objects after Engine.Reset, with no scene loaded, and checks
 * what they do within a few steps: the love tester's text, the bullet fired with Space, the bollet
 * spawners and the fade. Each test sets by hand every reference the component reads, which shows
 * what each one needs before its first step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PieceTests
{
    /// <summary>
    /// Each case types the names into the InputField, and one step later the output Text holds the
    /// result.
    /// </summary>
    [Theory]
    [InlineData("Eve", "4")]
    [InlineData("Romeo/Adam", "True Love")]
    [InlineData("Adam/Adam", "One sided love")]
    [InlineData("Romeo/Juliet", "No Love found")]
    public void LoveTesterScoresTheNamesTyped(string names, string result)
    {
        Engine.Reset();
        var output = Scenes.Make("Result", 0, 0).AddComponent<Text>();
        var field = Scenes.Make("Names", 0, 0);
        field.AddComponent<InputField>().text = names;
        // output takes the GameObject, not the Text component, so the tester reaches the Text
        // through that object.
        field.AddComponent<LoveTester>().output = output.gameObject;
        Engine.Step(1);
        Assert.Equal(result, output.text);
    }

    [Fact]
    public void SpaceFiresOneBulletThatKeepsItsSpeed()
    {
        Engine.Reset();
        // The template sits at y -50, away from the muzzle, and has its own body at speed 0, so
        // the test can show that the copy gets a separate body.
        var template = Scenes.Make("Bullet", 0, -50).AddComponent<BulletScript>();
        template.bulletspeed = 12;
        template.BB = Scenes.Body(template.gameObject, 0);
        var gun = Scenes.Make("Gun", 0, 0).AddComponent<Shooting>();
        gun.bulletPF = template.gameObject;
        gun.firepoint = Scenes.Make("Muzzle", 5, 1).transform;
        Typed.Play("1 Space");
        // Exactly one bullet besides the template appears, at the muzzle's position (5, 1).
        BulletScript bullet = Assert.Single(Object.FindObjectsOfType<BulletScript>(), b => b != template);
        Assert.Equal(new Vector3(5, 1, 0), bullet.transform.position);
        // Ten more steps with Space held make no third bullet, so a held key fires only once; the
        // copy keeps bulletspeed 12 along x through its own Rigidbody2D.
        Typed.Play("10 Space");
        Assert.Equal(2, Object.FindObjectsOfType<BulletScript>().Length);
        Assert.Equal(new Vector2(12, 0), bullet.BB.velocity);
        Assert.NotSame(template.BB, bullet.BB);
    }

    [Fact]
    public void SpawnersLaunchACopyOfTheirBolletAtStart()
    {
        Engine.Reset();
        var bollet = Scenes.Make("Bollet", 0, -50);
        bollet.AddComponent<Projectile>().isOG = true;
        Scenes.Body(bollet, 0);
        var spawner = Scenes.Make("Spawner", 10, 0).AddComponent<SpawnObject>();
        var other = Scenes.Make("Other spawner", 20, 0).AddComponent<spawnObject>();
        // Both spawners share one bollet, and after one step each field refers to its own copy
        // instead.
        spawner.bollet = other.bollet = bollet;
        Engine.Step(1);
        foreach (var (copy, x) in new[] { (spawner.bollet, 10f), (other.bollet, 20f) })
        {
            Assert.NotSame(bollet, copy);
            // Each copy sits at its spawner's x, deals 10 damage and moves at 2 along x.
            Assert.Equal(x, copy.transform.position.x, 1);
            Assert.Equal(10, copy.GetComponent<Projectile>().damage);
            Assert.Equal(2, copy.GetComponent<Rigidbody2D>().velocity.x, 3);
        }
    }

    [Fact]
    public void FadeLowersAlphaEachCallUntilTransparent()
    {
        Engine.Reset();
        var sprite = Scenes.Make("Curtain", 0, 0).AddComponent<SpriteRenderer>();
        var fade = sprite.gameObject.AddComponent<fadetoBlack>();
        fade.faderate = 10;
        Engine.Step(1);
        // One call takes faderate 10 times a 0.02-second step, which is 0.2, off the full alpha of
        // 1, and it does not yet report that it is done.
        Assert.False(fade.fade());
        Assert.Equal(0.8f, sprite.color.a, 3);
        // The loop stops at ten calls, so a fade that never reports done fails the range check
        // instead of running forever.
        int calls = 1;
        while (calls < 10 && !fade.fade()) calls++;
        Assert.InRange(calls, 5, 6);
        Assert.True(sprite.color.a <= 0);
    }
}
