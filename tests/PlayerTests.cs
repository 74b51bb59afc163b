/*
 * Scenario tests for the player, camera, shooting, stamina, pickups and bars. Each class gets a
 * fresh GameScene from GameTest with the spawner off, plays frames, and checks positions, scales
 * and stats. Most tests begin with StartLocal, which makes the player local and puts the cursor at
 * (700, 300), right of the 800 by 600 screen's centre, so the player turns and moves toward +x.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerStartTests : GameTest
{
    [Fact]
    public void LocalPlayerShowsItsCanvasFillsItsStatsAndTakesTheCameraWhileARemoteCopyDoesNothing()
    {
        // The copy is never made local, so it stands for a remote player whose position and stats
        // must stay at their defaults.
        var copy = GameScene.Player();
        StartLocal();
        Assert.True(body.Find("Canvas").GetComponent<Canvas>().enabled);
        Assert.Equal(new[] { 100f, 100f, 100f, 100f }, new[] { player.hp, player.maxhp, player.stamina, player.maxstamina });
        var camera = scene.camera.transform.position;
        Assert.Equal(-4, camera.z);
        Assert.True(Vector2.Distance(camera, body.position) < 2 / 60f);
        Play(40);
        var remote = copy.GetComponent<PlayerControlls>();
        Assert.Equal(new Vector3(), copy.transform.position);
        Assert.Equal(new[] { 0f, 0f }, new[] { remote.hp, remote.stamina });
        Assert.False(copy.transform.Find("Canvas").GetComponent<Canvas>().enabled);
    }
}

public class CameraTests : GameTest
{
    [Fact]
    public void FollowsThePlayerPullsBackAsItGrowsAndStaysWithoutIt()
    {
        Play(3);
        Assert.Equal(new Vector3(0, 0, -10), scene.camera.transform.position);
        StartLocal();
        body.localScale = new Vector3(3, 3, 1);
        var at = body.position;
        Play(1);
        // After one frame at scale 3, the camera sits over the player at z -8; the start test
        // expects -4 at scale 1.
        Assert.Equal(new Vector3(at.x, at.y, -8), scene.camera.transform.position);
        // Destroy takes effect at the end of the next played frame, and after that the camera must
        // stay still.
        Object.Destroy(scene.player);
        Play(1);
        at = scene.camera.transform.position;
        Play(3);
        Assert.Equal(at, scene.camera.transform.position);
    }
}

public class SteeringTests : GameTest
{
    [Fact]
    public void TurnsToTheCursorAndMovesAtTwoLessAScaleOverTwenty()
    {
        StartLocal();
        var at = body.position;
        Play(60);
        Assert.Equal(1, body.up.x, 4);
        // In one second at scale 1 the player moves 1.95 = 2 - 1/20 units.
        Assert.Equal(1.95f, body.position.x - at.x, 3);
    }

    [Fact]
    public void NeverSlowerThanHalfAUnitASecond()
    {
        StartLocal();
        // At scale 40 the same rule gives 2 - 2 = 0, so 0.5 a second is the floor. One frame is
        // played first so the new scale applies before measuring.
        body.localScale = new Vector3(40, 40, 1);
        Play(1);
        var at = body.position;
        Play(60);
        Assert.Equal(0.5f, body.position.x - at.x, 3);
    }
}

public class ShootingTests : GameTest
{
    [Fact]
    public void ReleaseFiresFromTheBarrelAtACostInSizeAboveScaleOne()
    {
        StartLocal();
        Shoot(1);
        Assert.Empty(Object.FindObjectsOfType<ProjectileLaunch>());
        Assert.Equal(1, body.localScale.x);
        Shoot(2);
        var shot = Object.FindObjectsOfType<ProjectileLaunch>().Single();
        Assert.Same(scene.player, shot.player);
        // Firing at scale 2 leaves a scale of 1.98. The shot must start at the barrel, 0.6 × 2 =
        // 1.2 along up.
        Assert.Equal(1.98f, body.localScale.x, 4);
        Assert.Equal(body.Find("Barrel").rotation, shot.transform.rotation);
        Assert.True(Vector2.Distance(body.position + body.up * 1.2f, shot.transform.position) < 1e-4);
    }

    [Fact]
    public void ProjectileIsSizedFromItsOwnerAndDestroyedPastFiveUnits()
    {
        StartLocal();
        Shoot(2);
        var shot = Object.FindObjectsOfType<ProjectileLaunch>().Single().transform;
        var from = shot.position;
        Play(1);
        // The shot's scale is half its owner's 1.98, and it moves 8/60 along +x per frame, which
        // is 8 units a second.
        Assert.Equal(0.99f, shot.localScale.x, 4);
        Assert.Equal(8 / 60f, shot.position.x - from.x, 4);
        for (int i = 0; i < 60 && shot; i++)
        {
            Assert.True(Vector2.Distance(shot.position, body.position) <= 5);
            Play(1);
        }
        Assert.False(shot);
        // The destroyed shot's position can still be read, because only GameObject.transform
        // throws.
        Assert.True(Vector2.Distance(shot.position, body.position) > 5);
        Shoot(2);
        // A shot still in flight must be gone two frames after its owner is destroyed.
        Object.Destroy(scene.player);
        Play(2);
        Assert.Empty(Object.FindObjectsOfType<ProjectileLaunch>());
    }
}

public class StaminaTests : GameTest
{
    [Fact]
    public void BoostAddsFiveToSpeedAndDrainsStaminaUntilReleased()
    {
        StartLocal();
        Press(1, true);
        var at = body.position;
        Play(40);
        // Boosting adds 5, giving 6.95 units a second over 40 frames. Stamina falls 0.7 per frame
        // over 41 frames, counting the press frame.
        Assert.Equal(6.95f * 40 / 60, body.position.x - at.x, 3);
        Assert.Equal(100 - 0.7f * 41, player.stamina, 2);
        Press(1, false);
        Assert.False(player.boosting);
        at = body.position;
        Play(30);
        // Without the boost the speed is back to 1.95 a second, so 30 frames move 0.975.
        Assert.Equal(1.95f / 2, body.position.x - at.x, 3);
    }

    [Fact]
    public void BoostNeedsStaminaAndEndsOnceItFallsBelowZero()
    {
        StartLocal();
        player.stamina = 0;
        Press(1, true);
        // With stamina 0 the press starts no boost. With stamina 1 the boost still holds one frame
        // after the press and has ended one frame later.
        Assert.False(player.boosting);
        Press(1, false);
        player.stamina = 1;
        Press(1, true);
        Play(1);
        Assert.True(player.boosting);
        Play(1);
        Assert.False(player.boosting);
    }

    [Fact]
    public void RegainsTwoEveryHalfSecondUpToMaxstamina()
    {
        StartLocal();
        player.stamina = 50;
        // 28 frames leave the stamina at 50 and the 29th adds 2. Starting from 99, the gain stops
        // at 100.
        Play(28);
        Assert.Equal(50, player.stamina);
        Play(1);
        Assert.Equal(52, player.stamina);
        player.stamina = 99;
        Play(30);
        Assert.Equal(100, player.stamina);
    }
}

public class PickUpTests : GameTest
{
    [Fact]
    public void SpawnerScattersAHundredOneAFrame()
    {
        scene.spawner.enabled = true;
        // The player is moved far from the ±5 square the items fill, so it collects none, and 151
        // frames leave exactly 100 items.
        body.position = new Vector3(50, 50, 0);
        Play(1);
        Assert.Single(Object.FindObjectsOfType<PickUp>());
        Play(150);
        var items = Object.FindObjectsOfType<PickUp>().Select(p => p.transform.position).ToList();
        Assert.Equal(100, items.Count);
        Assert.All(items, p => Assert.True(Mathf.Abs(p.x) <= 5 && Mathf.Abs(p.y) <= 5 && p.z == 0));
    }

    [Fact]
    public void PointGrowsThePlayerAndIsDestroyedWhileOtherCollidersLeaveIt()
    {
        var item = Object.Instantiate(Resources.Load<GameObject>("GivePoints"));
        var a = Object.Instantiate(Resources.Load<GameObject>("GivePoints"));
        var b = Object.Instantiate(Resources.Load<GameObject>("GivePoints"));
        // The first item overlaps the player at the origin. Items a and b overlap only each other,
        // both are triggers, and both must survive.
        a.transform.position = b.transform.position = new Vector3(3, 3, 0);
        Play(2);
        Assert.False(item);
        Assert.Equal(new Vector3(1.05f, 1.05f, 1), body.localScale);
        Assert.True(a && b);
        Assert.Equal("Point", a.GetComponent<PickUp>().type);
    }
}

public class BarTests : GameTest
{
    [Theory]
    [InlineData("HealthBar", 0.5f)]
    [InlineData("StaminaBar", 0.25f)]
    public void BarIsItsValueOverItsMaximum(string bar, float width)
    {
        StartLocal();
        player.hp = 25;
        player.maxhp = 50;
        player.stamina = 20;
        player.maxstamina = 80;
        Play(1);
        // The expected widths are 25/50 = 0.5 for health and 20/80 = 0.25 for stamina.
        Assert.Equal(width, body.Find("Canvas").Find(bar).localScale.x);
    }
}
