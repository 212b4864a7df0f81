using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the menu scene. It builds the scene, runs its frames and
/// reads commands, one a line: click NAME (or a path of names joined by '/'), back, tap,
/// wait SECONDS, look. An optional argument names the PlayerPrefs file.
/// </summary>
public static class Program
{
    private const float FRAME = 0.02f;
    private const float WAIT_FRAME = 0.1f;
    private const float SCREEN_HALF_WIDTH = 640f;

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            Host.UsePrefsFile(args[0]);
        }
        MenuScene.build();
        Host.RunFrame(FRAME);
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            string command = line.Split(' ')[0];
            string arg = line.Substring(command.Length).Trim();
            try
            {
                if (command == "click")
                {
                    GameObject go = GameObject.Find(arg);
                    if (go == null)
                    {
                        Console.WriteLine("no active object " + arg);
                    }
                    else
                    {
                        UICamera.Click(go);
                    }
                }
                else if (command == "back")
                {
                    Host.Press(KeyCode.Escape);
                }
                else if (command == "tap")
                {
                    Host.Press(0);
                }
                else if (command == "wait")
                {
                    for (int i = (int) Math.Ceiling(float.Parse(arg) / WAIT_FRAME); i > 0; i--)
                    {
                        Host.RunFrame(WAIT_FRAME);
                    }
                }
                else if (command == "look")
                {
                    look();
                }
                else if (command != string.Empty)
                {
                    Console.WriteLine("commands: click NAME, back, tap, wait SECONDS, look");
                }
                Host.RunFrame(FRAME);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
    }

    /// <summary>
    /// What a player sees: the text of each active, enabled label and the sprite of each active
    /// button on the screen (chapter pages off the screen left out).
    /// </summary>
    private static void look()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (Math.Abs(t.position.x) > SCREEN_HALF_WIDTH)
            {
                continue;
            }
            UILabel label = t.GetComponent<UILabel>();
            if (label != null && label.enabled)
            {
                Console.WriteLine(t.name + ": " + label.text);
            }
            UIButton button = t.GetComponent<UIButton>();
            if (button != null)
            {
                Console.WriteLine(t.parent.name + "/" + t.name + " [" + button.normalSprite + "]"
                    + (button.isEnabled ? "" : " disabled") + (t.GetComponent<UISprite>().alpha < 1f ? " dimmed" : ""));
            }
        }
    }
}
