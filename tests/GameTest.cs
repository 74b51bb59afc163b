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

    protected void Play(int frames) => scene.Play(frames);

    protected void Press(int button, bool down) => scene.Press(button, down);

    protected void Shoot(float scale)
    {
        body.localScale = new Vector3(scale, scale, 1);
        Press(0, true);
        Press(0, false);
    }
}
