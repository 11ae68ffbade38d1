// Network layer: the server clock. Both values are Unix milliseconds; a received frame carrying
// "tm" (server Unix ms) re-bases the clock, which then advances with the frame loop's real time.
using System;
using UnityEngine;

namespace NetSocket
{
    public static class Connection
    {
        static long baseMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        static float baseTime;

        public static long cur_server_tm { get { return baseMs + (long)((Time.realtimeSinceStartup - baseTime) * 1000f); } }
        public static long cur_server_ms_tm { get { return cur_server_tm; } }

        public static void Sync(long serverMs)
        {
            baseMs = serverMs;
            baseTime = Time.realtimeSinceStartup;
        }
    }
}
