// Stand-in for the Unity player: starts the server stand-in, puts the start object in the first scene, runs frames and reads commands from stdin.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

static class Program
{
    const string Help = "commands: open <window> | click <path> | show [path] | send <s2c type> <json> | wait <seconds> | type <path> <text> | drag <path> <dx> <dy> | hold <path> <seconds> | slide <path> <value> | key <KeyCode> | lua <chunk> | quit  (path: name#2 is the second child of that name)";

    static void Main(string[] args)
    {
        using var server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 0);
        Console.WriteLine("game server on 127.0.0.1:" + server.Port);
        SystemManager.serverPort = server.Port;
        EngineHost.Reset();
        new GameObject("SystemManager").AddComponent<SystemManager>();
        Frames();
        Console.WriteLine(Help);
        bool quit = false;
        Application.quitting += () => quit = true;
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] a = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) continue;
            string rest = a.Length > 1 ? a[1].Trim() : "";
            try
            {
                switch (a[0])
                {
                    case "open": GUIManager.OpenWindow(Enum.Parse<open_window_type>(rest)); break;
                    case "click": NGUIHost.Click(Find(rest)); break;
                    case "show": Console.WriteLine(NGUIHost.Dump(rest == "" ? null : Find(rest))); break;
                    case "send":
                        string[] s = rest.Split(' ', 2);
                        server.Send(s[0], s.Length > 1 ? s[1] : "{}");
                        break;
                    case "wait": EngineHost.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                    case "type":
                        string[] t = PathAnd(rest);
                        NGUIHost.Type(Find(t[0]), t[1]);
                        break;
                    case "drag":
                        string[] d = PathAnd(rest);
                        string[] xy = d[1].Split(' ');
                        NGUIHost.Drag(Find(d[0]), new Vector2(Number(xy[0]), Number(xy[1])));
                        break;
                    case "hold":
                        string[] h = PathAnd(rest);
                        NGUIHost.Hold(Find(h[0]), Number(h[1]));
                        break;
                    case "slide":
                        string[] v = PathAnd(rest);
                        NGUIHost.Slide(Find(v[0]), Number(v[1]));
                        break;
                    case "key": Input.Press(Enum.Parse<KeyCode>(rest)); break;
                    case "lua": Console.WriteLine(string.Join("\t", SystemManager.luaEnv.DoString(rest))); break;
                    case "quit": return;
                    default: Console.WriteLine(Help); break;
                }
            }
            catch (Exception e) { Console.WriteLine(e); }
            Frames();
        }
    }

    // The longest leading words that name an object, and the words after them (a path may hold spaces: "UI Root/…").
    static string[] PathAnd(string rest)
    {
        string[] w = rest.Split(' ');
        for (int i = w.Length; i > 1; i--)
            if (EngineHost.FindPath(string.Join(" ", w, 0, i)) != null) return new[] { string.Join(" ", w, 0, i), string.Join(" ", w, i, w.Length - i) };
        return new[] { w[0], string.Join(" ", w, 1, w.Length - 1) };
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Find(string path)
    {
        GameObject go = EngineHost.FindPath(path);
        if (go == null) throw new ArgumentException("no object at " + path);
        return go;
    }

    // Frames with a short pause each, so frames the server sent meanwhile arrive and are dispatched.
    static void Frames()
    {
        // Unlike the Unity player, whose frames run continuously, frames here run only in these
        // bursts: ten steps of 0.02 s, which is 0.2 s of game time, once before the prompt and
        // again after each command.
        for (int i = 0; i < 10; i++)
        {
            Thread.Sleep(10);
            EngineHost.Step(0.02f);
        }
    }
}
