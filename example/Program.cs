// Starts the game as the engine would: registers the scenes, loads "Startmenu" and plays one run,
// calling the handlers that a player's clicks call and moving a finger over the screen.
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using System.Linq;

// Runs one scripted playthrough with a seeded Random (the first argument, or 3), so the same seed
// gives the same run. Each step calls a script's handler and then advances frames with Engine.Run,
// because the effects of a click, such as a scene load at the end of a frame, only appear as
// frames pass. After each scene change the script objects are found again with FindObjectOfType,
// because loading destroys the previous scene's objects. Say prints the active scene's name with
// state read from those objects and from PlayerPrefs.
Random.InitState(args.Length > 0 ? int.Parse(args[0]) : 3);
Scenes.Register();
Engine.Load("Startmenu");
Engine.Run(1f);
Say($"start menu, theme1 playing: {Playing("theme1")}; Play");
Object.FindObjectOfType<MainMenu>().Play();
Engine.Run(1.5f);

Say("character choice: ToggleRight, ConfirmButton");
var characters = Object.FindObjectOfType<ChaSel>();
characters.ToggleRight();
characters.ConfirmButton();
Engine.Run(1.5f);

Say("level choice: Select(\"Level 1\")");
Object.FindObjectOfType<LevelSelector>().Select("Level 1");
Engine.Run(1.2f);
var ship = Object.FindObjectOfType<Weapon>().gameObject;
Say($"{ship.name} spawned at {ship.transform.position}; flying with a moving finger");
var spawner = Object.FindObjectOfType<Spawner>().transform;
// 3050 frames of 0.02 s each come to 61 s of game time.
for (int frame = 0; frame < 3050; frame++)
{
    // The finger drags the ship under a falling coin, else under the lowest enemy on screen ahead.
    var target = (Component)Object.FindObjectOfType<DropScript>() ?? Enemies(spawner)
        .Where(e => Mathf.Abs(e.transform.position.x) < 4.5f && e.transform.position.z > ship.transform.position.z + 1f)
        .OrderBy(e => e.transform.position.z).FirstOrDefault();
    // The drag is the sideways gap divided by the frame time, clamped to ±8. A target 0.1 to the
    // right gives 0.1 / 0.02 = 5, a target 1 to the right gives 50, which is capped at 8, and no
    // target gives 0.
    float drag = target == null ? 0f : System.Math.Clamp((target.transform.position.x - ship.transform.position.x) / 0.02f, -8f, 8f);
    Engine.Touch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(drag, 0f) });
    Engine.Step(0.02f);
    // This fires every 500 frames, which is every 10 s; at frame 499, (499 + 1) / 50 gives 10.
    if (frame % 500 == 499)
        Say($"{(frame + 1) / 50}s flown, ship at {ship.transform.position}, {Enemies(spawner).Count()} enemies alive, Killstreak {PlayerPrefs.GetInt("Killstreak")}, balance {PlayerPrefs.GetFloat("KontostandGlobal")}");
}
// With no arguments the touches become an empty array, so the finger is lifted.
Engine.Touch();
Engine.Run(1f);
Say($"victory text shown: {Object.FindObjectOfType<GameControler>().VictoryText.activeSelf}, ship at {ship.transform.position}");
Engine.Run(4.5f);
Say($"end screen shown: {Object.FindObjectOfType<GameControler>().Endscreen.activeSelf}; Continue");
Object.FindObjectOfType<GameControler>().ContButton();
Engine.Run(1.5f);

Say("shop: LoadingShop");
Object.FindObjectOfType<LoadShop>().LoadingShop();
Engine.Run(1.5f);
var shop = Object.FindObjectOfType<WeaponSelection>();
Say($"offers: {shop.txt2.text} | {shop.txt3.text} | upgrade {shop.txtUpgrade.text}; balance {PlayerPrefs.GetFloat("KontostandGlobal")}; buying offer 1 and the upgrade");
shop.Button1();
shop.Button3();
Engine.Run(0.5f);
Say($"offers now: {shop.txt2.text} | {shop.txt3.text} | upgrade {shop.txtUpgrade.text}; balance {PlayerPrefs.GetFloat("KontostandGlobal")}; back");
shop.ButtonZurück();
Engine.Run(1f);

Say($"stored progress: levelReached {PlayerPrefs.GetInt("levelReached")}, KontostandGlobal {PlayerPrefs.GetFloat("KontostandGlobal")}, " +
    $"Killstreak {PlayerPrefs.GetInt("Killstreak")}, AuswahlWaffe {PlayerPrefs.GetString("AuswahlWaffe")}, CharacterSelected {PlayerPrefs.GetInt("CharacterSelected")}");

// This walks every descendant of parent depth first, listing a child's own descendants before the
// child. The `&& e` check uses Unity's Object-to-bool test to drop components that are already
// destroyed.
IEnumerable<Enemy> Enemies(Transform parent) => Enumerable.Range(0, parent.childCount).Select(parent.GetChild)
    .SelectMany(child => Enemies(child).Concat(child.GetComponent<Enemy>() is Enemy e && e ? new[] { e } : new Enemy[0]));
void Say(string step) => System.Console.WriteLine($"== [{SceneManager.GetActiveScene().name}] {step}");
// A name missing from sounds makes Array.Find return null, and reading .source then throws.
bool Playing(string sound) => System.Array.Find(AudioManager.instance.sounds, s => s.name == sound).source.isPlaying;
