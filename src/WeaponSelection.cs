/*
 * Runs the weapon shop. Start loads the saved balance and damage, then ButtonStartup fills two
 * item slots and one upgrade slot with random offers, each shown as a label plus a sprite. Button1
 * and Button2 buy the item in their slot, record the chosen weapon index and reroll that slot.
 * Button3 buys the upgrade, raising the stored damage or shortening the stored fire delay. Each
 * purchase checks and lowers a local balance and saves it to "KontostandGlobal", and Update writes
 * the current weapon name to "AuswahlWaffe" every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class WeaponSelection : MonoBehaviour


{
    private int newBulletDamage;
    /// <summary>
    /// Copy of "KontostandGlobal", read once in Start. Each purchase writes it back whole, so any
    /// change other code makes to the saved value while the shop is open is overwritten.
    /// </summary>
    private float Kontostand = 0;
    /// <summary>
    /// Index of the offer in slot one, shared by ButtonStartup, Button1 and NeuesZufallsitem1. The
    /// same index picks the label in RandomItems and the sprite in spriteArray, so the two arrays
    /// must stay in the same order.
    /// </summary>
    private int Randomnumber1;
    private int Randomnumber2;
    /// <summary>
    /// Index into RandomUpgrades and spriteUpgradeArray for slot three. Button3 maps 0 to damage
    /// and 1 to 4 to fire-rate upgrades with their own prices, and nothing rerolls it after a
    /// purchase.
    /// </summary>
    private int Randomnumber3;

               /// <summary>
               /// Prices are public, so values set on the component replace these defaults. The
               /// price labels in RandomItems are fixed text and do not follow them.
               /// </summary>
               public int EinzelschussKauf = 0;
    public int ShotgunKauf  = 100;
    public int LaserKauf  = 200;
    public int BombKauf = 100;
    public int DMRKauf = 150;
    public int DamageKauf = 150;
    public int FeuerrateEinzelschussKauf = 50;
    public int FeuerrateShotgunKauf = 25;
    public int FeuerrateLaserKauf = 100;
    public int FeuerrateDMRKauf = 25;
    public int BulletDamageUpgrade = 10;
    public float FeuerrateUpgrade = 0.05f;

    public GameObject[] spriteArray;
    public GameObject[] spriteUpgradeArray;

    public Transform SpritePos1;
    public Transform SpritePos2;
    public Transform SpritePos3;

    public GameObject SpriteClone1;
    public GameObject SpriteClone2;
    public GameObject SpriteClone3;

    Color zm1;
    Color zm2;
    Color zm3;

    string ZufallsUpgradeAuswahl;
    string ZufallsItemAuswahl;

    /// <summary>
    /// Index 0 is the free single shot, and 1 to 3 are shotgun, laser and bomb as Button1 and
    /// Button2 read them. Example: index 2 shows "200" and costs LaserKauf.
    /// </summary>
    string[] RandomItems = new string[] { "Free", "100", "200", "100", "150" };
    string[] RandomUpgrades = new string[] { "Dmg+", "Pew+", "Shtg+", "Lzr+","DMR+" };
    /// <summary>
    /// Weapon names saved under "AuswahlWaffe". SpielerAuswahlI picks one, and the buttons here
    /// only set indices 0 to 3.
    /// </summary>
    string[] SpielerAuswahl = new string[] { "Eins", "Zwei", "Drei", "Vier", "Fünf", "Sechs", "Sieben", "Acht" };
    public Text txt;
    public Text txt2;
    public Text txt3;
    public Text txtUpgrade;

    /// <summary>
    /// Starts at 0 on every load, so the first Update saves "Eins" again until a purchase here sets
    /// another index.
    /// </summary>
    int SpielerAuswahlI = 0;
 
    


    private void Start()
    {
        // An upgraded damage bought before goes on from there; else the bullet's base damage.
        newBulletDamage = PlayerPrefs.GetInt("newBulletDamageGlobal", PlayerPrefs.GetInt("BulletDamageGlobal"));
        Kontostand = PlayerPrefs.GetFloat("KontostandGlobal");

        ButtonStartup();
    }

    /// <summary>
    /// Range with int bounds excludes the upper bound, so the item slots draw 1, 2 or 3 and never
    /// the free entry, while the upgrade slot draws 0 to 3. Each sprite is spawned as a child of
    /// its slot's Transform.
    /// </summary>
    private void ButtonStartup()
    {
        Randomnumber1 = UnityEngine.Random.Range(1, 4);     //Items
        txt2.text = RandomItems[Randomnumber1];
        SpriteClone1 = Instantiate(spriteArray[Randomnumber1], SpritePos1);

        Randomnumber2 = UnityEngine.Random.Range(1, 4);     //Items
        txt3.text = RandomItems[Randomnumber2];
        SpriteClone2 = Instantiate(spriteArray[Randomnumber2], SpritePos2);

        Randomnumber3 = UnityEngine.Random.Range(0, 4);     //Upgrades
        txtUpgrade.text = RandomUpgrades[Randomnumber3]; 
        SpriteClone3 = Instantiate(spriteUpgradeArray[Randomnumber3], SpritePos3); 
    }

    void Update()
    {
        SetName();
    }

    public string RandomSelectionItem()
    {
        // Draws 0, 1 or 2, so only "Free", "100" or "200" can be returned.
        int randomIndex = UnityEngine.Random.Range(0, 3);
        string RandomItem = RandomItems[randomIndex];
        Debug.Log(RandomItem);
        return RandomItem;
    }

    public string RandomSelectionUpgrade()
    {
        int randomIndex = UnityEngine.Random.Range(0, 4);
        return RandomUpgrades[randomIndex];

    }

    public void Upgrades01()
    {
        RandomSelectionUpgrade();

    }








    public void Button0()
    {
        // With the default price of 0, this passes for any balance of 0 or more and saves the
        // balance unchanged.
        if (Kontostand >= 0)
        {
            SpielerAuswahlI = 0;
            Kontostand = Kontostand - EinzelschussKauf;
            PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);
            txt.text = "Free";
        }
    }

    public void Button1()
    {
        // The sound plays before the price check, so failed attempts play it too.
        FindObjectOfType<AudioManager>().Play("kaching");

        // Picks weapon and price by the slot's current index. Example: with a balance of 250 and
        // index 2, LaserKauf 200 is paid, 50 is saved, SpielerAuswahlI becomes 2 and the slot is
        // rerolled.
        if (Randomnumber1 == 1)
        {
            if (Kontostand >= ShotgunKauf)
            {
                SpielerAuswahlI = 1;
                Kontostand = Kontostand - ShotgunKauf;
                PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);

                // The old sprite is destroyed before NeuesZufallsitem1 changes Randomnumber1, and
                // the new one is spawned from the new index, so the picture follows the new label.
                Destroy(SpriteClone1);

                txt2.text = NeuesZufallsitem1();
                SpriteClone1 = Instantiate(spriteArray[Randomnumber1], SpritePos1);
                Debug.Log("Gekauft: Shotgun");
            }
            else
            {
                // On a failed purchase the label turns red and shows "-$-" in place of the price.
                // Randomnumber1 is kept, so the same offer can be bought once the balance allows.
                txt2.color = Color.red;
                zm1 = txt3.color;
                zm1.a = 75;
                txt2.text = "-$-";
            }
        }
        else if (Randomnumber1 == 2)
        {
            if (Kontostand >= LaserKauf)
            {
                SpielerAuswahlI = 2;
                Kontostand = Kontostand - LaserKauf;
                PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);

                Destroy(SpriteClone1);

                txt2.text = NeuesZufallsitem1();
                SpriteClone1 = Instantiate(spriteArray[Randomnumber1], SpritePos1);
                Debug.Log("Gekauft: Laser");
            }
            else if (Kontostand < LaserKauf)
            {
                txt2.color = Color.red;
                zm1 = txt3.color;
                zm1.a = 75;
                txt2.text = "-$-";
            }
        }
        else if (Randomnumber1 == 3)
        {
            if (Kontostand >= BombKauf)
            {
                SpielerAuswahlI = 3;
                Kontostand = Kontostand - BombKauf;
                PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);

                Destroy(SpriteClone1);
                txt2.text = NeuesZufallsitem1();
                SpriteClone1 = Instantiate(spriteArray[Randomnumber1], SpritePos1);
                Debug.Log("Gekauft: Bomb");
            }
            else
            {
                txt2.color = Color.red;
                zm1 = txt3.color;
                zm1.a = 75;
                txt2.text = "-$-";
            }
        }
        
   
    }

    private string NeuesZufallsitem1()
    {
        // Draws 1 to 3 like ButtonStartup and stores the index in Randomnumber1 before returning
        // its label, so the caller must spawn the sprite afterwards.
        int randomIndex = UnityEngine.Random.Range(1, 4);

        Randomnumber1 = randomIndex;

        return RandomItems[randomIndex];
    }

    private string NeuesZufallsitem2()
    {

        int randomIndex = UnityEngine.Random.Range(1, 4);

        Randomnumber2 = randomIndex;

        return RandomItems[randomIndex];
    }






    /// <summary>
    /// Mirrors Button1 for slot two, using Randomnumber2, txt3, SpriteClone2 and SpritePos2. Both
    /// slots set the same SpielerAuswahlI, so the last purchase in either slot decides the saved
    /// weapon.
    /// </summary>
    public void Button2()
    {
        FindObjectOfType<AudioManager>().Play("kaching");

        if (Randomnumber2 == 1)
        {
            if (Kontostand >= ShotgunKauf)
            {
                SpielerAuswahlI = 1;
                Kontostand = Kontostand - ShotgunKauf;
                PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);

                Destroy(SpriteClone2);
                txt3.text = NeuesZufallsitem2();
                SpriteClone2 = Instantiate(spriteArray[Randomnumber2], SpritePos2);
            
            }
            else
            {
                txt3.color = Color.red;
                zm2 = txt3.color;
                zm2.a = 75;
                txt3.text = "-$-";
            }
        }
        else if (Randomnumber2 == 2)
        {
            if (Kontostand >= LaserKauf)
            {
                SpielerAuswahlI = 2;
                Kontostand = Kontostand - LaserKauf;
                PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);

               Destroy(SpriteClone2);

                txt3.text = NeuesZufallsitem2();
                SpriteClone2 = Instantiate(spriteArray[Randomnumber2], SpritePos2);
             
            }
            else if (Kontostand < LaserKauf)
            {
                txt3.color = Color.red;
                zm2 = txt3.color;
                zm2.a = 75;
                txt3.text = "-$-";
            }
        }
        else if (Randomnumber2 == 3)
        {
            if (Kontostand >= BombKauf)
            {
                SpielerAuswahlI = 3;
                Kontostand = Kontostand - BombKauf;
                PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);

                Destroy(SpriteClone2);
                txt3.text = NeuesZufallsitem2();
                SpriteClone2 = Instantiate(spriteArray[Randomnumber2], SpritePos2);
               
            }
            else
            {
                txt3.color = Color.red;
                zm2 = txt3.color;
                zm2.a = 75;
                txt3.text = "-$-";
            }
        }
    }







    /// <summary>
    /// Index 0 buys damage, while 1 to 4 all buy the same fire-delay cut and differ only in price.
    /// The offer stays the same after a purchase, so it can be bought again while the balance
    /// lasts.
    /// </summary>
    public void Button3()
    {
        FindObjectOfType<AudioManager>().Play("kaching");

        if (Randomnumber3 == 0)
        {
            if (Kontostand >= DamageKauf)
            {
                UpgradeBulletDamage();
                Kontostand = Kontostand - DamageKauf;
                PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);
            }
            else
            {
                txtUpgrade.color = Color.red;
                zm3 = txt3.color;
                zm3.a = 75;
                txtUpgrade.text = "-$-";
            }
        }
        else if (Randomnumber3 == 1)
        {
            if (Kontostand >= FeuerrateEinzelschussKauf)
            {
                UpgradeFeuerrate();
                Kontostand = Kontostand - FeuerrateEinzelschussKauf;
                PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);

            }
            else
            {
                txtUpgrade.color = Color.red;
                zm3 = txt3.color;
                zm3.a = 75;
                txtUpgrade.text = "-$-";
            }
        }
        else if (Randomnumber3 == 2)
        {
            if (Kontostand >= FeuerrateShotgunKauf)
            {
                UpgradeFeuerrate();
                Kontostand = Kontostand - FeuerrateShotgunKauf;
                PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);
            }
            else
            {
                txtUpgrade.color = Color.red;
                zm3 = txt3.color;
                zm3.a = 75;
                txtUpgrade.text = "-$-";
            }
        }
        else if (Randomnumber3 == 3)
        {
            if (Kontostand >= FeuerrateLaserKauf)
            {
                UpgradeFeuerrate();
                Kontostand = Kontostand - FeuerrateLaserKauf;
                PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);
            }
            else
            {
                txtUpgrade.color = Color.red;
                zm3 = txt3.color;
                zm3.a = 75;
                txtUpgrade.text = "-$-";
            }
        }
        else if (Randomnumber3 == 4)
        {
            if (Kontostand >= FeuerrateDMRKauf)
            {
                UpgradeFeuerrate();
                Kontostand = Kontostand - FeuerrateDMRKauf;
                PlayerPrefs.SetFloat("KontostandGlobal", Kontostand);
            }
            else
            {
                txtUpgrade.color = Color.red;
                zm3 = txt3.color;
                zm3.a = 75;
                txtUpgrade.text = "-$-";
            }
        }
    }

    /// <summary>
    /// Adds BulletDamageUpgrade to the running value, so repeated purchases stack. Example: a base
    /// of 20 gives 30, then 40.
    /// </summary>
    private void UpgradeBulletDamage()
    {
     
        FindObjectOfType<AudioManager>().Play("kaching");

        newBulletDamage = (newBulletDamage + BulletDamageUpgrade);
        // Stored under "newBulletDamageGlobal", the int that Bullet and the next Start read.
        PlayerPrefs.SetInt("newBulletDamageGlobal", newBulletDamage);
        Debug.Log(newBulletDamage);

    }

    /// <summary>
    /// Each call lowers the stored delay by FeuerrateUpgrade, and no lower bound is applied here.
    /// Example: 0.5 becomes 0.45, then 0.4.
    /// </summary>
    private void UpgradeFeuerrate()
    {
        // Shortens the delay bought before, else the one Weapon publishes; Weapon fires at the
        // stored delay.
        PlayerPrefs.SetFloat("newBulletReloadGlobal", PlayerPrefs.GetFloat("newBulletReloadGlobal", PlayerPrefs.GetFloat("BulletReloadGlobal")) - FeuerrateUpgrade);
    }






    /// <summary>
    /// Loads "LevelSelect" directly, without SceneFader, after switching the music from "cave" to
    /// "theme1".
    /// </summary>
    public void ButtonZurück()
    {
        FindObjectOfType<AudioManager>().Play("Back_Button_Sound");
        FindObjectOfType<AudioManager>().StopSound("cave");
        FindObjectOfType<AudioManager>().Play("theme1");
        SceneManager.LoadScene("LevelSelect");
    }

    protected void SetName()
    {
       

        PlayerPrefs.SetString("AuswahlWaffe", SpielerAuswahl[SpielerAuswahlI]);
    }
   
  
   
}
