// The host's part: it builds what the scene would hold, runs the frames and carries out the typed
// commands (click, tap, drag, wait, show). The tests build the scene through this code too.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
    public bool Quit;

    public Host()
    {
        Engine.Reset();
        Application.quitting += () => Quit = true;
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(1.6f, -3.2f, -10);
        camera.AddComponent<Camera>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("Canvas").AddComponent<UIManager>();
        new GameObject("Map").AddComponent<MapManager>();
        new GameObject("BuildManager").AddComponent<BuildManager>();
        new GameObject("GameLoop").AddComponent<GameLoop>();
        Wait(1);
    }

    public void Wait(double seconds)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Step();
        }
    }

    public void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0).ToArray();
        switch (words.FirstOrDefault())
        {
            case "click" when words.Length == 2:
                Click(words[1]);
                break;
            case "tap" when n.Length == 2:
                Press(n[0], n[1], n[0], n[1], 1);
                break;
            case "drag" when n.Length == 4:
                Press(n[0], n[1], n[2], n[3], 10);
                break;
            case "wait" when n.Length == 1:
                Wait(n[0]);
                break;
            case "show":
                foreach (GameObject root in Engine.Roots.ToList())
                {
                    Show(root.transform, 0);
                }
                break;
            default:
                Console.WriteLine("commands: click PATH, tap X Y, drag X1 Y1 X2 Y2, wait S, show");
                break;
        }
        Wait(1);
    }

    // Down at the first point, moved to the second over the given frames while held, released there.
    void Press(float x1, float y1, float x2, float y2, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Input.SetMouse(new Vector3(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames, 0), true);
            Engine.Step();
        }
        Input.SetMouse(new Vector3(x2, y2, 0), false);
        Engine.Step();
    }

    void Click(string path)
    {
        string[] parts = path.Split('/');
        Transform tf = Engine.Roots.FirstOrDefault(r => r.name == parts[0])?.transform;
        foreach (string part in parts.Skip(1))
        {
            if (tf != null && !Visible(tf))
            {
                break;
            }
            tf = int.TryParse(part, out int index) ? (index < tf?.childCount ? tf.GetChild(index) : null) : tf?.Find(part);
        }
        if (tf == null || !Visible(tf))
        {
            Console.WriteLine("can't click " + path + (tf == null ? ": not found" : ": inactive or hidden"));
            return;
        }
        EventSystem.Click(tf.gameObject);
    }

    static bool Visible(Transform tf)
    {
        return tf.gameObject.activeSelf && tf.localScale.x != 0 && tf.localScale.y != 0;
    }

    static void Show(Transform tf, int depth)
    {
        if (!tf.gameObject.activeSelf)
        {
            return;
        }
        Text text = tf.GetComponent<Text>();
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}{1} ({2:0.00}, {3:0.00}){4}{5}",
            new string(' ', depth * 2), tf.name, Math.Round(tf.position.x, 2) + 0.0, Math.Round(tf.position.y, 2) + 0.0,
            text == null ? "" : " \"" + text.text + "\"", Visible(tf) ? "" : " hidden"));
        for (int i = 0; i < tf.childCount; i++)
        {
            Show(tf.GetChild(i), depth + 1);
        }
    }
}
