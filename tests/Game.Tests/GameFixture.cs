// Starts the game through its start class, as the player stand-in does, with the server stand-in on a free loopback port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameFixture : IDisposable
{
    public readonly GameServer Server = new GameServer(0, TextWriter.Null);

    // The first exception the engine caught and logged while the test ran (the test fails on it).
    string exception;

    public GameFixture()
    {
        Application.logMessageReceived += OnLog;
        SystemManager.serverPort = Server.Port;
        EngineHost.Reset();
        new GameObject("SystemManager").AddComponent<SystemManager>();
        Frames();
    }

    // Every request the server got, as "c2s_xxx {json}".
    public List<string> Requests { get { return Server.Lines; } }

    // Body of the next request of this type (waits up to 5 s), or null.
    public string WaitFor(string type) { return Server.WaitFor(type, TimeSpan.FromSeconds(5)); }

    public void Open(open_window_type window) { GUIManager.OpenWindow(window); Frames(); }
    public void Click(string path) { NGUIHost.Click(Find(path)); Frames(); }
    static GameObject Find(string path)
    {
        GameObject go = EngineHost.FindPath(path);
        Assert.True(go != null, "no object at " + path);
        return go;
    }
    // The server sends; frames run until the client has taken the message (5 s at most), then a few more.
    public void Send(string type, string json)
    {
        int before = NetworkManager.ClientHandle.FramesRead;
        Server.Send(type, json);
        for (int i = 0; i < 500 && NetworkManager.ClientHandle.FramesRead == before; i++) Frames(1);
        Frames();
    }
    public void Wait(float seconds) { EngineHost.Run(seconds); Frames(); }
    public void Type(string path, string text) { NGUIHost.Type(Find(path), text); Frames(); }
    public void Drag(string path, float dx, float dy) { NGUIHost.Drag(Find(path), new Vector2(dx, dy)); Frames(); }
    public void Hold(string path, float seconds) { NGUIHost.Hold(Find(path), seconds); Frames(); }
    public void Slide(string path, float value) { NGUIHost.Slide(Find(path), value); Frames(); }
    public void Key(KeyCode key) { Input.Press(key); Frames(); }
    // What `lua <chunk>` prints: the chunk's results, tab-separated.
    public string Lua(string chunk) { string r = string.Join("\t", SystemManager.luaEnv.DoString(chunk)); Frames(); return r; }
    public string Dump(string path = null) { return NGUIHost.Dump(path == null ? null : EngineHost.FindPath(path)); }

    // Frames with a short pause each, so frames the server sent meanwhile arrive and are dispatched.
    public void Frames(int count = 10)
    {
        for (int i = 0; i < count; i++)
        {
            Thread.Sleep(10);
            EngineHost.Step(0.02f);
        }
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Exception && exception == null) exception = condition + "\n" + stackTrace;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        NetworkManager.Close();
        Server.Dispose();
        EngineHost.Reset();
        Assert.True(exception == null, "the game logged an exception: " + exception);
    }
}
