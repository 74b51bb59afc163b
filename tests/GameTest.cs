using UnityEngine;
using Xunit;

//the engine is static, so the tests take turns
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//each test plays frames on the example's scene, with the spawner off unless it says otherwise
public abstract class GameTest
{
    protected GameScene scene = new GameScene();
    protected PlayerControlls player;
    protected Transform body;

    protected GameTest()
    {
        scene.spawner.enabled = false;
        player = scene.player.GetComponent<PlayerControlls>();
        body = scene.player.transform;
    }

    //makes the player the local one, then turns it to the right
    protected void StartLocal()
    {
        EngineHost.MakeLocalPlayer(scene.player);
        Play(1);
        EngineHost.MoveMouse(700, 300);
        Play(1);
    }

    protected static void Play(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Frame(1 / 60f);
        }
    }

    protected static void Press(int button, bool down)
    {
        EngineHost.SetButton(button, down);
        Play(1);
    }

    protected void Shoot(float scale)
    {
        body.localScale = new Vector3(scale, scale, 1);
        Press(0, true);
        Press(0, false);
    }
}
