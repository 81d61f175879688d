// The start: plays the engine's part. It loads scene 0, then reads one command a line from standard
// input (blank lines and # comments pass) and prints what the game and the engine stand-in print.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Register must run before the first load so Engine.Scenes has a builder at index 0; the loop
    /// then reads until standard input ends and ReadLine returns null.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting on spaces with empty entries removed turns "  click  Store  Buy " into
            // three words, so no word, and thus no object name, can hold a space.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + string.Join(" ", words));
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // Any failure, including a missing word (an index out of range) or a bad number,
                // is printed, and the next line is still read.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(Find(w[1]), w[2], w.Length > 3 ? w[3] : null);
                break;
            case "enter":
            case "stay":
            case "exit":
                // The verb becomes the message name: "stay" gives "OnTriggerStay"; the first
                // object is passed before the other one.
                Engine.Trigger("OnTrigger" + char.ToUpper(w[0][0]) + w[0].Substring(1), Find(w[1]), Find(w[2]));
                break;
            case "key":
                Engine.Press(Enum.Parse<KeyCode>(w[1]));
                // The press is followed by 0.02 seconds of running so that a frame sees it.
                Engine.Run(0.02f);
                break;
            case "axis":
                CnControls.CnInputManager.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(Find(w[1]));
                break;
            default:
                Console.WriteLine("commands: wait SECONDS | click OBJECT METHOD [ARG] | enter|stay|exit OBJECT OTHER | key Escape | axis NAME VALUE | show OBJECT");
                break;
        }
    }

    /// <summary>The active object of that name, else an inactive one.</summary>
    public static GameObject Find(string name)
    {
        // Every GameObject has a Transform, and FindObjectsOfTypeAll also returns inactive ones,
        // so this gathers every object of that name.
        GameObject[] all = Resources.FindObjectsOfTypeAll<Transform>().Select(t => t.gameObject).Where(o => o.name == name).ToArray();
        // Of several objects with one name, the first active in hierarchy wins; with none, the
        // ArgumentException is reported by Main.
        return all.FirstOrDefault(o => o.activeInHierarchy) ?? all.FirstOrDefault() ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>Calls a public method of a script on the object, as a button does (else of the object itself).</summary>
    static void Click(GameObject go, string method, string arg)
    {
        // The object's scripts are tried first and the GameObject itself last, so "click Settings
        // SetActive true" reaches GameObject.SetActive only if no script has a one-argument
        // SetActive.
        foreach (object target in Resources.FindObjectsOfTypeAll<MonoBehaviour>().Where(b => b.gameObject == go).Append<object>(go))
        {
            // Methods match by name and parameter count only: none without an argument, one with
            // it; the first such overload is used.
            MethodInfo m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg is null ? 0 : 1));
            if (m is null) continue;
            // The word is converted to the parameter's type with invariant culture, so "true"
            // becomes a bool and "0.5" a float.
            object[] args = arg is null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            // DoNotWrapExceptions lets the method's own exception message reach Main instead of a
            // TargetInvocationException.
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            return;
        }
        throw new ArgumentException("no method " + method + " on " + go.name);
    }

    /// <summary>Prints the object, its children and the state a player sees of each component.</summary>
    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + (go.activeSelf ? " (active)" : " (inactive)"));
        foreach (Component c in Resources.FindObjectsOfTypeAll<Component>().Where(c => c.gameObject == go))
        {
            // The specific cases sit before Behaviour, from which they derive in Unity; a
            // Behaviour or Collider shows only "(off)" when disabled, and other components show
            // nothing.
            string state = c switch
            {
                Transform t => "position " + t.position + " angles " + t.localEulerAngles,
                Text t => "text \"" + t.text + "\"",
                Image i => "fill " + i.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + (i.sprite ? " sprite " + i.sprite.name : ""),
                Button b => "interactable " + b.interactable,
                Slider s => "value " + s.value.ToString(CultureInfo.InvariantCulture),
                AudioSource a => (a.isPlaying ? "playing " : "stopped ") + (a.clip ? a.clip.name : "") + (a.enabled ? "" : " (off)"),
                Animation a => "playing " + (a.playing ?? "nothing"),
                Behaviour b => b.enabled ? "" : "(off)",
                Collider b => b.enabled ? "" : "(off)",
                _ => ""
            };
            Console.WriteLine("  " + c.GetType().Name + " " + state);
        }
        // Only direct children are listed, by activeSelf; their own components need a separate
        // show.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            Console.WriteLine("  child " + child.name + (child.activeSelf ? " (active)" : " (inactive)"));
        }
    }
}
