/*
 * Reads commands from standard input until the input ends. Each line is split into words, Run
 * applies them to one static scene, and the program answers with a one-line State summary, or with
 * the usage text when Run returns false. The static initializer builds the scene before Main runs,
 * and Main makes the player local once, before any frame.
 */
using System;
using UnityEngine;

//the host's part: spawns the local player, then plays frames of 1/60 s from typed commands
public static class Program
{
    static GameScene scene = new GameScene();

    public static void Main()
    {
        EngineHost.MakeLocalPlayer(scene.player);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? State() : "commands: mouse X Y, hold B, release B, click B (B is 0, 1 or 2), frames N");
        }
    }

    //false when the line can't be read
    static bool Run(string[] w)
    {
        int n = 0, y = 0;
        // "mouse" needs three words and every other command needs two. The length test runs first,
        // so w[1] and w[2] are read only when present; for example, "frames" alone has one word
        // and fails.
        if (w.Length != (w.Length > 0 && w[0] == "mouse" ? 3 : 2) || !int.TryParse(w[1], out n) || w.Length == 3 && !int.TryParse(w[2], out y))
        {
            return false;
        }
        if (w[0] == "mouse")
        {
            EngineHost.MoveMouse(n, y);
        }
        else if (w[0] == "frames" && n >= 0)
        {
            scene.Play(n);
        }
        else if (n < 0 || n > 2 || w[0] != "hold" && w[0] != "release" && w[0] != "click")
        {
            return false;
        }
        else
        {
            scene.Press(n, w[0] != "release");
            if (w[0] == "click")
            {
                // A click therefore takes two frames: one with the button down and one with it up.
                scene.Press(n, false);
            }
        }
        return true;
    }

    static string State()
    {
        var p = scene.player.transform;
        var c = scene.camera.transform.position;
        var canvas = p.Find("Canvas");
        // The angle is counted counterclockwise from +y. Facing right, up is (1, 0), and Atan2(-1,
        // 0) gives -90.
        return $"frame {scene.frame}: player ({p.position.x:0.00}, {p.position.y:0.00}) angle {Mathf.Atan2(-p.up.x, p.up.y) * Mathf.Rad2Deg:0} scale {p.localScale.x:0.00}"
            + $" stamina {p.GetComponent<PlayerControlls>().stamina:0.0} bars {canvas.Find("HealthBar").localScale.x:0.00} {canvas.Find("StaminaBar").localScale.x:0.00}"
            + $" canvas {(canvas.GetComponent<Canvas>().enabled ? "shown" : "hidden")} camera ({c.x:0.00}, {c.y:0.00}, {c.z:0.00})"
            + $" pickups {GameObject.FindObjectsOfType<PickUp>().Length} projectiles {GameObject.FindObjectsOfType<ProjectileLaunch>().Length}";
    }
}
