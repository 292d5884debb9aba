/*
 * Registers the scene builders, loads the scene named by the first argument, then loops: each pass
 * steps one frame of real elapsed time and waits up to 30 ms for a console line. A background
 * thread only moves stdin lines into a blocking queue, so every command runs on the main thread
 * between frames, and one more frame follows each command so its effects settle before the next
 * line is read. Run splits a line into command, object name and rest, and handles wait, axis,
 * touch and show itself. For any other command it finds an active object to type into or click,
 * while Show and ShowTexture print the object tree, component values and sprite pixels as indented
 * text.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>The host's part: loads a scene, runs the frames in real time and turns typed lines into clicks and keys.</summary>
public static class Player
{
    private static readonly Stopwatch clock = Stopwatch.StartNew();
    /// <summary>
    /// Starts at zero, so the first frame's deltaTime covers all the time since the clock started,
    /// scene loading included.
    /// </summary>
    private static double lastFrame;

    public static void Main(string[] args)
    {
        Scenes.Register();
        string dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        if (!string.IsNullOrEmpty(dataPath))
        {
            Application.persistentDataPath = dataPath;
        }
        // An unknown scene name throws KeyNotFoundException from the scenes dictionary before the
        // loop starts.
        Engine.LoadScene(args.Length > 0 ? args[0] : "MainMenu");

        BlockingCollection<string> lines = new BlockingCollection<string>();
        // ReadLine blocks, so it gets its own thread, and as a background thread it does not keep
        // the process alive. At end of input ReadLine gives null and the reader stops, but the
        // main loop keeps stepping frames until quit is requested.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
        }) { IsBackground = true }.Start();

        while (!Application.quitRequested)
        {
            Frame();
            // The 30 ms timeout keeps frames coming at roughly that pace while no input arrives.
            if (lines.TryTake(out string line, 30))
            {
                try
                {
                    Console.Write(Run(line));
                }
                catch (Exception e)
                {
                    // A failing command is only logged; the loop and the frame after it go on.
                    UnityEngine.Debug.LogError(e);
                }
                Frame();
            }
        }
    }

    private static void Frame()
    {
        double now = clock.Elapsed.TotalSeconds;
        Engine.Step((float)(now - lastFrame));
        lastFrame = now;
    }

    private static float Number(string text)
    {
        // The invariant culture makes "0.5" parse the same on every locale; bad or missing text
        // throws, which Main logs.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>An object by name, or PARENT/INDEX for names that repeat.</summary>
    public static GameObject Find(string name, bool activeOnly)
    {
        // For "Canvas/2", the first object named Canvas is found (only one active in hierarchy
        // when activeOnly is set), then its child at index 2. An index past the children gives
        // null, a non-number throws, and parts after the second are ignored.
        string[] parts = name.Split('/');
        GameObject go = Engine.Objects.FirstOrDefault(o => o.name == parts[0] && (o.activeInHierarchy || !activeOnly));
        if (go != null && parts.Length > 1)
        {
            int index = int.Parse(parts[1]);
            go = index < go.transform.childCount ? go.transform.GetChild(index).gameObject : null;
        }
        // Checked again because a child under an active parent can itself be inactive.
        return go == null || (activeOnly && !go.activeInHierarchy) ? null : go;
    }

    /// <summary>Carries out one command line and returns what it prints.</summary>
    public static string Run(string line)
    {
        // At most three pieces, so the rest keeps its spaces: "type InputMapName my map" gives
        // type, InputMapName and "my map".
        string[] words = line.Trim().Split(' ', 3);
        string command = words[0];
        string name = words.Length > 1 ? words[1] : null;
        switch (command)
        {
            case "":
                return string.Empty;
            case "quit":
                Application.Quit();
                return string.Empty;
            case "wait":
                double end = clock.Elapsed.TotalSeconds + Number(name);
                // Frames keep running about every 20 ms during the wait, so timed behaviour
                // advances, but no console line is handled until the wait ends.
                while (clock.Elapsed.TotalSeconds < end)
                {
                    Frame();
                    Thread.Sleep(20);
                }
                return string.Empty;
            case "axis":
                CrossPlatformInputManager.SetAxis(name, Number(words[2]));
                return string.Empty;
            case "touch":
                // Takes eight numbers: position x, y and delta x, y for each of two touches. Fewer
                // numbers throw and extra ones are ignored. The touches exist for exactly one
                // frame and are then cleared.
                float[] v = line.Trim().Split(' ').Skip(1).Select(Number).ToArray();
                Input.touches = new[]
                {
                    new Touch { position = new Vector2(v[0], v[1]), deltaPosition = new Vector2(v[2], v[3]) },
                    new Touch { position = new Vector2(v[4], v[5]), deltaPosition = new Vector2(v[6], v[7]) }
                };
                Frame();
                Input.touches = new Touch[0];
                return string.Empty;
            case "show":
                StringBuilder text = new StringBuilder();
                // Without a name, every root object is shown with only its direct children
                // (maxDepth 1). With a name, the whole subtree is shown, inactive objects
                // included.
                if (name == null)
                {
                    foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null).ToList())
                    {
                        Show(root, 0, 1, text);
                    }
                }
                else if (Find(name, false) is GameObject shown)
                {
                    Show(shown, 0, int.MaxValue, text);
                }
                // Show always appends at least one line, so empty text means nothing was found.
                return text.Length > 0 ? text.ToString() : "No object " + name + "\n";
        }
        // Every other command needs an active object; a missing name is looked up as the empty
        // name.
        GameObject go = Find(name ?? string.Empty, true);
        if (go == null)
        {
            return "No active object " + name + "\n";
        }
        // type needs an InputField. For click, a Button wins over any other IPointerClickHandler
        // on the object, and every other pairing falls through to the final branch.
        if (command == "type" && go.GetComponent<InputField>() is InputField input)
        {
            input.text = words.Length > 2 ? words[2] : string.Empty;
        }
        else if (command == "click" && go.GetComponent<Button>() is Button button)
        {
            button.onClick.Invoke();
        }
        else if (command == "click" && go.GetComponent<IPointerClickHandler>() is IPointerClickHandler handler)
        {
            handler.OnPointerClick(new PointerEventData());
        }
        else
        {
            return "Cannot " + command + " " + name + "\n";
        }
        return string.Empty;
    }

    private static void Show(GameObject go, int depth, int maxDepth, StringBuilder text)
    {
        string indent = new string(' ', depth * 2);
        text.Append(indent).Append(go.name).Append(go.activeSelf ? string.Empty : " [inactive]");
        // Position and z rotation are printed only when not zero, which keeps untouched objects
        // short.
        if (!go.transform.position.Equals(new Vector3()))
        {
            text.Append(" pos=").Append(go.transform.position);
        }
        if (go.transform.rotation.eulerAngles.z != 0)
        {
            text.Append(" rot=").Append(go.transform.rotation.eulerAngles.z);
        }
        Texture2D texture = null;
        // Skip(1) drops the transform, which is always the first component.
        foreach (Component c in go.GetComponents<Component>().Skip(1))
        {
            text.Append(" | ").Append(c.GetType().Name);
            switch (c)
            {
                case Text t:
                    text.Append(" \"").Append(t.text.Replace("\n", "\\n")).Append('"');
                    break;
                case InputField f:
                    text.Append(" \"").Append(f.text).Append('"');
                    break;
                case Image i:
                    text.Append(" sprite=").Append(i.sprite?.name).Append(" color=").Append(i.color);
                    texture = i.sprite?.texture;
                    break;
                case SpriteRenderer r:
                    text.Append(" sprite=").Append(r.sprite?.name);
                    break;
                case Camera cam:
                    text.Append(" size=").Append(cam.orthographicSize);
                    break;
                case MonoBehaviour m:
                    // Only public instance fields declared on the script's own class are printed,
                    // and only enum, primitive or string ones; object references are left out.
                    foreach (FieldInfo f in m.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
                        .Where(f => f.FieldType.IsEnum || f.FieldType.IsPrimitive || f.FieldType == typeof(string)))
                    {
                        text.Append(' ').Append(f.Name).Append('=').Append(f.GetValue(m));
                    }
                    break;
            }
        }
        // An object at or past maxDepth that has children prints only their count, not the
        // children themselves.
        bool folded = depth >= maxDepth && go.transform.childCount > 0;
        text.Append(folded ? " (" + go.transform.childCount + " children)\n" : "\n");
        if (texture != null)
        {
            ShowTexture(texture, indent + "  ", text);
        }
        if (folded)
        {
            return;
        }
        foreach (Transform child in go.transform)
        {
            Show(child.gameObject, depth + 1, maxDepth, text);
        }
    }

    private static void ShowTexture(Texture2D texture, string indent, StringBuilder text)
    {
        // Each new colour gets the next letter in order of first appearance. Rows run from y =
        // height-1 down because texture rows count from the bottom, so the top row prints first. A
        // 2x1 texture of red then white prints "ab", followed by the legend lines for a and b.
        // Past 26 colours the characters run on beyond z.
        List<Color> legend = new List<Color>();
        for (int y = texture.height - 1; y >= 0; y--)
        {
            text.Append(indent);
            for (int x = 0; x < texture.width; x++)
            {
                Color color = texture.GetPixel(x, y);
                if (!legend.Contains(color))
                {
                    legend.Add(color);
                }
                text.Append((char)('a' + legend.IndexOf(color)));
            }
            text.Append('\n');
        }
        for (int i = 0; i < legend.Count; i++)
        {
            text.Append(indent).Append((char)('a' + i)).Append(" = ").Append(legend[i]).Append('\n');
        }
    }
}
