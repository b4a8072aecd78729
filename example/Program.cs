using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts the game on the stand-in engine, then plays the commands read from standard input
/// (wait S, tap PATH, show [PATH], press X Y, drag X Y, release) until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        new GameObject("GameMgr").AddComponent<GameMgr>();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "wait":
                    Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "tap":
                    GameObject target = Host.Find(arg);
                    Console.WriteLine(target != null && Host.Click(target) ? "tapped " + arg : "nothing to tap at " + arg);
                    break;
                case "show":
                    if (arg == string.Empty)
                    {
                        foreach (GameObject root in Host.Roots)
                        {
                            Show(root.transform, string.Empty);
                        }
                    }
                    else if (Host.Find(arg) != null)
                    {
                        Show(Host.Find(arg).transform, string.Empty);
                    }
                    break;
                case "press":
                case "drag":
                    string[] xy = arg.Split(' ');
                    float x = float.Parse(xy[0], CultureInfo.InvariantCulture);
                    float y = float.Parse(xy[1], CultureInfo.InvariantCulture);
                    if (words[0] == "press")
                    {
                        Host.Press(x, y);
                    }
                    else
                    {
                        Host.Drag(x, y);
                    }
                    break;
                case "release":
                    Host.Release();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        Host.Quit();
    }

    /// <summary>
    /// Prints the active hierarchy under t, one object a line, with each text's content.
    /// </summary>
    private static void Show(Transform t, string indent)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        Text text = t.GetComponent<Text>();
        Console.WriteLine(indent + t.name + (text != null ? ": " + text.text : string.Empty));
        foreach (Transform child in t)
        {
            Show(child, indent + "  ");
        }
    }
}
