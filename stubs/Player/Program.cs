// Stand-in for the Unity player: starts the server stand-in, puts the start object in the first scene, runs frames and reads commands from stdin.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

static class Program
{
    const string Help = "commands: open <window> | click <path> | show [path] | send <s2c type> <json> | wait <seconds> | quit";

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
                    case "quit": return;
                    default: Console.WriteLine(Help); break;
                }
            }
            catch (Exception e) { Console.WriteLine(e); }
            Frames();
        }
    }

    static GameObject Find(string path)
    {
        GameObject go = EngineHost.FindPath(path);
        if (go == null) throw new ArgumentException("no object at " + path);
        return go;
    }

    // Frames with a short pause each, so frames the server sent meanwhile arrive and are dispatched.
    static void Frames()
    {
        for (int i = 0; i < 10; i++)
        {
            Thread.Sleep(10);
            EngineHost.Step(0.02f);
        }
    }
}
