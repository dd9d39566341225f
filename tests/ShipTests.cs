/*
 * Flies each of the three ships and exercises weapons and projectiles, either in Level 1 or on
 * objects built by hand. Fly stores a character choice, starts the level and steps once so the
 * chosen ship exists; Armed assembles a bare Weapon whose bullet prefab is counted, so tests can
 * check how many bullets a shot creates. Touch and tilt input go through Engine, and time is
 * advanced in fixed amounts before each check.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShipTests : Game
{
    /// <summary>
    /// Returns the first MonoBehaviour on the object holding the Weapon, which the tests use as
    /// that ship's controller.
    /// </summary>
    static MonoBehaviour Fly(int choice)
    {
        PlayerPrefs.SetInt("CharacterSelected", choice);
        Start("Level 1");
        Engine.Step();
        return Find<Weapon>().GetComponent<MonoBehaviour>();
    }

    [Theory, InlineData(0), InlineData(1), InlineData(2)]
    public void ShipFollowsTheFingerStaysOnScreenAndBanks(int choice)
    {
        var ship = Fly(choice).transform;
        Engine.Touch(Finger(50f, 25f));
        Engine.Step();
        Assert.Equal("(1.0, 0.0, -7.5)", ship.position.ToString());
        Assert.Equal(1f, Time.timeScale);
        // A held finger moves the ship to x 4.5 within half a second and banks it; moving the
        // other way banks it the opposite way.
        Engine.Touch(Finger(20f));
        Engine.Run(0.5f);
        Assert.Equal(4.5f, ship.position.x, 3);
        Assert.True(ship.rotation.x > 0.05f);
        Engine.Touch(Finger(-20f));
        Engine.Run(0.5f);
        Assert.True(ship.rotation.x < -0.05f);
        Engine.Touch();
        Engine.Step();
        // With no finger on the screen the game runs at half speed.
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Theory, InlineData(0), InlineData(1), InlineData(2)]
    public void EnemyContactCostsAHeartAndDeathKeepsATenthOfTheBalance(int choice)
    {
        PlayerPrefs.SetFloat("KontostandGlobal", 257f);
        // dynamic reaches health, hearts and Damage on whichever controller class the chosen ship
        // carries.
        dynamic controller = Fly(choice);
        Image[] hearts = controller.hearts;
        var enemy = Spawn(controller.transform.position);
        Engine.Step();
        Engine.Step();
        // Touching the enemy destroys it and leaves health at 2: the second heart stays full and
        // the third shows the empty container sprite.
        Assert.True(enemy == null);
        Assert.Equal(2, (int)controller.health);
        Assert.True(Playing("Damage"));
        Assert.Same(controller.fullHeart, hearts[1].sprite);
        Assert.Same(controller.HealthContainer, hearts[2].sprite);
        controller.Damage();
        controller.Damage();
        // Two more hits kill the ship: a tenth of 257 is 25.7 and 25 is kept, and the weapon
        // choice resets to Eins.
        Assert.Equal(25f, PlayerPrefs.GetFloat("KontostandGlobal"));
        Assert.Equal("Eins", PlayerPrefs.GetString("AuswahlWaffe"));
        Assert.True(Playing("theme1"));
        Engine.Step();
        Assert.Equal("Startmenu", Active);
    }

    [Theory, InlineData(0), InlineData(1), InlineData(2)]
    public void CalibrationStoresTheRestingTiltAndResumes(int choice)
    {
        var controller = Fly(choice);
        Time.timeScale = 0f;
        Engine.Tilt(new Vector3(0.1f, 0.2f, 0.3f));
        ((dynamic)controller).FirstCalibrate();
        Assert.Equal("(0.1, 0.2, 0.3)", Scenes.Get<Vector3>(controller, "calibratedtilt").ToString());
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Scenes.Get<GameObject>(controller, "Calibtn").activeSelf);
    }

    [Fact]
    public void TiltTurnsTheShipAndTheDeadZoneLevelsIt()
    {
        var ship = Scenes.Add<Rotation_Movement>("Ship").transform;
        Engine.Tilt(new Vector3(0.5f, 0f, 0f));
        Engine.Run(1f);
        Assert.Equal(0.196f, ship.rotation.x, 2);
        Assert.Equal(0.981f, ship.rotation.y, 2);
        // A tilt of 0.1 falls inside the dead zone and brings the rotation back to x 0 and y 1.
        Engine.Tilt(new Vector3(0.1f, -0.1f, 0f));
        Engine.Run(1f);
        Assert.Equal(0f, ship.rotation.x, 2);
        Assert.Equal(1f, ship.rotation.y, 2);
    }

    static Weapon Armed()
    {
        var weapon = Scenes.Add<Weapon>("Weapon");
        weapon.firePoint = Scenes.Make("FirePoint", weapon.transform).transform;
        // Pitching the fire point 90 degrees about x turns its up axis toward +z, where the laser
        // test places its enemies.
        weapon.firePoint.rotation = Quaternion.Euler(90f, 0f, 0f);
        weapon.bulletPrefab = Counted(Scenes.Bullet());
        weapon.laserPrefab = Scenes.LaserBeam();
        weapon.impactEffectBurning = Engine.Prefab(Scenes.Make("Impact"));
        return weapon;
    }

    [Theory]
    [InlineData("Eins", 1)]
    [InlineData("Zwei", 10)]
    [InlineData("Vier", 13)]
    [InlineData("Fünf", 0)]
    [InlineData(null, 1)]
    public void WeaponFiresTheStoredChoiceEveryDelay(string choice, int perShot)
    {
        if (choice != null) PlayerPrefs.SetString("AuswahlWaffe", choice);
        Armed();
        Engine.Run(0.2f);
        // Nothing is fired in the first 0.2 seconds; by 0.4 seconds one shot has made its choice's
        // bullet count, such as 10 for Zwei, none for Fünf and one when nothing is stored.
        Assert.Equal(0, Counter.made);
        Engine.Run(0.2f);
        Assert.Equal(perShot, Counter.made);
    }

    [Fact]
    public void LaserRayDamagesOnlyTheFirstEnemyAhead()
    {
        PlayerPrefs.SetString("AuswahlWaffe", "Drei");
        Armed();
        var first = Spawn(new Vector3(0f, 0f, 5f), 250f);
        var second = Spawn(new Vector3(0f, 0f, 8f), 250f);
        Engine.Run(0.7f);
        // Over 0.7 seconds the ray takes 200 of the first enemy's 250 health and none from the
        // enemy behind it.
        Assert.Equal(50f, first.health);
        Assert.Equal(250f, second.health);
    }

    [Fact]
    public void BulletKillsTheEnemyItEntersAndRaisesTheKillStreak()
    {
        var enemy = Spawn(new Vector3(0f, 0f, 5f), 50f);
        var bullet = Shot(Scenes.Bullet(), Vector3.zero);
        Engine.Run(0.5f);
        Assert.True(enemy == null);
        Assert.True(bullet == null);
        Assert.Equal(1, PlayerPrefs.GetInt("Killstreak"));
    }

    [Fact]
    public void LaserBeamHurtsEveryEnemyItEntersAndStays()
    {
        var beam = Shot(Fly(0).GetComponent<Weapon>().laserPrefab, new Vector3(4f, 0f, 0f));
        var a = Spawn(new Vector3(4f, 0f, 1f));
        var b = Spawn(new Vector3(4f, 0f, -1f));
        Engine.Step();
        // Enemies on either side of the beam both die in one step, while the beam itself survives.
        Assert.True(a == null && b == null);
        Assert.True(beam);
    }

    [Fact]
    public void BossBulletFliesDownAndExpires()
    {
        var prefab = Scenes.Boss(Scenes.Coin()).GetComponent<BossShooting>().bulletPrefab;
        var shot = Shot(prefab, Vector3.zero);
        Engine.Run(1f);
        // After one second the bullet sits near z -10, and it is gone before 1.6 seconds.
        Assert.Equal(-10f, shot.transform.position.z, 1);
        Engine.Run(0.6f);
        Assert.True(shot == null);
    }

    [Fact]
    public void BombSpawnsOneBulletFan()
    {
        var bomb = Scenes.Add<Bombexplosion>("Bomb");
        bomb.firePoint = Scenes.Make("FirePoint").transform;
        bomb.bulletPrefab = Counted(Scenes.Bullet());
        Engine.Step();
        // The bomb makes its 13 bullets on the first step and none on the next.
        Assert.Equal(13, Counter.made);
        Engine.Step();
        Assert.Equal(13, Counter.made);
    }
}
