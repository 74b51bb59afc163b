/*
 * Builds a fresh scene in the static engine: a camera tagged MainCamera at z -10, an item spawner,
 * one player hierarchy, and two prefabs stored by name for Resources.Load. Play advances fixed
 * 1/60 s frames and keeps a running count in frame; Press changes a mouse button and then plays
 * one frame so the scripts see the change.
 */
using UnityEngine;

//the host's part: the scene and the two prefabs that the scripts load by name
public class GameScene
{
    public Camera camera;
    public ItemSpawner spawner;
    public GameObject player;
    public int frame;

    public GameScene()
    {
        // This must come first, because every new GameObject joins the static scene and objects
        // left from an earlier scene would otherwise keep running.
        EngineHost.Clear();
        var main = new GameObject("Main Camera") { tag = "MainCamera" };
        main.transform.position = new Vector3(0, 0, -10);
        camera = main.AddComponent<Camera>();
        main.AddComponent<CameraScaling>();
        spawner = new GameObject("ItemSpawner").AddComponent<ItemSpawner>();
        player = Player();

        var points = new GameObject("GivePoints");
        points.AddComponent<PickUp>().type = "";
        // Frame reports an overlap only when one side of the pair is a trigger, and the player's
        // collider is not a trigger.
        points.AddComponent<Collider2D>().isTrigger = true;
        // Taking it out of the scene stops it from running or colliding, and it is stored under
        // "GivePoints" for Resources.Load.
        EngineHost.Prefab(points);
        var projectile = new GameObject("Projectile");
        projectile.AddComponent<ProjectileLaunch>();
        EngineHost.Prefab(projectile);
    }

    //the player that the networking spawns for each client
    public static GameObject Player()
    {
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<PlayerControlls>();
        player.AddComponent<Animator>();
        player.AddComponent<Collider2D>();
        var canvas = Child(player, "Canvas");
        canvas.AddComponent<Canvas>().enabled = false;
        Child(canvas, "HealthBar").AddComponent<HealthScript>();
        Child(canvas, "StaminaBar").AddComponent<StaminaScript>();
        // The player's scale multiplies the local 0.6, so at scale 2 the barrel sits 1.2 along the
        // player's up.
        Child(player, "Barrel").transform.localPosition = new Vector3(0, 0.6f, 0);
        return player;
    }

    //plays frames of 1/60 s
    public void Play(int frames)
    {
        for (int i = 0; i < frames; i++, frame++)
        {
            EngineHost.Frame(1 / 60f);
        }
    }

    //presses or releases a mouse button, then plays one frame
    public void Press(int button, bool down)
    {
        // Input.last catches up at the end of each frame, so a down Press followed by an up Press
        // gives one frame where GetMouseButtonDown holds and the next where GetMouseButtonUp does.
        EngineHost.SetButton(button, down);
        Play(1);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
