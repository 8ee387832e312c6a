// The host: plays the engine's part. It loads the first scene on a 1024 x 768 screen, then reads
// one command a line; after each it runs one frame with no input and prints what that frame drew.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Engine.SetScreen(1024, 768);
        Scenes.Register();
        Application.LoadLevel("Scena_enter");
        Engine.Frame();
        Engine.Frame();
        Print();
        string line;
        // Reads until end of input. Blank lines are skipped with no frame; each other line is
        // echoed with "> " and run, then followed by one frame and a print, even when Run only
        // printed an error.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            Run(line);
            Engine.Frame();
            Print();
        }
        Engine.Quit();
    }

    static void Run(string line)
    {
        // Splits at the first space: "click New Game" gives command "click" and arg "New Game".
        // Commands match case-sensitively, and anything unknown prints the usage.
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "click":
                string[] xy = arg.Split(' ');
                float x, y;
                // Exactly two numbers click at those screen coordinates. Anything else, such as
                // "click 5" or "click New Game", is taken as the text of a drawn element.
                if (xy.Length == 2 && Number(xy[0], out x) && Number(xy[1], out y))
                    Engine.Click(x, y);
                else
                {
                    // Takes the first element drawn in the last frame whose text equals the whole
                    // arg, and clicks its centre: a rect at x 100, y 50, 200 wide and 40 high is
                    // clicked at (200, 70).
                    GuiElement e = Engine.drawn.Find(d => d.text == arg);
                    if (e == null) { Console.WriteLine("nothing drawn is called " + arg); return; }
                    Engine.Click(e.rect.x + e.rect.width / 2, e.rect.y + e.rect.height / 2);
                }
                // A click that lands runs this frame and then Main's, so two frames pass before
                // the print. A label that is not found returns before this frame.
                Engine.Frame();
                break;
            case "wait":
                float seconds;
                if (Number(arg, out seconds)) Engine.Run(seconds);
                else Console.WriteLine("wait takes seconds");
                break;
            case "cam":
                // Only the camera whose number equals the arg text is enabled. "cam 0", "cam 01"
                // or a word disables all five, and cameras that are not in the scene are skipped.
                for (int i = 1; i <= 5; i++)
                {
                    GameObject cam = GameObject.Find("cam" + i);
                    if (cam) cam.camera.enabled = arg == i.ToString();
                }
                break;
            case "touch":
                GameObject target = GameObject.Find(arg), player = GameObject.Find("Player");
                // When both are missing, the message names the target, since Player is reported
                // only once the target is found.
                if (!target || !player) { Console.WriteLine("no " + (target ? "Player" : arg) + " in this scene"); return; }
                Engine.Trigger(target, (Collider)player.GetComponent(typeof(Collider)));
                Engine.Frame();
                break;
            case "load":
                Application.LoadLevel(arg);
                Engine.Frame();
                break;
            default:
                Console.WriteLine("commands: click TEXT | click X Y | wait SECONDS | cam N | touch NAME | load SCENE");
                break;
        }
    }

    static bool Number(string s, out float value)
    {
        // Invariant culture makes "1.5" parse the same in every locale. Float allows a sign, a
        // decimal point and an exponent, but no thousands separator.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static void Print()
    {
        foreach (GuiElement e in Engine.drawn) Console.WriteLine("  " + e);
    }
}
