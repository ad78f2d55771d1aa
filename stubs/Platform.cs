// A plain stand-in for the Unity engine: input, time, the application, the screen and settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Input
{
    internal static string key;
    internal static int button = -1;

    public static Vector3 mousePosition { get; internal set; }

    public static bool GetKeyDown(string name) => key == name;
    public static bool GetMouseButtonDown(int button) => Input.button == button;
}

public static class Time
{
    public static float unscaledDeltaTime => Engine.step;
}

public static class Application
{
    public static string version = "";
    public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "camp");

    /// <summary>
    /// Writes the address to the engine output instead of opening it in a browser as Unity does.
    /// </summary>
    public static void OpenURL(string url) => Engine.output.WriteLine($"open {url}");

    public static void Quit() => Engine.running = false;
}

public record struct Resolution(int width, int height);

// A plain screen; full screen is kept as Unity keeps it, in PlayerPrefs.
public static class Screen
{
    /// <summary>
    /// A fixed list of four sizes, where Unity reports the modes the display supports.
    /// </summary>
    public static Resolution[] resolutions = { new(1280, 720), new(1600, 900), new(1920, 1080), new(2560, 1440) };
    public static Resolution currentResolution { get; private set; } = new(1920, 1080);

    public static bool fullScreen
    {
        get => PlayerPrefs.GetInt("Screenmanager Fullscreen mode", 1) == 1;
        set => PlayerPrefs.SetInt("Screenmanager Fullscreen mode", value ? 1 : 0);
    }

    public static void SetResolution(int width, int height, bool fullscreen)
    {
        currentResolution = new(width, height);
        fullScreen = fullscreen;
    }
}

// Kept as lines KEY=VALUE in persistentDataPath/PlayerPrefs.txt.
public static class PlayerPrefs
{
    static Dictionary<string, string> prefs;
    static string file;

    static Dictionary<string, string> Prefs()
    {
        string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        if (path != file)
        {
            file = path;
            prefs = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split(new[] { '=' }, 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new();
        }
        return prefs;
    }

    public static int GetInt(string key, int defaultValue) => Prefs().TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;
    public static float GetFloat(string key, float defaultValue) =>
        Prefs().TryGetValue(key, out var value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
    public static void SetInt(string key, int value) => Prefs()[key] = value.ToString();
    public static void SetFloat(string key, float value) => Prefs()[key] = value.ToString("R", CultureInfo.InvariantCulture);

    public static void Save()
    {
        var lines = Prefs().Select(pair => $"{pair.Key}={pair.Value}");
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(file, lines);
    }
}

public static class QualitySettings
{
    static int level = 5;

    public static int GetQualityLevel() => level;
    public static void SetQualityLevel(int index) => level = index;
}

public static class Resources
{
    /// <summary>
    /// Unloads nothing and returns nothing, where Unity frees unused assets and returns an
    /// AsyncOperation.
    /// </summary>
    public static void UnloadUnusedAssets() { }
}
