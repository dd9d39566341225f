/*
 * Base for the xUnit test classes. Its constructor, run before each test, resets the stub engine,
 * zeroes the Counter, reseeds Random with 1 and registers the game's scenes. Its static helpers
 * load scenes, find objects, read sound state and build enemies, coins and shots. Parallel runs
 * are off because the engine, Counter.made and PlayerPrefs are static and shared by every test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Counts the copies made of the object it sits on.</summary>
public class Counter : MonoBehaviour
{
    public static int made;
    void Awake() => made++;
}

/// <summary>Each test starts from a fresh engine with the game's scenes registered.</summary>
public abstract class Game
{
    protected Game()
    {
        Engine.Reset();
        Counter.made = 0;
        UnityEngine.Random.InitState(1);
        Scenes.Register();
    }

    protected static void Start(string scene)
    {
        Engine.Load(scene);
        Engine.Step();
    }

    protected static void Scene(string name, Action build)
    {
        Engine.AddScene(name, build);
        Start(name);
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static string Active => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Throws if no sound has that name, since Array.Find then returns null.
    /// </summary>
    protected static bool Playing(string sound) => Array.Find(AudioManager.instance.sounds, s => s.name == sound).source.isPlaying;
    protected static Touch Finger(float dx = 0f, float dy = 0f) => new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(dx, dy) };

    protected static GameObject Counted(GameObject prefab)
    {
        prefab.AddComponent<Counter>();
        return prefab;
    }

    /// <summary>
    /// Health and setup are applied to the prefab before Instantiate, so the copy starts with them.
    /// </summary>
    protected static Enemy Spawn(Vector3 at, float health = 100f, Action<Enemy> setup = null) =>
        Object.Instantiate(Scenes.Enemy("Enemy", Scenes.Coin(), e => { e.health = health; setup?.Invoke(e); }), at, Quaternion.identity).GetComponent<Enemy>();

    protected static GameObject Shot(GameObject prefab, Vector3 at) => Object.Instantiate(prefab, at, Quaternion.Euler(90f, 0f, 0f));
}
