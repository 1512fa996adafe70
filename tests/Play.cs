using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example does, through the same scene builders.
/// </summary>
static class Play
{
    public static StringWriter log;
    static Dictionary<FieldInfo, object> firstValues;

    /// <summary>
    /// A new launch: every static of the game and its stand-ins back to its first value (a
    /// collection to a new empty one), then the scene loaded and its first frame run. The prefs
    /// file is kept only when it is passed in.
    /// </summary>
    public static void Launch(string scene, string prefsFile = null)
    {
        firstValues ??= typeof(GameController).Assembly.GetTypes().Concat(typeof(EngineHost).Assembly.GetTypes())
            .Append(typeof(Singleton<Localizer>)).Append(typeof(Singleton<ObjectPoolingManager>))
            .Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .ToDictionary(f => f, f => f.GetValue(null));
        foreach (var (field, value) in firstValues)
        {
            field.SetValue(null, value is IEnumerable and not string ? Activator.CreateInstance(value.GetType()) : value);
        }
        EngineHost.prefsFile = prefsFile ?? Path.GetTempFileName();
        Scenes.Register();
        log = new StringWriter();
        Console.SetOut(log);
        SceneManager.LoadScene(scene);
        EngineHost.Frame();
    }

    /// <summary>
    /// Starts a run with a touch, then holds the craft still at its tutorial height.
    /// </summary>
    public static Rigidbody2D StartRun()
    {
        Launch("Inception");
        Hold(true);
        EngineHost.Frame();
        Hold(false);
        var body = Find<PlayerController>().GetComponent<Rigidbody2D>();
        body.isKinematic = true;
        body.velocity = Vector2.zero;
        return body;
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / EngineHost.frameTime); i++)
        {
            EngineHost.Frame();
        }
    }

    public static void Hold(bool held) => EngineHost.SetButton("Fire1", held);

    public static void Back()
    {
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
    }

    public static T Find<T>() where T : class => EngineHost.sceneObjects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    public static GameObject Object(string name) => EngineHost.sceneObjects.First(o => o.name == name);

    public static List<GameObject> Active(string name) => EngineHost.sceneObjects.Where(o => o.activeInHierarchy && o.name == name).ToList();

    public static string Text(string name) => Object(name).GetComponent<Text>().text;

    /// <summary>
    /// Sets the score that ScoreManager counts, as passing buildings would.
    /// </summary>
    public static void SetScore(int score) => typeof(ScoreManager).GetProperty("score").SetValue(null, score);
}
