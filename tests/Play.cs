using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes on a fresh engine; tests then play them with typed input.</summary>
static class Play
{
    public static void Load(string scene)
    {
        Engine.Reset();
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.LoadScene(scene);
        Engine.Step(1);
    }

    /// <summary>The level a second in, with the player standing on the ground.</summary>
    public static PlayerMovement Level()
    {
        Load("Level");
        Engine.Step(50);
        return Scenes.player.GetComponent<PlayerMovement>();
    }

    public static void MoveTo(GameObject thing, float x, float y) => thing.transform.position = new Vector3(x, y, 0);

    public static string Logged(Action play)
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        play();
        Console.SetOut(console);
        return log.ToString();
    }
}
