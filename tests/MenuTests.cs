/*
 * Drives the menu scenes: each test starts a scene by name, finds a component, calls its button
 * methods, then advances simulated time and checks the active scene, the sounds playing, which
 * children are shown and the values in PlayerPrefs. Loads that go through the fader land only
 * after about a second, so tests wait 1.1 or 1.2 seconds before checking the new scene, while a
 * direct load needs one step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void PlayFadesOutThenLoadsTheCharacterChoiceWithItsSound()
    {
        Start("Startmenu");
        Assert.True(Playing("theme1"));
        Find<MainMenu>().Play();
        Assert.True(Playing("Button_Sound"));
        // Half a second into the fade the old scene is still active, and by 1.1 seconds the
        // character choice has loaded.
        Engine.Run(0.5f);
        Assert.Equal("Startmenu", Active);
        Engine.Run(0.6f);
        Assert.Equal("ChaSel", Active);
    }

    [Fact]
    public void MenuPanelsOpenAndCloseWithTheirSounds()
    {
        Start("Startmenu");
        var menu = Find<MainMenu>();
        var mute = Find<MuteManager>();
        menu.SoundMenu();
        menu.CreditsMenu();
        // Both panels can be open at once, and each back method closes only its own panel.
        Assert.True(menu.OptionsMenu.activeSelf && menu.credits.activeSelf);
        mute.Back();
        Assert.False(menu.OptionsMenu.activeSelf);
        Assert.True(Playing("Back_Button_Sound"));
        mute.Back2();
        Assert.False(menu.credits.activeSelf);
    }

    [Fact]
    public void MuteIsStoredAndRestoredOnTheNextStart()
    {
        Start("Startmenu");
        Find<MuteManager>().MutePressed();
        Assert.True(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("Muted"));
        // Clearing the pause by hand makes the second start prove that the stored Muted value
        // restores it.
        AudioListener.pause = false;
        Start("Startmenu");
        Assert.True(AudioListener.pause);
        Find<MuteManager>().MutePressed();
        Assert.False(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("Muted"));
    }

    /// <summary>
    /// Active state of each direct child in order, showing which option is visible.
    /// </summary>
    static bool[] Shown(Component holder)
    {
        var shown = new bool[holder.transform.childCount];
        for (int i = 0; i < shown.Length; i++) shown[i] = holder.transform.GetChild(i).gameObject.activeSelf;
        return shown;
    }

    [Fact]
    public void CharacterChoiceWrapsAroundAndConfirmStoresItAndFades()
    {
        Start("ChaSel");
        var choice = Find<ChaSel>();
        Assert.Equal(new[] { true, false, false }, Shown(choice));
        // From the first option, left wraps to the last of the three and plays the back sound;
        // right from the last wraps to the first, and one more right lands on index 1, which
        // confirm stores.
        choice.ToggleLeft();
        Assert.Equal(new[] { false, false, true }, Shown(choice));
        Assert.True(Playing("Back_Button_Sound"));
        choice.ToggleRight();
        Assert.Equal(new[] { true, false, false }, Shown(choice));
        choice.ToggleRight();
        choice.ConfirmButton();
        Assert.Equal(1, PlayerPrefs.GetInt("CharacterSelected"));
        Engine.Run(1.1f);
        Assert.Equal("LevelSelect", Active);
    }

    [Fact]
    public void CharacterSelectionStartsAtTheStoredChoiceAndGoesBack()
    {
        PlayerPrefs.SetInt("CharacterSelected", 2);
        Start("CharacterSelection");
        var choice = Find<CharacterSelection>();
        Assert.Equal(new[] { false, false, true }, Shown(choice));
        choice.ToggleRight();
        Assert.Equal(new[] { true, false, false }, Shown(choice));
        choice.Back();
        Engine.Run(1.1f);
        Assert.Equal("Startmenu", Active);
    }

    [Fact]
    public void StatsPanelCyclesAndStoresTheShownStat()
    {
        Start("ChaSel");
        var stats = Find<ChaStats>();
        // Left from 0 wraps to 2, then right twice goes 2 to 0 to 1, the value stored as
        // StatsShown.
        stats.ToggleLeft();
        Assert.Equal(new[] { false, false, true }, Shown(stats));
        stats.ToggleRight();
        stats.ToggleRight();
        stats.ConfirmButton();
        Assert.Equal(1, PlayerPrefs.GetInt("StatsShown"));
    }

    static bool[] Open(LevelSelector selector) => System.Array.ConvertAll(selector.levelButtons, b => b.interactable);

    [Fact]
    public void LevelButtonsPastTheReachedLevelAreLocked()
    {
        Start("LevelSelect");
        // With no levelReached stored only the first button is open; storing 3 opens the first
        // three and keeps the fourth locked.
        Assert.Equal(new[] { true, false, false }, Open(Find<LevelSelector>())[..3]);
        PlayerPrefs.SetInt("levelReached", 3);
        Start("LevelSelect");
        Assert.Equal(new[] { true, true, true, false }, Open(Find<LevelSelector>())[..4]);
    }

    [Fact]
    public void LevelChoiceFadesToTheLevelAndBackToCharacterSelection()
    {
        Start("LevelSelect");
        Find<LevelSelector>().Select("Level 1");
        Assert.True(Playing("Button_Sound"));
        Engine.Run(1.1f);
        Assert.Equal("Level 1", Active);
        Start("LevelSelect");
        Find<LevelSelector>().Back();
        Engine.Run(1.1f);
        Assert.Equal("CharacterSelection", Active);
    }

    [Fact]
    public void TheChosenShipIsSpawnedAtTheSpawnPoint()
    {
        Start("ChaSel");
        var choice = Find<ChaSel>();
        choice.ToggleRight();
        choice.ToggleRight();
        choice.ConfirmButton();
        Engine.Run(1.1f);
        Find<LevelSelector>().Select("Level 1");
        Engine.Run(1.2f);
        var load = Find<LoadCharacter>();
        var ship = Find<Weapon>().gameObject;
        Assert.Equal("Hornet", ship.name);
        Assert.NotNull(ship.GetComponent<AccelerometerHornet>());
        // The ship must be an instance rather than the prefab itself; positions are compared as
        // ToString text, so they only need to match to the printed precision.
        Assert.NotSame(load.characterPrefabs[2], ship);
        Assert.Equal(load.spawnPoint.position.ToString(), ship.transform.position.ToString());
    }

    [Fact]
    public void LevelLabelShowsTheChosenLevel()
    {
        Start("LevelSelect");
        Find<LevelSelector>().Select("Level 3");
        Engine.Run(1.2f);
        Assert.Equal("Level 3", Active);
        Assert.Equal("Level 3", Find<Gameplay>().levelName.text);
    }

    [Fact]
    public void SceneFadesInFromBlackAndFadesOutBeforeLoading()
    {
        Start("Startmenu");
        var fader = Find<SceneFader>();
        // The fader starts nearly opaque and is clear after one second; halfway through a fade out
        // its alpha lies near 0.5, so the fade runs about evenly over a second.
        Assert.True(fader.img.color.a > 0.9f);
        Engine.Run(1f);
        Assert.Equal(0f, fader.img.color.a);
        fader.FadeTo("LevelSelect");
        Engine.Run(0.5f);
        Assert.InRange(fader.img.color.a, 0.4f, 0.6f);
        Engine.Run(0.6f);
        Assert.Equal("LevelSelect", Active);
    }

    [Fact]
    public void SoundBoardPlaysByNameAndOneManagerLivesAcrossLoads()
    {
        Start("Startmenu");
        var first = AudioManager.instance;
        first.Play("cave");
        first.PauseSound("cave");
        Assert.False(Playing("cave"));
        first.UnpauseSound("cave");
        Assert.True(Playing("cave"));
        first.StopSound("cave");
        Assert.False(Playing("cave"));

        AudioManager second = null;
        // A scene that brings its own AudioManager keeps the first: the newcomer is destroyed
        // within a step, so it compares equal to null, while the first and its music carry on.
        Scene("Second", () => second = Scenes.Add<AudioManager>("AudioManager"));
        Engine.Step();
        Assert.True(second == null);
        Assert.True(first && AudioManager.instance == first);
        Assert.True(Playing("theme1"));
    }

    [Fact]
    public void DirectSceneChangeAndShopEntrySwapTheMusic()
    {
        Start("Startmenu");
        // A direct load swaps theme1 for cave and door_ring at once and changes scene after one
        // step, with no fade.
        Object.FindObjectOfType<ChangeScene>().LoadScene("ChaSel");
        Assert.False(Playing("theme1"));
        Assert.True(Playing("cave") && Playing("door_ring"));
        Engine.Step();
        Assert.Equal("ChaSel", Active);

        Start("LevelSelect");
        AudioManager.instance.Play("gametrack");
        AudioManager.instance.StopSound("cave");
        // Entering the shop stops gametrack and starts cave even though cave was stopped just
        // before.
        Find<LoadShop>().LoadingShop();
        Assert.False(Playing("gametrack"));
        Assert.True(Playing("cave"));
        Engine.Run(1.1f);
        Assert.Equal("Shop_Remake2", Active);
    }

    [Fact]
    public void PassRaisesTheUnlockedLevelsOnly()
    {
        Start("Level 1");
        var unlock = Scenes.Add<LevelUnlock>("Unlock");
        unlock.Pass();
        // Pass from Level 1 stores 4, but a higher stored value such as 9 is left unchanged.
        Assert.Equal(4, PlayerPrefs.GetInt("levelsUnlocked"));
        PlayerPrefs.SetInt("levelsUnlocked", 9);
        unlock.Pass();
        Assert.Equal(9, PlayerPrefs.GetInt("levelsUnlocked"));
    }

    [Fact]
    public void InGameMenuFreezesTimeWhileOpenAndGoesBackToTheMenu()
    {
        ingameMenu menu = null;
        // The pause scene is built by hand, giving the menu a fader and an options object that
        // starts hidden.
        Scene("Paused", () =>
        {
            menu = Scenes.Add<ingameMenu>("IngameMenu");
            menu.sceneFader = Scenes.Common();
            menu.ingameOptionsMenu = Scenes.Make("Options");
            menu.ingameOptionsMenu.SetActive(false);
        });
        // Opening the menu sets the time scale to 0 and closing it restores 1, each checked after
        // one step.
        menu.ToggleMenu();
        Engine.Step();
        Assert.Equal(0f, Time.timeScale);
        menu.ToggleMenuOff();
        Engine.Step();
        Assert.Equal(1f, Time.timeScale);
        menu.backToMenu();
        Engine.Run(1.1f);
        Assert.Equal("Startmenu", Active);
    }
}
