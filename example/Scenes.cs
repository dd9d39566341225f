// The game's scenes as the engine would load them: objects built from the scripts in src/, with
// their fields wired as the scripts expect, and blank placeholder art.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code. Register pairs each scene name with a builder, and the engine
/// runs that builder only after making the scene active, so a builder may read the active scene's
/// name. Every builder starts with Common, directly or through Level, to get the camera, sound
/// board and fader. Builders then create objects with Make and Add and wire script fields either
/// directly or by name through Set, which reaches private and inherited fields by reflection.
/// Templates that scripts copy at run time (ships, bullets, coins, enemies, formations, icons) are
/// marked with Engine.Prefab, so they get no messages until copied.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Common turns each name into one Sound; Program's Playing looks sounds up by these names.
    /// </summary>
    public static readonly string[] SoundNames =
        { "theme1", "Button_Sound", "Back_Button_Sound", "cave", "door_ring", "gametrack", "Level_Ambience", "Damage", "kaching" };

    /// <summary>The ships that ChaSel and CharacterSelection offer, in the order of LoadCharacter's prefabs.</summary>
    static readonly string[] ShipNames = { "Bee", "Bumblebee", "Hornet" };

    /// <summary>Registers the scenes the game's flow reaches, in build order.</summary>
    public static void Register()
    {
        // Registration order is build order, because the engine's scene index is the position in
        // this list: Startmenu 0, ChaSel 1, LevelSelect 2, Level 1–8 at 3–10, Level 9 at 11,
        // Shop_Remake2 12, CharacterSelection 13.
        Engine.AddScene("Startmenu", Startmenu);
        Engine.AddScene("ChaSel", ChaSel);
        Engine.AddScene("LevelSelect", LevelSelect);
        // The eight ordinary levels share one builder and differ only by the scene name it reads.
        for (int level = 1; level <= 8; level++) Engine.AddScene("Level " + level, Level);
        Engine.AddScene("Level 9", BossLevel);
        Engine.AddScene("Shop_Remake2", Shop);
        Engine.AddScene("CharacterSelection", CharacterSelection);
    }

    /// <summary>
    /// Make creates an empty active object at the given position (the origin by default) and then
    /// puts it under parent, if one is given; every other builder here goes through it.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        var made = new GameObject(name);
        made.transform.position = position;
        made.transform.parent = parent;
        return made;
    }

    /// <summary>
    /// Add returns the new component rather than its object, so callers reach the object through
    /// .gameObject.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>Sets a field as the engine's inspector would, private serialized fields included.</summary>
    public static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

    /// <summary>
    /// The cast throws InvalidCastException when the field holds a value of another type.
    /// </summary>
    public static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target);

    /// <summary>
    /// GetField with DeclaredOnly does not see fields declared on base classes, so the loop climbs
    /// from the runtime type to each base in turn. This lets a private field inherited from a base
    /// script be found. If no type declares the name, the error names the runtime type.
    /// </summary>
    static FieldInfo Field(object target, string field)
    {
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null) return info;
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    /// <summary>What every scene holds: the camera, a sound board and a fader.</summary>
    public static SceneFader Common()
    {
        // The camera is tagged MainCamera, the tag Unity's Camera.main looks for. It sits 20 units
        // above the x–z plane, where ships, enemies and spawns are placed.
        var camera = Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 20f, 0f);

        var audio = Add<AudioManager>("AudioManager");
        // Only the four background tracks loop. Each sound gets a blank clip that carries its own
        // name, with volume and pitch at 1.
        audio.sounds = SoundNames.Select(n => new Sound { name = n, clip = new AudioClip { name = n }, volume = 1f, pitch = 1f, loop = n == "theme1" || n == "gametrack" || n == "cave" || n == "Level_Ambience" }).ToArray();

        var fader = Make("SceneFader");
        var sceneFader = fader.AddComponent<SceneFader>();
        sceneFader.img = fader.AddComponent<Image>();
        // The two keys make the curve rise from 0 at time 0 to 1 at time 1.
        sceneFader.curve = new AnimationCurve();
        sceneFader.curve.AddKey(0f, 0f);
        sceneFader.curve.AddKey(1f, 1f);
        return sceneFader;
    }

    /// <summary>
    /// Panels start inactive by default, and the engine skips inactive objects, so their scripts
    /// get no Awake, Start or Update until the panel is shown.
    /// </summary>
    static GameObject Panel(string name, bool active = false)
    {
        var panel = Make(name);
        panel.SetActive(active);
        return panel;
    }

    /// <summary>
    /// The options and credits panels are single objects handed to both MainMenu and MuteManager,
    /// so showing or hiding one affects what both scripts see.
    /// </summary>
    static void Startmenu()
    {
        var fader = Common();
        var options = Panel("OptionsMenu");
        var credits = Panel("Credits");
        var menu = Add<MainMenu>("MainMenu");
        menu.sceneFader = fader;
        menu.OptionsMenu = options;
        menu.credits = credits;
        var mute = Add<MuteManager>("MuteManager");
        mute.OptionsMenu = options;
        mute.credits = credits;
        Add<ChangeScene>("ChangeScene");
    }

    static void ChaSel()
    {
        var fader = Common();
        // Inside Scenes the name ChaSel means this method, so global:: is needed to reach the
        // script class; the same holds for CharacterSelection below.
        var selection = Add<global::ChaSel>("Characters");
        selection.sceneFader = fader;
        // There is one child per ship in ShipNames order, so child i is ShipNames[i].
        foreach (var ship in ShipNames) Make(ship, selection.transform);
        var stats = Add<ChaStats>("Stats");
        // Each stats child carries a Text holding its ship's name, in the same order as the ships.
        foreach (var ship in ShipNames) Make(ship + " stats", stats.transform).AddComponent<Text>().text = ship;
    }

    /// <summary>The same choice as ChaSel's, without its sounds and stats.</summary>
    static void CharacterSelection()
    {
        var selection = Add<global::CharacterSelection>("Characters");
        // Common runs after the selection object is made here, unlike in the other builders; only
        // the fader it returns is kept.
        selection.sceneFader = Common();
        foreach (var ship in ShipNames) Make(ship, selection.transform);
    }

    static void LevelSelect()
    {
        var fader = Common();
        var selector = Add<LevelSelector>("LevelSelector");
        selector.sceneFader = fader;
        // Nine buttons are made as children of the selector, and levelButtons[i] is the button
        // named "Level i+1".
        selector.levelButtons = Enumerable.Range(1, 9).Select(i => Add<Button>("Level " + i, selector.transform)).ToArray();
        // The shop button shares the scene's fader.
        Add<LoadShop>("ShopButton").sceneFader = fader;
    }

    /// <summary>Any "Level N": Spawner and GameControler pick their behaviour by the scene's name.</summary>
    public static void Level()
    {
        var fader = Common();
        var ui = Make("UiIngame");
        // The same three hearts are given to all three ship prefabs, so whichever ship spawns
        // shows its health on them.
        var hearts = Enumerable.Range(0, 3).Select(i => Add<Image>("Heart " + i, ui.transform)).ToArray();
        Add<Gameplay>("LevelName", ui.transform).levelName = Add<Text>("LevelText", ui.transform);
        // The Text and the Killstreak script sit on the same object.
        Make("Killstreak", ui.transform).AddComponent<Text>().gameObject.AddComponent<Killstreak>();
        Add<KillstreakReset>("KillstreakReset");
        var endscreen = Panel("Endscreen");
        var menu = Add<ingameMenu>("IngameMenu");
        menu.sceneFader = fader;
        menu.ingameOptionsMenu = Panel("IngameOptionsMenu");

        // One coin prefab and one bullet prefab are made per level build and shared by every
        // enemy, boss and ship below.
        var coin = Coin();
        var bullet = Bullet();
        var calibrate = Panel("CalibrateButton");
        var ships = new[]
        {
            Ship<Accelerometer>("Bee", hearts, calibrate, bullet),
            Ship<AccelerometerBumblebee>("Bumblebee", hearts, calibrate, bullet),
            Ship<AccelerometerHornet>("Hornet", hearts, calibrate, bullet),
        };
        var load = Add<LoadCharacter>("LoadCharacter");
        load.characterPrefabs = ships;
        // Ships spawn at z = −8, the low end of the field; enemies enter from TopSpawn at z = 15.
        load.spawnPoint = Make("SpawnPoint", null, new Vector3(0f, 0f, -8f)).transform;

        var controler = Add<GameControler>("GameControler");
        controler.sceneFader = fader;
        controler.UiIngame = ui;
        controler.Endscreen = endscreen;
        controler.VictoryText = Panel("VictoryText");
        controler.ContinueButton = Make("ContinueButton", endscreen.transform);
        // Inactive placeholders; LoadCharacter puts the spawned ship in the slot for its kind.
        controler.Bee = Panel("Bee slot");
        controler.Bumblebee = Panel("Bumblebee slot");
        controler.Hornet = Panel("Hornet slot");
        // The level to unlock is the next level number. "Level 3" splits into "Level" and "3",
        // giving 4; "Level 9" gives 10. This works only because the engine sets the active scene
        // before calling the builder.
        controler.levelToUnlock = int.Parse(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Split(' ')[1]) + 1;

        var spawner = Add<Spawner>("Spawner");
        spawner.TopSpawn = Make("TopSpawn", null, new Vector3(0f, 0f, 15f));
        spawner.RandomStraight = Make("RandomStraight");
        spawner.CrossLeft = Make("CrossLeft");
        spawner.CrossRight = Make("CrossRight");
        // There are 11 side points. Points 0–5 sit at x = −12, with z = 8 − 2·(i % 6) running 8,
        // 6, 4, 2, 0, −2. Points 6–10 sit at x = 12, with z running 8, 6, 4, 2, 0.
        spawner.LeftAndRightSpawns = Enumerable.Range(0, 11).Select(i => Make("Side " + i, null, new Vector3(i < 6 ? -12f : 12f, 0f, 8f - 2f * (i % 6)))).ToArray();
        // The setup callback sets each enemy's movement flags before Enemy marks it as a prefab,
        // so every copy carries them.
        spawner.Left = new[] { Enemy("Left", coin, e => { e.moveLeftRight = true; e.isLeft = true; e.xxSpeed = 4f; }) };
        spawner.Right = new[] { Enemy("Right", coin, e => { e.moveLeftRight = true; e.isRight = true; e.xxSpeed = 4f; }) };
        spawner.RndFormation = new[] { Enemy("Straight", coin, e => { e.moveStraight = true; e.zSpeed = 3f; }) };
        var formation = Make("Formation");
        foreach (var x in new[] { -2f, 0f, 2f })
        {
            // Members are not marked as prefabs one by one, because marking the formation below
            // marks its whole hierarchy. Each member's position is set while the formation is
            // still at the origin, so x of −2, 0 or 2 is also its offset within the formation.
            var member = Enemy("Straight", coin, e => { e.moveStraight = true; e.zSpeed = 3f; }, false);
            member.transform.position = new Vector3(x, 0f, 0f);
            member.transform.parent = formation.transform;
        }
        spawner.Formations = new[] { Engine.Prefab(formation) };
        // zSpeedCross is written by name with the int 5. If the field's type cannot take an int,
        // FieldInfo.SetValue throws ArgumentException.
        spawner.LeftCross = new[] { Enemy("CrossLeft", coin, e => { e.canCross = true; e.isLeftCross = true; Set(e, "zSpeedCross", 5); }) };
        spawner.RightCross = new[] { Enemy("CrossRight", coin, e => { e.canCross = true; e.isRightCross = true; Set(e, "zSpeedCross", 5); }) };
        spawner.BossSpawn = Make("BossSpawn", null, new Vector3(0f, 0f, 20f));
        // Unlike the other spawner entries, the health bar is a live object in the scene, not a
        // prefab.
        spawner.HealthBar = HealthBar();
        spawner.Bosses = new[] { Boss(coin) };

        var background = Add<Loop_Background>("Background");
        // The background sits 5 below the play plane and 30 ahead of the origin.
        background.transform.position = new Vector3(0f, -5f, 30f);
        var piece = Add<Mov_Background>("BackgroundPiece");
        piece.loop_Background = background;
        // The piece points at the live background. A copy of the piece keeps that reference,
        // because the engine only repoints references into the copied hierarchy itself.
        background.backgroundLoops = new[] { Engine.Prefab(piece.gameObject) };
    }

    /// <summary>The boss's level: a level with BossDeath and its inactive victory canvas.</summary>
    static void BossLevel()
    {
        // This builds a full level first. The boss level therefore gets everything Level makes,
        // with levelToUnlock 10, plus BossDeath and its hidden canvas.
        Level();
        Add<BossDeath>("BossDeath").Canvas = Panel("BossVictoryCanvas");
    }

    /// <summary>
    /// The controller fields are set by name, so each of the three controller types must declare
    /// them (or inherit them); otherwise Set throws MissingFieldException.
    /// </summary>
    static GameObject Ship<T>(string name, Image[] hearts, GameObject calibrate, GameObject bullet) where T : Component, new()
    {
        var ship = Make(name);
        ship.tag = "Player";
        // (0, 1, 0, 0) is a half turn about y.
        ship.transform.rotation = new Quaternion(0f, 1f, 0f, 0f);
        ship.AddComponent<Rigidbody>();
        ship.AddComponent<CapsuleCollider>().radius = 0.8f;
        var controller = ship.AddComponent<T>();
        Set(controller, "health", 3);
        Set(controller, "numOfHearts", 3);
        Set(controller, "hearts", hearts);
        Set(controller, "fullHeart", new Sprite { name = "FullHeart" });
        Set(controller, "HealthContainer", new Sprite { name = "HeartContainer" });
        Set(controller, "Calibtn", calibrate);
        Set(controller, "speedModifier", 0.02f);
        Set(controller, "InputAdvancerX", 1f);
        Set(controller, "InputAdvancerZ", 1f);
        var weapon = ship.AddComponent<Weapon>();
        // The fire point is placed while the ship is still at the origin, so its world position
        // (0, 0, 1.5) becomes an offset of 1.5 along z.
        weapon.firePoint = Make("FirePoint", ship.transform, new Vector3(0f, 0f, 1.5f)).transform;
        weapon.firePoint.rotation = Quaternion.Euler(90f, 0f, 0f);
        weapon.bulletPrefab = bullet;
        // The bomb fires the same bullet prefab as the normal shot.
        weapon.bulletPrefabBomb = bullet;
        weapon.laserPrefab = LaserBeam();
        // Both impact effects share one empty prefab.
        weapon.impactEffect = weapon.impactEffectBurning = Engine.Prefab(Make("Impact"));
        return Engine.Prefab(ship);
    }

    public static GameObject Bullet()
    {
        var bullet = Add<Bullet>("Bullet");
        // The rb field is given the Rigidbody on the bullet's own object. The collider radius is
        // what the engine's overlap test uses: 0.3 for bullets, 1 for the laser, and the default
        // for coins.
        bullet.rb = bullet.gameObject.AddComponent<Rigidbody>();
        bullet.gameObject.AddComponent<CapsuleCollider>().radius = 0.3f;
        return Engine.Prefab(bullet.gameObject);
    }

    public static GameObject LaserBeam()
    {
        var laser = Add<Laser>("LaserBeam");
        laser.rb = laser.gameObject.AddComponent<Rigidbody>();
        laser.gameObject.AddComponent<CapsuleCollider>().radius = 1f;
        return Engine.Prefab(laser.gameObject);
    }

    public static GameObject Coin()
    {
        var coin = Add<DropScript>("Coin");
        coin.rb = coin.gameObject.AddComponent<Rigidbody>();
        coin.gameObject.AddComponent<CapsuleCollider>();
        // The coin's LowDrop is its own object.
        coin.LowDrop = coin.gameObject;
        return Engine.Prefab(coin.gameObject);
    }

    public static GameObject Enemy(string name, GameObject coin, Action<Enemy> setup, bool prefab = true)
    {
        var body = Make(name);
        body.tag = "Enemy";
        body.AddComponent<Rigidbody>();
        body.AddComponent<CapsuleCollider>().radius = 0.6f;
        var enemy = body.AddComponent<Enemy>();
        // Every plain enemy starts with 100 health. The Sign is an inactive panel moved under the
        // body, so it is copied along with each enemy.
        enemy.health = 100f;
        enemy.LowDrop = coin;
        enemy.Sign = Panel("Sign");
        enemy.Sign.transform.parent = body.transform;
        setup(enemy);
        return prefab ? Engine.Prefab(body) : body;
    }

    public static GameObject HealthBar()
    {
        var bar = Add<HealthBar>("HealthBar");
        bar.slider = bar.gameObject.AddComponent<Slider>();
        bar.fill = Add<Image>("Fill", bar.transform);
        bar.gradient = new Gradient();
        bar.gradient.AddKey(0f, Color.red);
        bar.gradient.AddKey(1f, new Color(0f, 1f, 0f));
        return bar.gameObject;
    }

    /// <summary>
    /// Unlike Enemy, the boss body gets no tag, while its bullets are tagged Enemy.
    /// </summary>
    public static GameObject Boss(GameObject coin)
    {
        var body = Make("Boss");
        body.AddComponent<Rigidbody>();
        body.AddComponent<CapsuleCollider>().radius = 2f;
        var boss = body.AddComponent<Enemy_Boss>();
        boss.isBoss = true;
        boss.bossSpeed = 3f;
        boss.LowDrop = coin;
        boss.Sign = Panel("Sign");
        boss.Sign.transform.parent = body.transform;
        var shooting = body.AddComponent<BossShooting>();
        // The boss fires from 2 units behind its centre along z, toward the player's side.
        shooting.firePoint = Make("BossFirePoint", body.transform, new Vector3(0f, 0f, -2f)).transform;
        shooting.firePoint.rotation = Quaternion.Euler(90f, 0f, 0f);
        var shot = Add<BossBullet>("BossBullet");
        shot.gameObject.tag = "Enemy";
        shot.rb = shot.gameObject.AddComponent<Rigidbody>();
        shot.gameObject.AddComponent<CapsuleCollider>().radius = 0.3f;
        shooting.bulletPrefab = Engine.Prefab(shot.gameObject);
        return Engine.Prefab(body);
    }

    static void Shop()
    {
        // The shop keeps no reference to the fader that Common returns.
        Common();
        var shop = Add<WeaponSelection>("WeaponSelection");
        shop.txt = Add<Text>("Selected");
        shop.txt2 = Add<Text>("Price 1");
        shop.txt3 = Add<Text>("Price 2");
        shop.txtUpgrade = Add<Text>("Upgrade");
        // The five weapon icons and five upgrade icons are empty prefabs, in the order of the
        // names listed here.
        shop.spriteArray = new[] { "Single", "Shotgun", "Laser", "Bomb", "DMR" }.Select(n => Engine.Prefab(Make(n + " icon"))).ToArray();
        shop.spriteUpgradeArray = new[] { "Dmg+", "Pew+", "Shtg+", "Lzr+", "DMR+" }.Select(n => Engine.Prefab(Make(n + " icon"))).ToArray();
        shop.SpritePos1 = Make("Slot 1").transform;
        shop.SpritePos2 = Make("Slot 2").transform;
        shop.SpritePos3 = Make("Slot 3").transform;
        // The balance Text and KontoStandShop sit on the same object.
        Make("Balance").AddComponent<Text>().gameObject.AddComponent<KontoStandShop>();
    }
}
