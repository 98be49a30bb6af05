// The player's typed commands. A PATH is an object path in the scene (Root/Child/...) or its end; a
// component type name picks an active object carrying it; #N picks the N-th match.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

static class Commands
{
    // Runs one command; returns the seconds to wait before the next one.
    public static double Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return 0;
        try
        {
            switch (words[0])
            {
                case "show": Show(); return 0;
                case "wait": return double.Parse(words[1], CultureInfo.InvariantCulture);
                case "click": Click(words[1], words.Length > 2 ? words[2] : null); return 0;
                case "call": CallMethod(words[1], words[2], words.Skip(3).ToArray()); return 0;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); return 0;
                default: Console.WriteLine("unknown command: " + words[0]); return 0;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            return 0;
        }
    }

    // The loaded scenes, the screens and popups shown, and every active text that shows something.
    private static void Show()
    {
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            Scene scene = SceneManager.GetSceneAt(i);
            Console.WriteLine("scene " + scene.name + ": " + string.Join(", ", scene.GetRootGameObjects().Select(g => g.name)));
        }
        var active = Player.AllGameObjects().Where(g => g.activeInHierarchy).ToList();
        Console.WriteLine("screens: " + string.Join(", ", active.Where(g => g.GetComponents<Component>().Any(c => c.GetType().Name == "BookmarkScreen")).Select(g => g.name)));
        Console.WriteLine("popups: " + string.Join(", ", active.Where(g => IsPopup(g) && (g.transform.parent == null || !IsPopup(g.transform.parent.gameObject))).Select(g => g.name)));
        foreach (var go in active)
        {
            foreach (var c in go.GetComponents<Component>())
            {
                var text = c.GetType().GetProperty("text", typeof(string));
                if (text != null && c is Behaviour b && b.enabled && !string.IsNullOrWhiteSpace((string)text.GetValue(c)))
                    Console.WriteLine(Player.PathOf(go) + ": " + text.GetValue(c));
            }
        }
    }

    // A popup's view: an object named as a popup (its manager aside).
    private static bool IsPopup(GameObject go)
    {
        return go.name.IndexOf("popup", StringComparison.OrdinalIgnoreCase) >= 0 && !go.name.EndsWith("Manager") && go.GetComponents<Component>().Length > 1;
    }

    // The object at a path (or the end of one) or carrying a component type; #N picks the N-th match.
    private static GameObject Find(string path)
    {
        string[] parts = path.Split('#');
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        var all = Player.AllGameObjects().ToList();
        var byPath = all.Where(g => Player.PathOf(g) == parts[0]).Concat(all.Where(g => g.activeInHierarchy && Player.PathOf(g).EndsWith("/" + parts[0])));
        var byType = all.Where(g => g.activeInHierarchy && g.GetComponents<Component>().Any(c => c.GetType().Name == parts[0]));
        return byPath.Distinct().Skip(n).FirstOrDefault() ?? byType.Skip(n).FirstOrDefault() ?? throw new ArgumentException("no object " + path);
    }

    // A press as the event system delivers it: pointer down, up and click to the handlers on the object;
    // with a WORD, the press is on a text where the word first appears in it.
    private static void Click(string path, string word)
    {
        var go = Find(path);
        if (word != null)
            PointAt(go, word);
        var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
        var clickHandlers = go.GetComponents<IPointerClickHandler>();
        if (clickHandlers.Length == 0)
            throw new ArgumentException("nothing to click on " + path);
        foreach (var h in go.GetComponents<IPointerDownHandler>())
            h.OnPointerDown(data);
        foreach (var h in go.GetComponents<IPointerUpHandler>())
            h.OnPointerUp(data);
        foreach (var h in clickHandlers)
            h.OnPointerClick(data);
    }

    // The pointer over the word's first character, as TextMesh Pro lays the text out (the stand-in: one line across its rect).
    private static void PointAt(GameObject go, string word)
    {
        string shown = Regex.Replace(go.GetComponent<TMPro.TMP_Text>().text, "<[^>]*>", "");
        int index = shown.IndexOf(word, StringComparison.Ordinal);
        if (index < 0)
            throw new ArgumentException("no " + word + " in " + shown);
        var corners = new Vector3[4];
        ((RectTransform)go.transform).GetWorldCorners(corners);
        Input.SetPointer(false, new Vector2(Mathf.Lerp(corners[0].x, corners[2].x, (index + 0.5f) / shown.Length), (corners[0].y + corners[2].y) / 2));
    }

    private static void CallMethod(string path, string methodName, string[] args)
    {
        var go = Find(path);
        foreach (var c in go.GetComponents<Component>())
        {
            var method = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
                continue;
            var values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            var result = method.Invoke(c, values);
            if (result is IEnumerator routine && c is MonoBehaviour mb)
                mb.StartCoroutine(routine);
            return;
        }
        throw new ArgumentException("no public " + methodName + " on " + path);
    }
}
