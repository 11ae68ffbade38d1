// Stand-in for the game server: prints each request as "c2s_xxx {json}" and sends the s2c frames it is given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using NetSocket;

public class GameServer : IDisposable
{
    readonly TcpListener listener;
    readonly TextWriter log;
    readonly List<NetworkStream> clients = new List<NetworkStream>();
    readonly List<(string type, string body)> requests = new List<(string, string)>();
    readonly HashSet<int> taken = new HashSet<int>();

    public int Port { get; }

    public GameServer(int port = 0, TextWriter log = null)
    {
        this.log = log ?? Console.Out;
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer" }.Start();
    }

    // Every request received so far, as printed.
    public List<string> Lines
    {
        get { lock (requests) return requests.ConvertAll(r => r.type + " " + r.body); }
    }

    void AcceptLoop()
    {
        try
        {
            while (true)
            {
                var stream = listener.AcceptTcpClient().GetStream();
                lock (clients) { clients.Add(stream); Monitor.PulseAll(clients); }
                new Thread(() => ReadLoop(stream)) { IsBackground = true }.Start();
            }
        }
        catch (Exception) { }
    }

    void ReadLoop(NetworkStream stream)
    {
        var buf = new byte[8192];
        var decoder = new FrameDecoder();
        try
        {
            int n;
            while ((n = stream.Read(buf, 0, buf.Length)) > 0)
                foreach (var frame in decoder.Push(buf, n))
                {
                    using var doc = JsonDocument.Parse(frame);
                    string type = doc.RootElement.GetProperty("type").GetString();
                    string body = doc.RootElement.GetProperty("body").GetRawText();
                    lock (requests) { requests.Add((type, body)); Monitor.PulseAll(requests); }
                    lock (log) log.WriteLine(type + " " + body);
                }
        }
        catch (Exception) { }
        lock (clients) clients.Remove(stream);
    }

    // Returns the body of the first request of this type not returned yet, waiting for it; null on timeout.
    public string WaitFor(string type, TimeSpan timeout)
    {
        var end = DateTime.UtcNow + timeout;
        lock (requests)
        {
            while (true)
            {
                for (int i = 0; i < requests.Count; i++)
                    if (requests[i].type == type && taken.Add(i)) return requests[i].body;
                var left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero || !Monitor.Wait(requests, left)) return null;
            }
        }
    }

    // Sends a frame to every connected client (waiting up to 5 s for one to connect), stamped with the server time ("tm", Unix ms).
    public void Send(string type, string jsonBody)
    {
        string json = "{\"type\":" + JsonSerializer.Serialize(type) + ",\"body\":" + jsonBody + ",\"tm\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "}";
        var frame = FrameDecoder.Encode(Encoding.UTF8.GetBytes(json));
        lock (clients)
        {
            if (clients.Count == 0) Monitor.Wait(clients, 5000);
            foreach (var c in clients) c.Write(frame);
        }
    }

    public void Dispose()
    {
        listener.Stop();
        lock (clients) { foreach (var c in clients) c.Close(); clients.Clear(); }
    }
}
