using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part that Unity plays (layers, their collision matrix, the scene
/// list, loading scene 0), then runs the user's commands from standard input, one a line.
/// </summary>
public static class Program
{
    static readonly string[] Layers = { "Player", "Enemy", "PlayerBullet", "EnemyBullet", "PowerUp" };
    static readonly string[][] Colliding = { new[] { "PlayerBullet", "Enemy" }, new[] { "EnemyBullet", "Player" }, new[] { "PowerUp", "Player" } };

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(Run(line));
        }
    }

    public static void Start()
    {
        for (int i = 0; i < Layers.Length; i++)
        {
            Host.NameLayer(8 + i, Layers[i]);
        }
        for (int a = 0; a < 32; a++)
        {
            for (int b = 0; b < 32; b++)
            {
                Physics2D.IgnoreLayerCollision(a, b);
            }
        }
        foreach (var pair in Colliding)
        {
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer(pair[0]), LayerMask.NameToLayer(pair[1]), false);
        }
        Host.RegisterScene("MainMenu", Scenes.MainMenu);
        Host.RegisterScene("MainScene", Scenes.MainScene);
        Host.LoadScene(0);
    }

    /// <summary>
    /// Runs one command; returns what it prints.
    /// </summary>
    public static string Run(string line)
    {
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        var number = words.Length > 1 ? words.Last() : "0";
        float value;
        if (!float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) value = 0f;
        switch (words[0] + "/" + words.Length)
        {
            case "wait/2":
                Host.RunFrames((int)Math.Round(value * 60f));
                return Screen();
            case "axis/3":
                Host.SetAxis(words[1], value);
                return "";
            case "key/2":
                Host.PressKey(words[1]);
                return "";
            case "scroll/2":
                Host.Scroll(value);
                return "";
            case "click/2":
                return Click(words[1]);
        }
        return "unknown command: " + line + "\n";
    }

    // Presses the active button of that name; its onClick runs only while it is interactable.
    static string Click(string name)
    {
        var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
        if (button == null) return "no active button " + name + "\n";
        if (!button.interactable) return "button " + name + " is not interactable\n";
        button.onClick.Invoke();
        return "";
    }

    static string Screen()
    {
        var screen = new StringBuilder();
        screen.AppendFormat(CultureInfo.InvariantCulture, "--- {0:F2} s\n", Time.time);
        foreach (var sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.enabled))
        {
            var position = sprite.transform.position;
            screen.AppendFormat(CultureInfo.InvariantCulture, "sprite {0} ({1:F2}, {2:F2})\n", sprite.name, position.x, position.y);
        }
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            screen.AppendFormat("text {0}: {1}\n", text.name, text.text.Replace("\n", " / "));
        }
        foreach (var slider in UnityEngine.Object.FindObjectsOfType<Slider>())
        {
            screen.AppendFormat(CultureInfo.InvariantCulture, "slider {0} {1}/{2}\n", slider.name, slider.value, slider.maxValue);
        }
        foreach (var button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            var picture = button.image != null && button.image.sprite != null ? " [" + button.image.sprite.name + "]" : "";
            screen.AppendFormat("button {0}{1}{2}\n", button.name, picture, button.interactable ? "" : " (not interactable)");
        }
        return screen.ToString();
    }
}
