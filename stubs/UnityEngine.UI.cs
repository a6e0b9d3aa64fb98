// Stand-in for the Unity engine's scene loading, events and UI types (not the engine).
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action<int> Build;
        internal static bool loading;
        static int next = -1;
        public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;

        // on the next frame
        internal static void Load()
        {
            int scene = next;
            if (scene < 0) return;
            next = -1;
            foreach (var g in GameObject.all.ToArray()) if (g.transform.parent is null && !g.kept) Object.Destroy(g);
            loading = true;
            Build(scene);
            loading = false;
            foreach (var g in GameObject.all.ToArray()) if (g.transform.parent is null && g.activeInHierarchy) g.Wake();
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { }
    public class RawImage : Graphic { public Texture texture; }
    public class Button : Behaviour { public Events.UnityEvent onClick = new(); }
    /// <summary>
    /// Setting value here only stores it; Unity's Dropdown also fires onValueChanged.
    /// </summary>
    public class Dropdown : Behaviour { public int value; }
    public class ScrollRect : Behaviour { public float verticalNormalizedPosition; }
}
