using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: loads "Home", runs its first frame, and runs frames from the commands typed on standard
/// input, one a line, until the end of input or Application.Quit().
/// </summary>
public static class Program
{
    public static void Main()
    {
        EngineHost.prefsFile = "playerprefs.txt";
        Scenes.Register();
        SceneManager.LoadScene("Home");
        EngineHost.Frame();
        string line;
        while (!EngineHost.quit && (line = Console.ReadLine()) != null)
        {
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
    }

    static void Run(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait" when float.TryParse(words.ElementAtOrDefault(1), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int i = 0; i < Math.Round(seconds / EngineHost.frameTime) && !EngineHost.quit; i++)
                {
                    EngineHost.Frame();
                }
                break;
            case "hold":
            case "release":
                EngineHost.SetButton("Fire1", words[0] == "hold");
                break;
            case "back":
                EngineHost.PressKey(KeyCode.Escape);
                EngineHost.Frame();
                break;
            case "click":
                Click(words.ElementAtOrDefault(1) ?? "", words.ElementAtOrDefault(2));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", words));
                break;
        }
    }

    /// <summary>
    /// What a UI button does: calls the public method of the active component of that type, with
    /// the string argument if one is given.
    /// </summary>
    static void Click(string target, string argument)
    {
        string[] parts = target.Split('.');
        Component component = EngineHost.sceneObjects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().Name == parts[0]);
        MethodInfo method = component?.GetType().GetMethods().FirstOrDefault(m => m.Name == parts.ElementAtOrDefault(1)
            && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(argument == null ? new Type[0] : new[] { typeof(string) }));
        if (method == null)
        {
            Console.WriteLine("no active " + target);
            return;
        }
        method.Invoke(component, argument == null ? null : new object[] { argument });
    }

    /// <summary>
    /// Prints the scene's name, each active object that shows text or a sprite, with its colour when not
    /// opaque white and "hidden" when its SpriteRenderer is off, the active objects that play a sound or
    /// particles, then each active object with a Rigidbody2D and its position.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + EngineHost.sceneName);
        var active = EngineHost.sceneObjects.Where(o => o.activeInHierarchy).ToList();
        foreach (GameObject o in active)
        {
            Text text = o.GetComponent<Text>();
            SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
            Image image = o.GetComponent<Image>();
            Sprite sprite = renderer?.sprite ?? image?.sprite;
            if (text == null && sprite == null)
            {
                continue;
            }
            Color color = text != null ? text.color : renderer?.sprite != null ? renderer.color : image.color;
            Console.WriteLine("  " + o.name + ": " + (text != null ? text.text : "[" + sprite.name + "]")
                + (color.Equals(Color.white) ? "" : " " + color) + (renderer != null && !renderer.enabled ? " hidden" : ""));
        }
        Console.WriteLine("  playing: " + string.Join(" ", active.Where(o => o.GetComponent<ParticleSystem>()?.isPlaying == true
            || o.GetComponent<AudioSource>()?.isPlaying == true).Select(o => o.name)));
        foreach (GameObject o in active.Where(o => o.GetComponent<Rigidbody2D>() != null))
        {
            Console.WriteLine("  " + o.name + " at " + (Vector2)o.transform.position);
        }
    }
}
