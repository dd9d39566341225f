/*
 * Exercises enemy movement patterns, kills and coin drops, the kill-streak display and the Spawner
 * against the stub engine. Each test builds enemies or levels through the Game helpers and Scenes.
 * It advances simulated time with Engine.Run, or single frames with Engine.Step. It then checks
 * positions, removal, child counts and values in PlayerPrefs. The Game constructor reseeds Random
 * with 1 before every test, so the random rolls a test meets repeat from run to run, which the
 * range and weight checks rely on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class EnemyTests : Game
{
    [Fact]
    public void StraightEnemyFliesDownAndIsRemovedOffTheField()
    {
        // With xSpeed 1 and zSpeed 3 from (1, 0, 10), after one second x must be 2 and z about 7.
        // The z range leaves room for roughly a frame's drift.
        var enemy = Spawn(new Vector3(1f, 0f, 10f), setup: e => { e.moveStraight = true; e.xSpeed = 1f; e.zSpeed = 3f; });
        Engine.Run(1f);
        Assert.Equal(2f, enemy.transform.position.x, 1);
        Assert.InRange(enemy.transform.position.z, 6.9f, 7.1f);
        // At that speed ten more seconds would carry it near z = -23, and by then it must have
        // been destroyed.
        Engine.Run(10f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void SineEnemyWavesAcrossItsPath()
    {
        var enemy = Spawn(new Vector3(0f, 0f, 10f), setup: e =>
        {
            e.moveSinus = true;
            // Min and Max get the same value, so each range pick yields it, fixing speed 2,
            // frequency 1 and magnitude 1.5.
            foreach (var (field, value) in new[] { ("moveSpeed", 2f), ("frequency", 1f), ("magnitude", 1.5f) })
            {
                Scenes.Set(e, field + "Min", value);
                Scenes.Set(e, field + "Max", value);
            }
        });
        Engine.Run(1f);
        // Two units per second from z = 10 leaves z = 8 after one second, while x follows
        // sin(Time.time) * 1.5 for frequency 1.
        Assert.Equal(8f, enemy.transform.position.z, 2);
        Assert.Equal(Mathf.Sin(Time.time) * 1.5f, enemy.transform.position.x, 2);
    }

    [Fact]
    public void SideEnemiesFlyLeftOrRightAndLeaveTheField()
    {
        var left = Spawn(new Vector3(-12f, 0f, 0f), setup: e => { e.moveLeftRight = true; e.isLeft = true; e.xxSpeed = 4f; });
        var right = Spawn(new Vector3(12f, 0f, 2f), setup: e => { e.moveLeftRight = true; e.isRight = true; e.xxSpeed = 4f; });
        Engine.Run(1f);
        // From x = -12 and x = 12 at speed 4, each is expected at ±8.1 after one second, 3.9 units
        // toward the middle, checked to one decimal.
        Assert.Equal(-8.1f, left.transform.position.x, 1);
        Assert.Equal(8.1f, right.transform.position.x, 1);
        // Seven more seconds take both far past the other side, where they must be gone.
        Engine.Run(7f);
        Assert.True(left == null && right == null);
    }

    [Fact]
    public void RandomPathWarnsWhereItEntersAndFliesThreeLegs()
    {
        var enemy = Spawn(new Vector3(0f, 0f, 15f), setup: e =>
        {
            e.randomStraight = true;
            // Pinning point b to x = 0 and point c to z = 0 leaves only point c's x random, drawn
            // from -12..12. The maximum speed is 10.
            foreach (var (field, value) in new[] { ("pointbXMin", 0f), ("pointbXMax", 0f), ("pointcXMin", -12f), ("pointcXMax", 12f), ("pointcZMin", 0f), ("pointcZMax", 0f), ("maxSpeed", 10f) })
                Scenes.Set(e, field, value);
        });
        Engine.Step();
        // After one frame the warning sign shows at (0, 0, 11), four units short of the spawn's z
        // = 15, and it hides again within half a second.
        Assert.True(enemy.Sign.activeSelf);
        Assert.Equal("(0.0, 0.0, 11.0)", enemy.Sign.transform.position.ToString());
        Engine.Run(0.5f);
        Assert.False(enemy.Sign.activeSelf);
        Engine.Run(3.2f);
        // By now the enemy has turned toward point c, so x is more than 0.5 off the centre line,
        // and the sign shows again.
        Assert.True(Mathf.Abs(enemy.transform.position.x) > 0.5f);
        Assert.True(enemy.Sign.activeSelf);
        Engine.Run(8f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void CrossingPairSwapsSidesAndLeaves()
    {
        var left = Spawn(new Vector3(-3f, 0f, 15f), setup: e => { e.canCross = true; e.isLeftCross = true; Scenes.Set(e, "zSpeedCross", 5); });
        var right = Spawn(new Vector3(3f, 0f, 15f), setup: e => { e.canCross = true; e.isRightCross = true; Scenes.Set(e, "zSpeedCross", 5); });
        float leftMost = -3f, rightMost = 3f;
        // Steps until both are gone or 600 frames pass, tracking how far each crosser gets. The
        // left one must reach x 1.5 to 4 and the right one -4 to -1.5, so each ends up on the
        // other side.
        for (int i = 0; i < 600 && (left || right); i++)
        {
            Engine.Step();
            if (left) leftMost = System.Math.Max(leftMost, left.transform.position.x);
            if (right) rightMost = System.Math.Min(rightMost, right.transform.position.x);
        }
        Assert.InRange(leftMost, 1.5f, 4f);
        Assert.InRange(rightMost, -4f, -1.5f);
        Assert.True(left == null && right == null);
    }

    [Fact]
    public void RightCrosserTurnsOnTheNegativeSideWhenTheRollIsLow()
    {
        for (int i = 0; i < 10; i++)
        {
            var right = Spawn(new Vector3(3f, 0f, 15f), setup: e => { e.canCross = true; e.isRightCross = true; });
            // The roll of 0.3 is set after Instantiate but before the first frame, so it is in
            // place when the enemy first runs. Over ten spawns, with different later draws, the
            // right turning point must stay between z -8 and -4.
            Scenes.Set(right, "crossSideRoll", 0.3f);
            Engine.Step();
            Assert.InRange(Scenes.Get<float>(right, "CrossPointZRight"), -8f, -4f);
        }
    }

    [Fact]
    public void EnemyDiesAtZeroHealthRaisesTheStreakAndMayDropACoin()
    {
        var coin = Counted(Scenes.Coin());
        // dropChance 1 forces a drop, and the coin prefab carries a Counter so every copy of it is
        // counted.
        var enemy = Object.Instantiate(Scenes.Enemy("Enemy", coin, e => e.dropChance = 1), new Vector3(1f, 0f, 5f), Quaternion.identity).GetComponent<Enemy>();
        // The first 50 damage leaves it alive even after a frame. The second 50 kills it, raising
        // Killstreak to 1 and making exactly one coin at the enemy's spot (1, 0, 5).
        enemy.TakeDamage(50);
        Engine.Step();
        Assert.True(enemy);
        enemy.TakeDamage(50);
        Assert.Equal(1, PlayerPrefs.GetInt("Killstreak"));
        Assert.Equal(1, Counter.made);
        Assert.Equal("(1.0, 0.0, 5.0)", Find<DropScript>().transform.position.ToString());
        // The killed enemy compares equal to null only after the next frame.
        Engine.Step();
        Assert.True(enemy == null);

        // With dropChance 1000 the kill still raises the streak to 2 but makes no second coin.
        var rare = Object.Instantiate(Scenes.Enemy("Enemy", coin, e => e.dropChance = 1000), Vector3.zero, Quaternion.identity).GetComponent<Enemy>();
        rare.TakeDamage(100);
        Assert.Equal(2, PlayerPrefs.GetInt("Killstreak"));
        Assert.Equal(1, Counter.made);
    }

    /// <summary>
    /// A Player-tagged object with a collider for falling coins to reach.
    /// </summary>
    static GameObject Player()
    {
        var player = Scenes.Make("Player");
        player.tag = "Player";
        player.AddComponent<CapsuleCollider>();
        return player;
    }

    [Fact]
    public void TwoCoinsPickedUpBothCount()
    {
        PlayerPrefs.SetFloat("KontostandGlobal", 40f);
        Player();
        var coin = Scenes.Coin();
        // Both coins, dropped from z 2 and 2.5, must be collected, taking the balance from 40 to
        // 60, which is 10 per coin.
        Shot(coin, new Vector3(0f, 0f, 2f));
        Shot(coin, new Vector3(0.2f, 0f, 2.5f));
        Engine.Run(0.5f);
        Assert.Equal(60f, PlayerPrefs.GetFloat("KontostandGlobal"));
    }

    [Fact]
    public void CoinFallsAndExpiresAfterThreeSeconds()
    {
        var coin = Shot(Scenes.Coin(), new Vector3(0f, 0f, 10f));
        Engine.Run(1f);
        // From z = 10 the coin reaches z = 0 within the first second and is gone about three
        // seconds after it appeared.
        Assert.Equal(0f, coin.transform.position.z, 1);
        Engine.Run(2.1f);
        Assert.True(coin == null);
    }

    [Fact]
    public void KillStreakIsShownAndResetByLoadingTheResetter()
    {
        PlayerPrefs.SetInt("Killstreak", 5);
        var text = Scenes.Make("Streak").AddComponent<Text>();
        text.gameObject.AddComponent<Killstreak>();
        Engine.Run(0.04f);
        Assert.Equal("5", text.text);
        // Adding a KillstreakReset object sets the stored streak to 0, which the display picks up
        // within 0.04 s.
        Scenes.Add<KillstreakReset>("Reset");
        Engine.Run(0.04f);
        Assert.Equal("0", text.text);
    }

    /// <summary>
    /// Loads a level and removes its LoadCharacter object so no ship appears. It runs one frame so
    /// the removal has taken effect before the Spawner is returned.
    /// </summary>
    static Spawner Shipless(string level)
    {
        Engine.Load(level);
        Object.Destroy(Find<LoadCharacter>().gameObject);
        Engine.Step();
        return Find<Spawner>();
    }

    [Fact]
    public void SpawnerTimersFollowTheLevelNameAndStopAfterAMinute()
    {
        var spawner = Shipless("Level 1");
        // Level 1 sends nothing until between 4.8 and 5.2 seconds, when the first child holds a
        // three-enemy formation. The spawner's RandomStraight reference sits at z = 15.
        Engine.Run(4.8f);
        Assert.Equal(0, spawner.transform.childCount);
        Engine.Run(0.4f);
        Assert.Equal(3, spawner.transform.GetChild(0).childCount);
        Assert.Equal(15f, spawner.RandomStraight.transform.position.z);
        // By 60.2 seconds the spawner has switched itself off. Once its children are destroyed,
        // six more seconds add none.
        Engine.Run(55f);
        Assert.False(spawner.enabled);
        for (int i = 0; i < spawner.transform.childCount; i++) Object.Destroy(spawner.transform.GetChild(i).gameObject);
        Engine.Run(6f);
        Assert.Equal(0, spawner.transform.childCount);

        // A level named Level 10, built by the same Scenes.Level, gets a spawner that sends
        // nothing in ten seconds.
        Engine.AddScene("Level 10", Scenes.Level);
        Start("Level 10");
        Engine.Run(10f);
        Assert.Equal(0, Find<Spawner>().transform.childCount);
    }

    [Fact]
    public void SpawnerSendsCrossingPairsAndSideSweeps()
    {
        var spawner = Shipless("Level 1");
        // A crossing formation adds its two enemies at once.
        spawner.NewCrossFormation();
        Assert.Equal(2, spawner.transform.childCount);
        spawner.LeftandRight();
        // Level 1's timer sends nothing before 4.8 seconds, so the 11 further children after 3.5
        // seconds all come from LeftandRight.
        Engine.Run(3.5f);
        Assert.Equal(13, spawner.transform.childCount);
    }

    [Fact]
    public void LevelFormationsPickSpawnsByWeight()
    {
        Start("Level 1");
        var spawner = Find<Spawner>().transform;
        var picked = new Dictionary<string, int>();
        for (int i = 0; i < 400; i++)
        {
            int before = spawner.childCount;
            Find<Spawner>().LevelFormations();
            var last = spawner.GetChild(spawner.childCount - 1);
            // Classifies each call. Two new children make a crossing pair, and a last child with
            // three children is a formation. Anything else is counted by its object's name.
            string kind = spawner.childCount - before == 2 ? "cross" : last.childCount == 3 ? "formation" : last.gameObject.name;
            picked[kind] = picked.GetValueOrDefault(kind) + 1;
        }
        // Over 400 calls the ranges centre near 100 formations, 120 straight enemies, 160 crossing
        // pairs and about 20 left sweeps.
        Assert.InRange(picked["formation"], 70, 130);
        Assert.InRange(picked["Straight"], 90, 150);
        Assert.InRange(picked["cross"], 125, 195);
        Assert.InRange(picked["Left"], 8, 35);
    }
}
