using UnityEngine;
using Xunit;

//the engine is static, so the tests take turns
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//each test plays frames on the example's own scene, with the spawner off unless it says otherwise
public abstract class GameTest
{
    protected GameScene scene = new GameScene();
    protected PlayerControlls player;

    protected GameTest()
    {
        scene.spawner.enabled = false;
        player = scene.player.GetComponent<PlayerControlls>();
    }

    protected void StartLocal()
    {
        EngineHost.MakeLocalPlayer(scene.player);
        Play(1);
    }

    protected static void Play(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Frame(1 / 60f);
        }
    }

    protected Transform Find(string path)
    {
        var t = scene.player.transform;
        foreach (var name in path.Split('/'))
        {
            t = t.Find(name);
        }
        return t;
    }
}
