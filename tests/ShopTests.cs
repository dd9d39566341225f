/*
 * Checks shop purchases against the balance stored under KontostandGlobal and how bought upgrades
 * change later levels. Shop restarts the scene until its random upgrade slot offers the one asked
 * for, and PlayALevel runs Level 1 long enough for its bullet and weapon to store the damage and
 * reload values that upgrades build on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Game
{
    /// <summary>Enters the shop with a balance, until it offers the upgrade asked for.</summary>
    static WeaponSelection Shop(float balance, string upgrade = null)
    {
        PlayerPrefs.SetFloat("KontostandGlobal", balance);
        do Start("Shop_Remake2");
        while (upgrade != null && Find<WeaponSelection>().txtUpgrade.text != upgrade);
        return Find<WeaponSelection>();
    }

    /// <summary>A level's bullet and weapon publish their values (damage 50, delay 0.3).</summary>
    static void PlayALevel()
    {
        Start("Level 1");
        Engine.Touch(Finger());
        Engine.Run(0.5f);
        Assert.Equal(50, PlayerPrefs.GetInt("BulletDamageGlobal"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("BulletReloadGlobal"));
    }

    [Fact]
    public void BuyingAnOfferDeductsItsPriceStoresTheWeaponAndRerollsTheSlot()
    {
        var shop = Shop(500f);
        int item = Scenes.Get<int>(shop, "Randomnumber1");
        // The offer's index picks both its price and, after a step, the stored weapon name: index
        // 2 costs 200 and stores Drei.
        int price = new[] { 0, 100, 200, 100 }[item];
        var icon = shop.SpriteClone1;
        shop.Button1();
        Assert.True(Playing("kaching"));
        Assert.Equal(500f - price, PlayerPrefs.GetFloat("KontostandGlobal"));
        Engine.Step();
        Assert.Equal(new[] { "Eins", "Zwei", "Drei", "Vier" }[item], PlayerPrefs.GetString("AuswahlWaffe"));
        // The bought icon is destroyed and a new one takes the slot, whose text shows the price of
        // the newly rolled offer.
        Assert.True(icon == null && shop.SpriteClone1);
        Assert.Equal(new[] { "Free", "100", "200", "100" }[Scenes.Get<int>(shop, "Randomnumber1")], shop.txt2.text);
        Assert.Equal((500 - price).ToString(), Find<KontoStandShop>().GetComponent<Text>().text);
        Assert.Contains(shop.RandomSelectionUpgrade(), new[] { "Dmg+", "Pew+", "Shtg+", "Lzr+" });
        shop.ButtonZurück();
        Assert.True(Playing("theme1"));
        Engine.Step();
        Assert.Equal("LevelSelect", Active);
    }

    [Fact]
    public void ShortOfMoneyNothingIsDeductedAndTheSlotShowsRed()
    {
        var shop = Shop(10f);
        shop.Button2();
        shop.Button3();
        Engine.Step();
        // At a balance of 10 neither purchase goes through, and the tested slots show -$- in red.
        Assert.Equal(10f, PlayerPrefs.GetFloat("KontostandGlobal"));
        Assert.Equal("Eins", PlayerPrefs.GetString("AuswahlWaffe"));
        foreach (var slot in new[] { shop.txt3, shop.txtUpgrade })
        {
            Assert.Equal("-$-", slot.text);
            Assert.Equal(Color.red, slot.color);
        }
    }

    [Fact]
    public void DamageUpgradeMakesTheNextBulletHitHarder()
    {
        PlayALevel();
        foreach (float health in new[] { 40f, 30f })
        {
            Shop(200f, "Dmg+").Button3();
            // Dmg+ costs 150 of the 200; the enemy keeps 10 less health after each further
            // upgrade, so each one adds 10 to a bullet's damage.
            Assert.Equal(50f, PlayerPrefs.GetFloat("KontostandGlobal"));
            var enemy = Spawn(new Vector3(0f, 0f, 5f));
            Shot(Scenes.Bullet(), Vector3.zero);
            Engine.Run(0.5f);
            Assert.Equal(health, enemy.health);
        }
    }

    [Fact]
    public void FireRateUpgradesEachShortenTheNextLevelsDelay()
    {
        PlayALevel();
        float delay = 0.3f;
        foreach (var (upgrade, price) in new[] { ("Pew+", 50f), ("Shtg+", 25f), ("Lzr+", 100f) })
        {
            Shop(200f, upgrade).Button3();
            Assert.Equal(200f - price, PlayerPrefs.GetFloat("KontostandGlobal"));
            Start("Level 1");
            Engine.Step();
            // Prices are 50, 25 and 100, and each upgrade cuts the next level's delay by 0.05: 0.3
            // to 0.25, 0.2 and 0.15.
            Assert.Equal(delay -= 0.05f, Find<Weapon>().bulletDelay, 3);
        }
    }
}
