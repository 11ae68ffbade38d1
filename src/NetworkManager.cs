// Game network manager: the client handle the game sends through, plus static shortcuts.
using System;
using NetSocket;

public static class NetworkManager
{
    public static readonly NetClient ClientHandle = new NetClient();

    public static void Register<T>(Action<T> handler) { ClientHandle.Register(handler); }
    public static void Connect(string host, int port) { ClientHandle.Connect(host, port); }
    public static void Update() { ClientHandle.Update(); }
    public static void Close() { ClientHandle.Close(); }
}
