// Plays the game from typed input, one status line after each input line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

SceneManager.sceneLoaded += Scenes.Build;
SceneManager.LoadScene("StartScene");
Engine.Step(1);
Console.WriteLine(Typed.Status());
string line;
while (!Engine.hasQuit && (line = Console.ReadLine()) != null)
{
    Typed.Play(line);
    Console.WriteLine(Typed.Status());
}

public static class Typed
{
    /// <summary>"N KEY..." holds the keys for N frames; "click X Y" clicks screen pixel X, Y for one frame.</summary>
    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "click")
        {
            Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
            Input.SetMouseButton(true);
            Engine.Step(1);
            Input.SetMouseButton(false);
            return;
        }
        KeyCode[] keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
        foreach (KeyCode key in keys) Input.SetKey(key, true);
        Engine.Step(int.Parse(words[0]));
        foreach (KeyCode key in keys) Input.SetKey(key, false);
    }

    public static string Status()
    {
        string status = $"frame {Time.frameCount} scene {SceneManager.GetActiveScene().name} timeScale {Time.timeScale}";
        if (Scenes.player != null)
        {
            status += $" player {Scenes.player.transform.position} velocity {Scenes.player.GetComponent<Rigidbody2D>().velocity}";
            status += $" health {Scenes.player.GetComponent<PlayerMovement>().health} score {Camera.main.GetComponent<gameControl>().score}";
            status += $" wisp {Scenes.wisp.GetComponent<EnemyMovement>().health} dryad {Scenes.dryad.GetComponent<DryadMain>().health}";
        }
        return status;
    }
}
