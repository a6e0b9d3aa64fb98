// The start does the engine's part: the scene list (Scenes), the frame loop, input lines; it prints the texts that changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    const float FrameTime = 0.05f;
    /// <summary>
    /// Each Text is mapped to its text after the last command, so only new or changed non-empty
    /// texts get printed.
    /// </summary>
    static readonly Dictionary<Text, string> Shown = new();

    public static void Main()
    {
        Start();
        // Runs until input ends or Application.Quit is called; a failing command prints "? " and
        // its message, using the inner exception that reflected calls wrap.
        for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;)
            try { Run(line); } catch (Exception e) { Console.WriteLine("? " + (e.InnerException ?? e).Message); }
    }

    public static void Start()
    {
        // A fixed culture keeps float.Parse and "C0" the same everywhere, so 900 prints as $900.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
        SceneManager.Build = Scenes.Build;
        SceneManager.LoadScene(0);
        // "wait 0" gives zero frames, but the do-while still runs one, which loads scene 0 and
        // prints its texts.
        Run("wait 0");
    }

    public static void Run(string line)
    {
        var words = line.Trim().Split(' ');
        string rest = string.Join(' ', words.Skip(1));
        if (words[0] == "click")
            Object.FindObjectsOfType<Button>().First(b => b.gameObject.name == rest || Texts(b.transform).Any(t => t.text == rest)).onClick.Invoke();
        else if (words[0] == "call")
        {
            var name = words[1].Split('.');
            var target = Object.FindObjectsOfType<MonoBehaviour>().First(b => b.GetType().Name == name[0]);
            var method = target.GetType().GetMethod(name[1]);
            // Each parameter gets the third word as a number converted to its type, or null if
            // there is none.
            method.Invoke(target, method.GetParameters().Select(p => words.Length > 2 ? Convert.ChangeType(float.Parse(words[2]), p.ParameterType) : null).ToArray());
        }
        else if (words[0] == "press") Input.Press(Enum.Parse<KeyCode>(rest));
        else if (words[0] == "release") Input.Release(Enum.Parse<KeyCode>(rest));
        // "wait 1" runs 1 / 0.05 = 20 frames; other commands run one.
        int frames = words[0] == "wait" ? (int)MathF.Round(float.Parse(rest) / FrameTime) : 1;
        do Engine.Frame(FrameTime); while (--frames > 0);
        var visible = Object.FindObjectsOfType<Text>();
        foreach (var t in visible.Where(t => t.text != "" && (!Shown.TryGetValue(t, out var was) || was != t.text)))
            Console.WriteLine(t.gameObject.name + ": " + t.text);
        // Rebuilt from the texts visible now, so a text that is hidden and then shown again prints
        // again.
        Shown.Clear();
        foreach (var t in visible) Shown[t] = t.text;
    }

    /// <summary>
    /// Own Text first, then descendants depth-first; missing ones fail the engine's bool test and
    /// drop out.
    /// </summary>
    static IEnumerable<Text> Texts(Transform t) =>
        Enumerable.Range(0, t.childCount).SelectMany(i => Texts(t.GetChild(i))).Prepend(t.GetComponent<Text>()).Where(x => x);
}
