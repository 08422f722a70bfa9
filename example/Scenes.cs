using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene when it loads, with the values a designer would set in the inspector. A blank
/// Sprite stands for art.
/// </summary>
public static class Scenes
{
    public static GameObject player, wisp, dryad;

    public static void Build(Scene scene)
    {
        player = wisp = dryad = null;
        if (scene.name == "StartScene") StartScene();
        if (scene.name == "Level") Level();
    }

    /// <summary>A new object at world position x, y.</summary>
    public static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    public static T Box<T>(GameObject owner, float width, float height, bool trigger = false) where T : Collider2D
    {
        var box = owner.AddComponent<T>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    public static Rigidbody2D Body(GameObject owner, float gravityScale)
    {
        var body = owner.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        return body;
    }

    static AudioSource Sound(GameObject owner) => owner.AddComponent<AudioSource>();

    static GameObject MainCamera()
    {
        var camera = Make("Main Camera", 0, 0);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 50;
        return camera;
    }

    static void StartScene()
    {
        MainCamera();
        var play = Make("Play", 0, 10);
        Box<BoxCollider2D>(play, 40, 10);
        var playButton = play.AddComponent<PlayButton>();
        playButton.Level = "Level";
        playButton.s_playbutton = Sound(play);
        var quit = Make("Quit", 0, -10);
        Box<BoxCollider2D>(quit, 40, 10);
        quit.AddComponent<QuitButton>().s_quitbutton = Sound(quit);
    }

    /// <summary>An inactive projectile template whose copies hit objects tagged target.</summary>
    static GameObject Shot(string name, float x, float y, GameObject parent, string target)
    {
        var shot = Make(name, x, y, parent);
        shot.SetActive(false);
        var projectile = shot.AddComponent<Projectile>();
        projectile.target = target;
        projectile.lifespan = 150;
        projectile.isOG = true;
        Body(shot, 0);
        Box<BoxCollider2D>(shot, 2, 1, true);
        shot.AddComponent<SpriteRenderer>();
        return shot;
    }

    static void Level()
    {
        Box<BoxCollider2D>(Make("Ground", 300, -15), 800, 10);

        player = Make("Player", 0, 0);
        player.tag = "Player";
        player.layer = 8;
        Body(player, 10);
        var capsule = Box<CapsuleCollider2D>(player, 6, 13.5382f);
        capsule.offset = new Vector2(0, -2.848895f);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        var movement = player.AddComponent<PlayerMovement>();
        movement.col2D = capsule;
        movement.speed = 30;
        movement.jumpHight = 60;
        movement.HorUp = 20;
        movement.HorDown = 15;
        movement.health = 5;
        movement.DeathTime = 1;
        movement.deathwait = 2;
        movement.deathclip = new AnimationClip { length = 1 };
        movement.s_Land = Sound(player);
        movement.s_charge = Sound(player);
        movement.s_fire = Sound(player);
        movement.s_playerhurt = Sound(player);
        movement.s_Die = Sound(player);
        player.AddComponent<PlayerSound>().shootsource = Sound(player);

        var bow = Make("Bow", 3, 0, player);
        var gun = bow.AddComponent<Gun>();
        gun.style = Gun.ChargeType.Curve;
        gun.aim = Gun.AimType.NoAim;
        gun.LaunchForce = 2000;
        gun.maxCharge = 1;
        gun.chargeRate = 1;
        gun.minCharge = 0.2f;
        gun.fireRate = 5;
        gun.chargeLevels = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.2f, 0), new Keyframe(1, 1));
        gun.arrow = Shot("Arrow", 3, 0, bow, "Enemy");

        wisp = Make("Wisp", 120, 0, Make("Wisps", 120, 0));
        wisp.tag = "Enemy";
        Body(wisp, 0);
        Box<BoxCollider2D>(wisp, 6, 6, true);
        var enemy = wisp.AddComponent<EnemyMovement>();
        enemy.xspeed = 10;
        enemy.damage = 1;
        enemy.health = 20;
        enemy.deathwait = 0.5f;
        enemy.s_Die = Sound(wisp);
        foreach (float x in new[] { 90f, 150f })
        {
            var turnPoint = Make("TurnPoint", x, 0);
            Box<BoxCollider2D>(turnPoint, 2, 20, true);
            turnPoint.AddComponent<TurnPoint>().wisp = wisp;
        }

        var snare = Make("Snare", 250, -10);
        dryad = Make("Dryad", 250, -2, snare);
        dryad.tag = "Enemy";
        Box<BoxCollider2D>(dryad, 8, 16, true);
        dryad.AddComponent<SpriteRenderer>();
        var dryadMain = dryad.AddComponent<DryadMain>();
        dryadMain.health = 30;
        dryadMain.deathwait = 0.5f;
        dryadMain.s_Die = Sound(dryad);
        dryadMain.firerate = 1;
        dryadMain.LaunchForce = 1500;
        dryadMain.damage = 1;
        dryadMain.AnnFire = dryad.AddComponent<Animator>();
        dryadMain.Projectile = Shot("Seed", 250, -10, snare, "Player");
        foreach (bool isLeft in new[] { true, false })
        {
            var zone = Make("SnareZone", isLeft ? 215 : 285, 0);
            Box<BoxCollider2D>(zone, 50, 40, true);
            var triggerPoint = zone.AddComponent<DevilSnareTriggerPoint>();
            triggerPoint.isLeft = isLeft;
            triggerPoint.DevilSnare = dryad;
        }

        var pad = Make("BouncePad", 330, -9);
        Box<BoxCollider2D>(pad, 10, 2);
        var bounce = pad.AddComponent<bouncePad>();
        bounce.launchForce = 80;
        bounce.Ann = pad.AddComponent<Animator>();
        bounce.s_Bounce = Sound(pad);

        var platform = Make("Platform", 430, 10);
        Box<BoxCollider2D>(platform, 20, 2);
        Body(platform, 0);
        var moving = platform.AddComponent<MovingPlatform>();
        moving.speed = 10;
        moving.nodes = new[] { Make("Node", 400, 10), Make("Node", 460, 10) };
        foreach (GameObject node in moving.nodes) Box<BoxCollider2D>(node, 2, 2);

        var camZone = Make("CamZone", 370, 0);
        Box<BoxCollider2D>(camZone, 10, 60, true);
        camZone.AddComponent<AlterCamTrach>().fullTrackTime = 2;

        var win = Make("Win", 650, 0);
        Box<BoxCollider2D>(win, 10, 60, true);
        win.AddComponent<WinCheck>();

        var sign = Make("ExitSign", 0, 50);
        sign.SetActive(false);
        sign.layer = 5;
        Body(sign, 0);
        Box<BoxCollider2D>(sign, 20, 10, true);
        sign.AddComponent<ExitSign>().raisespeed = 60;

        var camera = MainCamera();
        var game = camera.AddComponent<gameControl>();
        game.player = player;
        game.exitSign = sign;
        game.music = Sound(camera);
        game.BottomThreshold = 150;
        game.verticalSpeed = 50;
        game.dropspeed = 50;

        var score = Make("Score", 0, 0);
        score.AddComponent<Text>();
        score.AddComponent<ScoreUI>();
        var health = Make("Health", 0, 0);
        health.AddComponent<Image>();
        var meter = health.AddComponent<healthUI>();
        meter.player = player;
        meter.healthmeter = Enumerable.Range(0, movement.health + 1).Select(i => new Sprite()).ToArray();
    }
}
