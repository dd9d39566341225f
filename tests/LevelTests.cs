/*
 * Plays whole levels and single scripts through the stub engine: the end of a level with each
 * ship, the boss fight and its shooting pattern, the scrolling background, a delayed canvas and
 * the collision triggers. Helpers build a finished level, a minion without a health bar and tagged
 * touching objects. Each test advances time with Engine.Run or Engine.Step, then checks UI state,
 * PlayerPrefs, sounds, positions and the active scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : Game
{
    /// <summary>Plays a level with the chosen ship and no enemies until its 60 seconds run out.</summary>
    static GameObject Finish(int choice)
    {
        // The stored choice picks the ship, and the Spawner is removed so no enemies come. One
        // touch is sent once the ship exists, then time runs past the level's 60 seconds.
        PlayerPrefs.SetInt("CharacterSelected", choice);
        Engine.Load("Level 1");
        Object.Destroy(Find<Spawner>().gameObject);
        Engine.Run(0.04f);
        var ship = Find<Weapon>().gameObject;
        Engine.Touch(Finger());
        Engine.Run(60.1f);
        return ship;
    }

    [Fact]
    public void LevelEndShowsVictoryStoresProgressAndContinues()
    {
        var ship = Finish(0);
        var controler = Find<GameControler>();
        Assert.True(Playing("Level_Ambience") && Playing("gametrack"));
        Assert.False(controler.UiIngame.activeSelf);
        Assert.True(controler.VictoryText.activeSelf);
        // Finishing Level 1 stores level 2 as reached.
        Assert.Equal(2, PlayerPrefs.GetInt("levelReached"));
        Assert.False(ship.GetComponent<Weapon>().enabled || ship.GetComponent<Accelerometer>().enabled);
        Assert.True(ship.transform.position.z > -8f);
        Engine.Run(5f);
        // Five seconds on, the end screen replaces the victory text. ContButton switches the music
        // to theme1, and the level select follows after about a second.
        Assert.True(controler.Endscreen.activeSelf);
        Assert.False(controler.VictoryText.activeSelf);
        controler.ContButton();
        Assert.True(Playing("theme1"));
        Assert.False(Playing("gametrack"));
        Engine.Run(1.1f);
        Assert.Equal("LevelSelect", Active);
    }

    [Fact]
    public void HornetStopsAndFliesOffWhenTheLevelEnds()
    {
        PlayerPrefs.SetInt("levelReached", 5);
        var hornet = Finish(2);
        var controler = Find<GameControler>();
        // A stored levelReached of 5 is not lowered to 2 by finishing Level 1.
        Assert.Equal(5, PlayerPrefs.GetInt("levelReached"));
        Assert.False(controler.Bee.activeSelf || controler.Bumblebee.activeSelf);
        Assert.Same(hornet, controler.Hornet);
        Assert.False(hornet.GetComponent<Weapon>().enabled);
        Assert.False(hornet.GetComponent<AccelerometerHornet>().enabled);
        Engine.Run(5f);
        // Five seconds after the end the Hornet has flown to exactly z = 14.
        Assert.Equal(14f, hornet.transform.position.z);
    }

    /// <summary>An Enemy_Boss that is no boss: it has no health bar.</summary>
    static Enemy_Boss Minion(Vector3 at)
    {
        var minion = Scenes.Make("Minion", null, at).AddComponent<Enemy_Boss>();
        minion.Sign = Scenes.Make("Sign");
        minion.LowDrop = Scenes.Coin();
        return minion;
    }

    [Fact]
    public void BossFliesToItsPostShowsItsHealthAndItsDeathEndsTheLevel()
    {
        Engine.Load("Level 9");
        Object.Destroy(Find<LoadCharacter>().gameObject);
        // The boss appears between 3 and 3.1 seconds after loading Level 9.
        Engine.Run(3f);
        Assert.Null(Find<Enemy_Boss>());
        Engine.Run(0.1f);
        var boss = Find<Enemy_Boss>();
        var minion = Minion(new Vector3(3f, 0f, 0f));
        var fallen = Minion(new Vector3(-3f, 0f, 0f));
        var bar = Find<HealthBar>();
        Assert.Equal(500f, bar.slider.maxValue);
        Assert.Equal(500f, bar.slider.value);
        // A bullet 2.2 units short of the boss in z hits it within 0.04 s for 50 damage. That
        // takes the bar from 500 to 450, normalized 0.9, where the fill reads red 0.1 and green
        // 0.9.
        Shot(Scenes.Bullet(), boss.transform.position - new Vector3(0f, 0f, 2.2f));
        Engine.Run(0.04f);
        Assert.Equal(450f, bar.slider.value);
        Assert.Equal(0.1f, bar.fill.color.r, 3);
        Assert.Equal(0.9f, bar.fill.color.g, 3);
        Engine.Run(4f);
        // After four more seconds the boss holds its post at (0, 0, 9).
        Assert.Equal("(0.0, 0.0, 9.0)", boss.transform.position.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("BossIsDeath"));
        // Killing a minion leaves BossIsDeath at 0, and after a frame only that minion is removed.
        fallen.TakeDamage(500);
        Assert.Equal(0, PlayerPrefs.GetInt("BossIsDeath"));
        Engine.Step();
        Assert.True(fallen == null && minion);
        var canvas = Find<BossDeath>().Canvas;
        Assert.False(canvas.activeSelf);
        // The boss's last 450 health sets BossIsDeath to 1 and empties the bar at once. The death
        // canvas shows a frame later, and Startmenu loads between 4.9 and 5.1 seconds after that.
        boss.TakeDamage(450);
        Assert.Equal(1, PlayerPrefs.GetInt("BossIsDeath"));
        Assert.Equal(0f, bar.slider.value);
        Engine.Step();
        Assert.True(canvas.activeSelf);
        Engine.Run(4.9f);
        Assert.Equal("Level 9", Active);
        Engine.Run(0.2f);
        Assert.Equal("Startmenu", Active);
    }

    [Fact]
    public void RollOfTwoStartsTheSecondPatternWhichNarrowsTheFan()
    {
        var shooting = Scenes.Add<BossShooting>("Boss");
        shooting.firePoint = Scenes.Make("FirePoint").transform;
        shooting.bulletPrefab = Counted(Engine.Prefab(Scenes.Make("BossBullet")));
        // Finds the first seed whose first Random.Range(1, 10) is 2 and reseeds with it, so the
        // first frame's roll starts the second pattern: 13 bullets and a bombOffset of 1280.
        int seed = Enumerable.Range(0, 1000).First(s =>
        {
            Random.InitState(s);
            return Random.Range(1, 10) == 2;
        });
        Random.InitState(seed);
        Engine.Step();
        Assert.Equal(13, Counter.made);
        Assert.Equal(1280f, shooting.bombOffset);
    }

    [Fact]
    public void BackgroundPieceScrollsDownAndIsReplacedPastTheEnd()
    {
        var background = Scenes.Add<Loop_Background>("Background");
        var piece = Scenes.Add<Mov_Background>("Piece");
        piece.loop_Background = background;
        background.backgroundLoops = new[] { Engine.Prefab(piece.gameObject) };
        Engine.Step();
        var first = background.transform.GetChild(0);
        Engine.Run(1f);
        // After one second the first piece is near z = -6. Seven seconds later it is gone, and a
        // single new piece sits between z -10 and 0.
        Assert.Equal(-6f, first.position.z, 0);
        Engine.Run(7f);
        Assert.True(first == null);
        Assert.Equal(1, background.transform.childCount);
        Assert.InRange(background.transform.GetChild(0).position.z, -10f, 0f);
    }

    [Fact]
    public void DelayedCanvasShowsAfterThreeAndAHalfSeconds()
    {
        var delayed = Scenes.Add<SetActiveUI>("Delayed");
        delayed.Canvas = Scenes.Make("Canvas");
        delayed.Canvas.SetActive(false);
        // The canvas stays hidden at 3.4 s and shows by 3.6 s.
        Engine.Run(3.4f);
        Assert.False(delayed.Canvas.activeSelf);
        Engine.Run(0.2f);
        Assert.True(delayed.Canvas.activeSelf);
    }

    /// <summary>
    /// A tagged object with a collider and a Rigidbody that touches the OnCollision object under
    /// test.
    /// </summary>
    static GameObject Toucher(string tag)
    {
        var toucher = Scenes.Make(tag);
        toucher.tag = tag;
        toucher.AddComponent<CapsuleCollider>();
        toucher.AddComponent<Rigidbody>();
        return toucher;
    }

    [Fact]
    public void GiftContactRemovesTheObjectAndPlayerContactLoadsThePrototype()
    {
        // Prototype-Scene is registered empty so the load has a scene to go to.
        Engine.AddScene("Prototype-Scene", () => { });
        var gifted = Scenes.Add<OnCollision>("Gifted");
        gifted.gameObject.AddComponent<CapsuleCollider>();
        Toucher("Gift");
        Engine.Step();
        // A Gift touch removes the OnCollision object itself within a frame, and a Player touch
        // loads Prototype-Scene.
        Assert.True(gifted == null);
        Scenes.Add<OnCollision>("Touched").gameObject.AddComponent<CapsuleCollider>();
        Toucher("Player");
        Engine.Step();
        Assert.Equal("Prototype-Scene", Active);
    }
}
