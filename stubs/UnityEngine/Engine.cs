// Stands in for the game engine: the host's calls (scenes, prefabs, frames, device input) and the
// frame loop that sends the scripts Awake, Start, Update and OnTriggerEnter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; public float until; public bool realtime, done; }
        class Repeat { public MonoBehaviour owner; public MethodInfo method; public float next, rate; }

        internal static readonly List<Component> components = new List<Component>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Repeat> repeats = new List<Repeat>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static Scene activeScene;
        internal static string pendingScene;
        static int frame;
        static float realtime;

        /// <summary>Registers a scene in build order with the method that builds its objects.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Loads a scene at once, as the engine loads the first scene.</summary>
        public static void Load(string name)
        {
            SceneManager.LoadScene(name);
            LoadPending();
        }

        /// <summary>Keeps an object out of the scene: no messages, kept across loads, only copied.</summary>
        public static GameObject Prefab(GameObject original)
        {
            foreach (var part in Hierarchy(original)) part.prefab = true;
            return original;
        }

        public static void Tilt(Vector3 acceleration) => Input.acceleration = acceleration;
        public static void Touch(params Touch[] touches) => Input.touches = touches;

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (int i = 0; i < Math.Round(seconds / dt); i++) Step(dt);
        }

        public static void Step(float dt = 0.02f)
        {
            frame++;
            realtime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            for (int i = 0; i < components.Count; i++)
                if (components[i] is MonoBehaviour m && !m.awoken && Live(m)) Awake(m);
            for (int i = 0; i < components.Count; i++)
                if (components[i] is MonoBehaviour m && m.awoken && !m.started && m.enabled && Live(m) && !Doomed(m))
                {
                    m.started = true;
                    Send(m, "Start");
                }

            // There is no gravity here: a body moves only by its velocity, while a Unity Rigidbody
            // also falls under gravity by default.
            foreach (var body in components.OfType<Rigidbody>().Where(Live).ToList())
                body.transform.position += body.velocity * Time.deltaTime;
            var colliders = components.OfType<Collider>().Where(c => c.enabled && Live(c)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    float reach = a.radius + b.radius;
                    // Every collider is tested as a sphere of its radius around its object's
                    // position, and any overlapping pair in which at least one object has a
                    // Rigidbody gets OnTriggerEnter. Unity uses each collider's real shape and
                    // sends OnTriggerEnter only when one of the two colliders is a trigger.
                    if ((a.transform.position - b.transform.position).sqrMagnitude >= reach * reach) continue;
                    if (a.gameObject == b.gameObject || a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter", b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter", a);
                }
            touching = now;

            for (int i = 0; i < components.Count; i++)
                if (components[i] is MonoBehaviour m && m.started && m.enabled && Live(m)) Send(m, "Update");

            repeats.RemoveAll(r => r.owner.destroyed);
            foreach (var repeat in repeats.ToList())
                for (; Time.time >= repeat.next; repeat.next += repeat.rate)
                    Call(repeat.owner, repeat.method);
            for (int i = 0; i < routines.Count; i++)
            {
                var r = routines[i];
                if (r.owner.destroyed) r.done = true;
                else if (r.until > 0f ? (r.realtime ? realtime : Time.time) >= r.until : frame > r.frame) Advance(r);
            }
            routines.RemoveAll(r => r.done);

            foreach (var (target, _) in destroys.Where(d => d.at <= Time.time).ToList()) DestroyNow(target);
            destroys.RemoveAll(d => d.target.destroyed);
            components.RemoveAll(c => c.destroyed);

            LoadPending();
        }

        /// <summary>Destroys every object and forgets scenes, stored values, time and input.</summary>
        public static void Reset()
        {
            foreach (var component in components) { component.destroyed = true; component.gameObject.destroyed = true; }
            components.Clear(); scenes.Clear(); destroys.Clear(); routines.Clear(); repeats.Clear(); touching.Clear();
            activeScene = default;
            pendingScene = null;
            frame = 0;
            realtime = Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
            Input.acceleration = Vector3.zero;
            Input.touches = new Touch[0];
            Input.gyro.enabled = false;
            AudioListener.pause = false;
        }

        internal static bool Live(Component c) => !(c is null) && !c.destroyed && !c.gameObject.prefab && c.gameObject.activeInHierarchy;

        // Destroyed in Awake: the object goes at the end of the frame without a Start.
        static bool Doomed(Component c) => destroys.Any(d => d.at == float.MinValue && (d.target == c.gameObject || d.target == c));

        static IEnumerable<GameObject> Hierarchy(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(child => Hierarchy(child.gameObject)));

        static void Awake(MonoBehaviour m)
        {
            m.awoken = true;
            Send(m, "Awake");
        }

        static void Send(MonoBehaviour m, string message, params object[] args)
        {
            var type = m.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            if (method != null && method.GetParameters().Length == args.Length) Call(m, method, args);
        }

        static void Call(MonoBehaviour m, MethodInfo method, params object[] args)
        {
            try { method.Invoke(m, args); }
            catch (TargetInvocationException e)
            {
                // The engine logs an exception thrown by a script and goes on with the frame.
                Console.Error.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message} in {m.GetType().Name}.{method.Name}");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            Advance(routine);
            if (!routine.done) routines.Add(routine);
        }

        static void Advance(Routine r)
        {
            try { r.done = !r.steps.MoveNext(); }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{e.GetType().Name}: {e.Message} in a coroutine of {r.owner.GetType().Name}");
                r.done = true;
            }
            if (r.done) return;
            r.frame = frame;
            r.until = 0f;
            if (r.steps.Current is WaitForSeconds wait) { r.realtime = false; r.until = Time.time + Math.Max(wait.seconds, 1e-6f); }
            if (r.steps.Current is WaitForSecondsRealtime real) { r.realtime = true; r.until = realtime + Math.Max(real.seconds, 1e-6f); }
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            var method = owner.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            repeats.Add(new Repeat { owner = owner, method = method, next = Time.time + time, rate = repeatRate });
        }

        internal static void CancelInvoke(MonoBehaviour owner) => repeats.RemoveAll(r => r.owner == owner);

        internal static void Destroy(Object target, float t)
        {
            if (!(target is null)) destroys.Add((target, t > 0f ? Time.time + t : float.MinValue));
        }

        static void DestroyNow(Object target)
        {
            if (target is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.parent = null;
                foreach (var component in go.components) component.destroyed = true;
            }
            else if (target is Component component) component.gameObject.components.Remove(component);
            target.destroyed = true;
        }

        static void LoadPending()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
            {
                Console.Error.WriteLine($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            var roots = components.Select(c => c.gameObject).Where(o => o.transform.parent is null && !o.prefab && !o.kept).Distinct();
            foreach (var root in roots.ToList()) DestroyNow(root);
            components.RemoveAll(c => c.destroyed);
            touching.Clear();
            activeScene = new Scene(name, index);
            scenes[index].build();
        }

        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            var root = Clone(original, copies);
            var turn = rotation * original.transform.rotation.Inverse();
            foreach (var (from, to) in copies)
            {
                if (from is Transform t && to is Transform copy)
                {
                    copy.position = position + turn * (t.position - original.transform.position);
                    copy.rotation = turn * t.rotation;
                    copy.localScale = t.localScale;
                }
                else if (to is Component component) Rewire(component, copies);
            }
            root.transform.parent = parent;
            foreach (var m in copies.Values.OfType<MonoBehaviour>().ToList())
                if (Live(m)) Awake(m);
            return root;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> copies)
        {
            // The copy keeps the original's name, whereas Unity's Instantiate adds a "(Clone)"
            // suffix, so a name that a script prints or compares differs from Unity's.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var clone = (Component)component.CopyFields();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
                components.Add(clone);
                copies[component] = clone;
            }
            foreach (var child in original.transform.children)
                Clone(child.gameObject, copies).transform.parent = copy.transform;
            return copy;
        }

        // Fields that point into the copied hierarchy are pointed at the copies; all others are kept.
        static void Rewire(Component component, Dictionary<Object, Object> copies)
        {
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var value = field.GetValue(component);
                    if (value is Object o && copies.TryGetValue(o, out var copy)) field.SetValue(component, copy);
                    else if (value is Array array && typeof(Object).IsAssignableFrom(field.FieldType.GetElementType()))
                    {
                        var mapped = (Array)array.Clone();
                        for (int i = 0; i < mapped.Length; i++)
                            if (mapped.GetValue(i) is Object item && copies.TryGetValue(item, out var itemCopy)) mapped.SetValue(itemCopy, i);
                        field.SetValue(component, mapped);
                    }
                }
        }
    }
}
