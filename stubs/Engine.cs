// A plain stand-in for the Unity engine's host: scenes built by code, a frame loop with a fixed time
// step, and a command loop that reads one command a line and runs frames after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine;

public static class Engine
{
    public const float step = 0.02f;
    public static TextWriter output = Console.Out;
    public static bool running;
    public static readonly Dictionary<string, Action> commands = new();

    static readonly Dictionary<string, Action> scenes = new();
    internal static readonly List<Transform> roots = new();
    internal static readonly List<GameObject> destroying = new();
    internal static string loading;
    static bool settingUp;

    public static void Register(string scene, Action build) => scenes[scene] = build;

    // Takes an object out of the scene: a prefab or asset, whose scripts never run.
    public static GameObject Prefab(GameObject obj)
    {
        roots.Remove(obj.transform);
        obj.asset = true;
        return obj;
    }

    public static void Start(string scene)
    {
        running = true;
        Load(scene);
        Frame();
    }

    public static void Run(TextReader input)
    {
        string line;
        while (running && (line = input.ReadLine()) != null) Execute(line);
    }

    public static void Execute(string line)
    {
        var words = line.Trim().Split(new[] { ' ' }, 3);
        string Word(int i) => words.Length > i ? words[i] : "";
        try
        {
            switch (words[0])
            {
                case "click":
                    var button = Find(Word(1)).GetComponent<Button>();
                    if (button.interactable && button.enabled && button.gameObject.activeInHierarchy) button.onClick.Invoke();
                    break;
                case "type": Find(Word(1)).GetComponent<TMP_InputField>().text = Word(2); break;
                case "set": Set(Find(Word(1)), Word(2)); break;
                case "key": Input.key = Word(1); break;
                case "mouse":
                    Input.button = int.Parse(Word(1));
                    var point = Word(2).Split(' ');
                    if (point.Length == 2) Input.mousePosition = new Vector3(Number(point[0]), Number(point[1]));
                    break;
                case "wait":
                    for (float time = 0; time < Number(Word(1)); time += step) Frame();
                    return;
                case "show": Show(roots, ""); return;
                case "quit": running = false; return;
                default:
                    if (!commands.TryGetValue(words[0], out var command)) throw new ArgumentException($"unknown command '{words[0]}'");
                    command();
                    return;
            }
            // A second frame, so that what the command turned on has started and updated.
            Frame();
            Frame();
        }
        catch (Exception e)
        {
            output.WriteLine($"error: {e.Message}");
        }
    }

    // A path as in GameObject.Find, from a root down; NAME[N] is the Nth (from 0) child of that name.
    public static GameObject Find(string path)
    {
        IEnumerable<Transform> level = roots;
        Transform found = null;
        foreach (var segment in path.Split('/'))
        {
            var parts = segment.TrimEnd(']').Split('[');
            found = level.Where(t => t.gameObject.name == parts[0]).ElementAtOrDefault(parts.Length > 1 ? int.Parse(parts[1]) : 0)
                ?? throw new ArgumentException($"no object at '{path}'");
            level = found.children;
        }
        return found.gameObject;
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Set(GameObject obj, string value)
    {
        if (obj.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = bool.Parse(value);
        else if (obj.GetComponent<Slider>() is Slider slider) slider.value = Number(value);
        else obj.GetComponent<Dropdown>().value = int.Parse(value);
    }

    /// <summary>
    /// Unlike Unity, only Start and Update are sent in a frame, with no OnEnable, FixedUpdate or
    /// LateUpdate.
    /// </summary>
    public static void Frame()
    {
        foreach (var behaviour in Behaviours().Where(b => !b.started && Live(b)))
        {
            behaviour.started = true;
            Send(behaviour, "Start");
        }
        foreach (var behaviour in Behaviours().Where(b => b.started && Live(b))) Send(behaviour, "Update");
        Input.key = null;
        Input.button = -1;
        foreach (var obj in destroying.ToList()) Remove(obj);
        destroying.Clear();
        if (loading == null) return;
        Load(loading);
        Frame();
    }

    static List<MonoBehaviour> Behaviours() =>
        Active(roots).SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();

    // Skips what an earlier script of the same frame destroyed or turned off.
    static bool Live(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

    static void Send(MonoBehaviour behaviour, string message)
    {
        try
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(behaviour, null);
        }
        catch (TargetInvocationException e)
        {
            output.WriteLine($"error in {behaviour.GetType().Name}.{message}: {e.InnerException.Message}");
        }
    }

    internal static IEnumerable<GameObject> Active(IEnumerable<Transform> level) =>
        level.Select(t => t.gameObject).Where(obj => obj.activeSelf).SelectMany(obj => Active(obj.transform.children).Prepend(obj)).ToList();

    // Awake runs once, when an object is first active.
    internal static void Wake(GameObject obj)
    {
        if (settingUp || !obj.activeInHierarchy) return;
        foreach (var behaviour in obj.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
        {
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }
        foreach (var child in obj.transform.children.ToList()) Wake(child.gameObject);
    }

    /// <summary>
    /// Every root is removed, unlike Unity, where objects marked DontDestroyOnLoad survive a scene
    /// load.
    /// </summary>
    static void Load(string scene)
    {
        loading = null;
        foreach (var root in roots.ToList()) Remove(root.gameObject);
        settingUp = true;
        scenes[scene]();
        settingUp = false;
        foreach (var root in roots.ToList()) Wake(root.gameObject);
    }

    static void Remove(GameObject obj)
    {
        obj.destroyed = true;
        obj.components.ForEach(component => component.destroyed = true);
        (obj.transform.parent?.children ?? roots).Remove(obj.transform);
        obj.transform.children.ToList().ForEach(child => Remove(child.gameObject));
    }

    // The copy, with its children and components; references into the copied tree point at the copies.
    internal static GameObject Clone(GameObject original)
    {
        var copies = new Dictionary<Object, Object>();
        bool wasSettingUp = settingUp;
        settingUp = true;
        var copy = Copy(original, copies);
        foreach (var pair in copies.Where(pair => pair.Key is Component && !(pair.Key is Transform)))
            for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is Object obj && copies.TryGetValue(obj, out var copied) ? copied
                        : value is UnityEventBase unityEvent ? unityEvent.Clone(copies) : value);
                }
        copy.name = original.name + "(Clone)";
        settingUp = wasSettingUp;
        Wake(copy);
        return copy;
    }

    static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
    {
        var copy = new GameObject(original.name, original.transform.GetType()) { activeSelf = original.activeSelf };
        copy.transform.SetPositionAndRotation(original.transform.position, original.transform.rotation);
        copies[original] = copy;
        copies[original.transform] = copy.transform;
        foreach (var component in original.components.Where(c => !(c is Transform)))
            copies[component] = copy.AddComponent(component.GetType());
        foreach (Transform child in original.transform) Copy(child.gameObject, copies).transform.SetParent(copy.transform, false);
        return copy;
    }

    // The active objects as an indented tree, with what each shows.
    static void Show(IEnumerable<Transform> level, string indent)
    {
        foreach (var t in level.Where(t => t.gameObject.activeSelf))
        {
            output.WriteLine(indent + t.gameObject.name + string.Concat(t.gameObject.components.Select(Describe)));
            Show(t.children, indent + "  ");
        }
    }

    static string Describe(Component component) => component switch
    {
        RectTransform => "",
        Transform t => $" @{t.position}",
        Text text => Quote(text.text) + Tint(text),
        TMP_Text text => Quote(text.text) + Tint(text),
        Graphic graphic => Tint(graphic),
        Selectable selectable => (selectable.interactable ? "" : " [disabled]") + selectable switch
        {
            Toggle toggle => toggle.isOn ? " [x]" : " [ ]",
            Slider slider => $" = {slider.value}",
            Dropdown dropdown => $" = {dropdown.options.ElementAtOrDefault(dropdown.value)}",
            TMP_InputField field => $" [{field.text}]",
            _ => ""
        },
        _ => ""
    };

    static string Quote(string text) => $" \"{text.Replace("\n", "\\n")}\"";

    static string Tint(Graphic graphic) => graphic.color == Color.white ? "" : $" ({graphic.color})";
}
