// The start: does the engine's part and no more. It holds the scene list (Scenes), runs the frame loop
// and takes the player's input as typed lines; after each line it prints each visible Text that changed.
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
    static readonly Dictionary<Text, string> Shown = new Dictionary<Text, string>();

    public static void Main()
    {
        Start();
        for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;)
            try { Run(line); } catch (Exception e) { Console.WriteLine("? " + (e.InnerException ?? e).Message); }
    }

    public static void Start()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
        SceneManager.Build = Scenes.Build;
        SceneManager.LoadScene(0);
        Run("wait 0");
    }

    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        float seconds = FrameTime;
        switch (words[0])
        {
            case "click":
                Object.FindObjectsOfType<Button>().First(b => b.gameObject.name == rest || Texts(b.transform).Any(t => t.text == rest)).onClick.Invoke();
                break;
            case "call":
                var call = rest.Split(' ');
                var name = call[0].Split('.');
                var target = Object.FindObjectsOfType<MonoBehaviour>().First(b => b.GetType().Name == name[0]);
                var method = target.GetType().GetMethod(name[1]);
                method.Invoke(target, method.GetParameters().Select(p => call.Length > 1 ? Convert.ChangeType(float.Parse(call[1]), p.ParameterType) : null).ToArray());
                break;
            case "press": Input.Press(Enum.Parse<KeyCode>(rest)); break;
            case "release": Input.Release(Enum.Parse<KeyCode>(rest)); break;
            case "wait": seconds = float.Parse(rest); break;
            default: throw new ArgumentException("unknown command: " + line);
        }
        for (int frame = Math.Max(1, (int)MathF.Round(seconds / FrameTime)); frame > 0; frame--) Engine.Frame(FrameTime);
        Print();
    }

    static IEnumerable<Text> Texts(Transform t) =>
        Enumerable.Range(0, t.childCount).SelectMany(i => Texts(t.GetChild(i))).Prepend(t.GetComponent<Text>()).Where(x => x);

    static void Print()
    {
        var visible = Object.FindObjectsOfType<Text>();
        foreach (var t in visible)
            if (t.text != "" && (!Shown.TryGetValue(t, out var was) || was != t.text)) Console.WriteLine(t.gameObject.name + ": " + t.text);
        Shown.Clear();
        foreach (var t in visible) Shown[t] = t.text;
    }
}
