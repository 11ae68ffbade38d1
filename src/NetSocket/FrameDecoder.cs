// Network layer: splits a TCP byte stream into frames (4-byte big-endian length + payload).
using System;
using System.Collections.Generic;
using System.IO;

namespace NetSocket
{
    /// <summary>
    /// Turns a TCP byte stream into whole frames; a frame's header is its payload length, so reads
    /// that split or join frames are handled.
    /// </summary>
    public class FrameDecoder
    {
        /// <summary>
        /// Bytes received but not yet forming a whole frame, kept between Push calls.
        /// </summary>
        MemoryStream pending = new MemoryStream();

        /// <summary>
        /// Example: buffered bytes 00 00 00 03 61 62 63 00 00 give one frame "abc" and keep the two
        /// trailing bytes for the next call.
        /// </summary>
        public List<byte[]> Push(byte[] data, int count)
        {
            pending.Write(data, 0, count);
            var frames = new List<byte[]>();
            byte[] buf = pending.GetBuffer();
            int len = (int)pending.Length, pos = 0;
            while (len - pos >= 4)
            {
                int size = (buf[pos] << 24) | (buf[pos + 1] << 16) | (buf[pos + 2] << 8) | buf[pos + 3];
                // Partial payload: stop and keep its header so the next Push can finish it.
                if (len - pos - 4 < size) break;
                frames.Add(buf.AsSpan(pos + 4, size).ToArray());
                pos += 4 + size;
            }
            // The leftover goes into a fresh stream so the next Write appends right after it.
            var rest = new MemoryStream();
            rest.Write(buf, pos, len - pos);
            pending = rest;
            return frames;
        }

        public static byte[] Encode(byte[] payload)
        {
            var frame = new byte[payload.Length + 4];
            // A 300-byte payload gets the header 00 00 01 2C.
            frame[0] = (byte)(payload.Length >> 24); frame[1] = (byte)(payload.Length >> 16);
            frame[2] = (byte)(payload.Length >> 8); frame[3] = (byte)payload.Length;
            payload.CopyTo(frame, 4);
            return frame;
        }
    }
}
