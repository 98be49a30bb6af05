// The player's typed commands. A PATH is an object path in the scene (Root/Child/...); a type name
// alone, optionally with #N, picks the N-th active object carrying that component.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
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
                case "click": Click(words[1]); return 0;
                case "call": CallMethod(words[1], words[2], words.Skip(3).ToArray()); return 0;
                default: Console.WriteLine("unknown command: " + words[0]); return 0;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            return 0;
        }
    }

    private static void Show()
    {
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            Scene scene = SceneManager.GetSceneAt(i);
            Console.WriteLine("scene " + scene.name + ": " + string.Join(", ", scene.GetRootGameObjects().Select(g => g.name)));
        }
        foreach (var go in Player.AllGameObjects().Where(g => g.activeInHierarchy))
        {
            foreach (var c in go.GetComponents<Component>())
            {
                var text = c.GetType().GetProperty("text", typeof(string));
                if (text != null && c is Behaviour b && b.enabled)
                    Console.WriteLine(Player.PathOf(go) + ": " + text.GetValue(c));
            }
        }
    }

    private static GameObject Find(string path)
    {
        var all = Player.AllGameObjects().ToList();
        var byPath = all.FirstOrDefault(g => Player.PathOf(g) == path);
        if (byPath != null)
            return byPath;
        string[] parts = path.Split('#');
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        var match = all.Where(g => g.activeInHierarchy && g.GetComponents<Component>().Any(c => c.GetType().Name == parts[0])).Skip(n).FirstOrDefault();
        return match ?? throw new ArgumentException("no object " + path);
    }

    // A press as the event system delivers it: pointer down, up and click to the handlers on the object.
    private static void Click(string path)
    {
        var go = Find(path);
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
