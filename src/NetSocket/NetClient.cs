// Network layer: the TCP client; frames are {"type","body"[,"tm"]} JSON, dispatched on the frame loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using UnityEngine;

namespace NetSocket
{
    public class NetClient
    {
        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Handlers are keyed by the message class's short name, which Send also writes as "type";
        /// the stored Type tells Update how to deserialize the body.
        /// </summary>
        readonly Dictionary<string, (Type type, Action<object> handler)> handlers = new Dictionary<string, (Type, Action<object>)>();
        /// <summary>
        /// Filled by the read thread and drained by Update, so handlers run on the frame loop and
        /// not on the socket thread.
        /// </summary>
        readonly ConcurrentQueue<byte[]> received = new ConcurrentQueue<byte[]>();
        TcpClient tcp;
        NetworkStream stream;

        // Several stores may handle one message type; each gets it, in the order registered.
        public void Register<T>(Action<T> handler)
        {
            Action<object> h = o => handler((T)o);
            // Adding to the old delegate keeps earlier handlers for the same type instead of
            // replacing them.
            handlers[typeof(T).Name] = (typeof(T), handlers.TryGetValue(typeof(T).Name, out var old) ? old.handler + h : h);
        }

        public void ClearHandlers() { handlers.Clear(); }

        public void Connect(string host, int port)
        {
            // Closing first drops any old socket and the frames still queued from it.
            Close();
            tcp = new TcpClient(host, port);
            stream = tcp.GetStream();
            // Until a frame carries "tm", the server clock runs from local time.
            Connection.Sync(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            // The thread gets its own reference, so Close nulling the field does not change the
            // stream it reads.
            var s = stream;
            new Thread(() => ReadLoop(s)) { IsBackground = true, Name = "NetClient" }.Start();
        }

        void ReadLoop(NetworkStream s)
        {
            var buf = new byte[8192];
            var decoder = new FrameDecoder();
            try
            {
                int n;
                // Read returns 0 when the peer closes; an exception, as when Close shuts the
                // socket, ends the thread quietly.
                while ((n = s.Read(buf, 0, buf.Length)) > 0)
                    foreach (var frame in decoder.Push(buf, n)) Enqueue(frame);
            }
            catch (Exception) { }
        }

        public void Enqueue(byte[] json) { received.Enqueue(json); }

        public void Send(object msg)
        {
            if (stream == null) { Debug.LogWarning("not connected, dropped " + msg.GetType().Name); return; }
            // The body is the message object itself; IncludeFields makes its public fields appear
            // in the JSON.
            var json = JsonSerializer.SerializeToUtf8Bytes(new Dictionary<string, object> { ["type"] = msg.GetType().Name, ["body"] = msg }, Json);
            stream.Write(FrameDecoder.Encode(json));
        }

        // Frames taken off the connection so far (the host waits on it).
        public int FramesRead { get; private set; }

        public void Update()
        {
            while (received.TryDequeue(out var frame))
            {
                FramesRead++;
                using var doc = JsonDocument.Parse(frame);
                var root = doc.RootElement;
                // The clock is re-based before the handler runs, so the handler sees the frame's
                // server time.
                if (root.TryGetProperty("tm", out var tm)) Connection.Sync(tm.GetInt64());
                string type = root.GetProperty("type").GetString();
                if (!handlers.TryGetValue(type, out var h)) { Debug.LogWarning("no handler for " + type + ", dropped"); continue; }
                // A frame without "body" passes a new default instance, which needs a
                // parameterless constructor.
                h.handler(root.TryGetProperty("body", out var body) ? body.Deserialize(h.type, Json) : Activator.CreateInstance(h.type));
            }
        }

        public void Close()
        {
            tcp?.Close();
            tcp = null;
            stream = null;
            // Frames decoded but not yet dispatched are discarded.
            received.Clear();
        }
    }
}
