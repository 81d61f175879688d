// Stand-in for the Unity engine's player loop, scene loading, time and input. Engine is not Unity's
// API: it is the host's side, which the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Scene builders by build index, as the scene files would be.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static bool building, inFrame;
        static int pendingScene = -1;
        internal static int activeScene, frame;
        internal static double time;
        static KeyCode pressed, down;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public double until;
            public int afterFrame;
            public bool stopped;

            public void Step()
            {
                bool more;
                try { more = body.MoveNext(); }
                catch (Exception e) { Log(e); more = false; }
                if (!more) { Stop(); return; }
                // Only WaitForSeconds sets a wait; any other yielded value, a nested IEnumerator
                // or WaitForEndOfFrame included, just resumes next frame, where Unity would run
                // the nested routine first or resume at frame end.
                until = body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
                afterFrame = frame;
            }

            public void Stop() { stopped = true; routines.Remove(this); }
        }

        /// <summary>Runs frames of 0.02 s of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / 0.02); n > 0; n--) Frame();
        }

        /// <summary>The key is down in the next frame.</summary>
        public static void Press(KeyCode key) { pressed = key; }

        /// <summary>A fresh player: no objects, no saved prefs, time scale 1.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray()) Kill(o);
            routines.Clear();
            doomed.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            time = 0;
            pendingScene = -1;
            activeScene = 0;
            pressed = down = KeyCode.None;
            AudioListener.volume = 1;
            QualitySettings.SetQualityLevel(0, false);
            CnControls.CnInputManager.axes.Clear();
        }

        /// <summary>Delivers a trigger message to both objects, as physics does: only while both are
        /// active and neither's collider is switched off.</summary>
        public static void Trigger(string message, GameObject a, GameObject b)
        {
            // Unity sends trigger messages only from real overlaps and needs a trigger collider
            // and a rigidbody; here a missing collider is added as a BoxCollider, and neither a
            // rigidbody nor a trigger flag is checked.
            Collider ca = a.GetComponent<Collider>() ?? a.AddComponent<BoxCollider>();
            Collider cb = b.GetComponent<Collider>() ?? b.AddComponent<BoxCollider>();
            if (!a.activeInHierarchy || !b.activeInHierarchy || !ca.enabled || !cb.enabled) return;
            a.SendMessage(message, cb);
            b.SendMessage(message, ca);
        }

        static void Frame()
        {
            inFrame = true;
            frame++;
            down = pressed;
            pressed = KeyCode.None;
            Time.deltaTime = 0.02f * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Resources.FindObjectsOfTypeAll<MonoBehaviour>())
                if (Running(b) && !b.started) { b.started = true; Call(b, "Start", null); }
            foreach (MonoBehaviour b in Resources.FindObjectsOfTypeAll<MonoBehaviour>())
                if (Running(b)) Call(b, "Update", null);
            foreach (Routine r in routines.ToArray())
                if (!r.stopped && r.afterFrame < frame && time + 1e-6 >= r.until) r.Step();
            foreach (MonoBehaviour b in Resources.FindObjectsOfTypeAll<MonoBehaviour>())
                if (Running(b)) Call(b, "LateUpdate", null);
            down = KeyCode.None;
            inFrame = false;
            foreach (GameObject o in doomed.ToArray()) Kill(o);
            doomed.Clear();
            if (pendingScene >= 0) Load(pendingScene);
        }

        static bool Running(MonoBehaviour b)
        {
            return b.live && b.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Unity finishes this load in the next frame; here a call from outside a frame loads at
        /// once, and one inside a frame waits for the frame's end.
        /// </summary>
        internal static void LoadScene(int index)
        {
            if (inFrame) pendingScene = index;
            else Load(index);
        }

        static void Load(int index)
        {
            pendingScene = -1;
            Console.WriteLine("LoadScene " + index);
            foreach (GameObject o in objects.ToArray())
                if (o.transform.parent is null && !o.keep) Kill(o);
            activeScene = index;
            building = true;
            try { Scenes[index](); }
            finally { building = false; }
            foreach (GameObject o in objects.ToArray()) Wake(o);
        }

        internal static void Activate(GameObject go, bool value)
        {
            List<GameObject> tree = Tree(go);
            bool[] was = tree.Select(o => o.activeInHierarchy).ToArray();
            go.active = value;
            for (int i = 0; i < tree.Count; i++)
            {
                if (was[i] && !tree[i].activeInHierarchy) { StopRoutines(r => r.owner.gameObject == tree[i]); Sleep(tree[i]); }
                else if (!was[i]) Wake(tree[i]);
            }
        }

        static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> list = new List<GameObject> { go };
            foreach (Transform child in go.transform.children.ToArray()) list.AddRange(Tree(child.gameObject));
            return list;
        }

        /// <summary>Awake, then OnEnable, for each script of an active object that has not had them.</summary>
        internal static void Wake(GameObject go)
        {
            if (building) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
                if (b.enabled && !b.live && go.activeInHierarchy) { b.live = true; Call(b, "OnEnable", null); }
            }
        }

        internal static void Sleep(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                if (b.live && (!b.enabled || !go.activeInHierarchy || go.destroyed)) { b.live = false; Call(b, "OnDisable", null); }
        }

        /// <summary>
        /// A component passed in dooms its whole GameObject, unlike Unity, which then removes just
        /// that component.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (!(go is null)) doomed.Add(go);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (GameObject o in Tree(go))
            {
                o.destroyed = true;
                StopRoutines(r => r.owner.gameObject == o);
                Sleep(o);
                objects.Remove(o);
            }
            go.transform.SetParent(null);
        }

        static void StopRoutines(Func<Routine, bool> which)
        {
            routines.Where(which).ToList().ForEach(r => r.Stop());
        }

        /// <summary>Stops the owner's coroutines that were started by that method's name.</summary>
        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            StopRoutines(r => r.owner == owner && r.name == name);
        }

        internal static void KeepOnLoad(Object target)
        {
            Transform t = (target as GameObject)?.transform ?? (target as Component)?.transform;
            while (!(t.parent is null)) t = t.parent;
            t.gameObject.keep = true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name = null)
        {
            Routine r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            r.Step();
        }

        /// <summary>Calls a script's method by name, public or not, as Unity's messages do. An exception
        /// ends only this call: it is printed, and the frame goes on.</summary>
        internal static object Call(Component c, string name, object arg)
        {
            // Unity's SendMessage also calls a method with no parameters when an argument is
            // given; here the parameter count must match, and a null argument looks only for
            // parameterless methods.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg is null ? 0 : 1));
            try { return m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arg is null ? null : new[] { arg }, null); }
            catch (Exception e) { Log(e); return null; }
        }

        static void Log(Exception e) { Console.WriteLine("error: " + e.Message); }

        internal static bool KeyDown(KeyCode key) { return key != KeyCode.None && down == key; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time => (float)Engine.time;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.KeyDown(key); }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>()
        {
            return Engine.objects.SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
    }
}
