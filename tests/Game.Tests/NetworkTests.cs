/*
 * Checks two layers of the socket code. FrameDecoder.Encode wraps a payload into a frame. Push,
 * given a buffer and a byte count, returns only the frames that are complete and holds a partial
 * one until later bytes finish it. NetworkManager.Update then hands each queued message to the
 * handler registered for its "type".
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NetSocket;
using Xunit;

public class s2c_test_ping { public int n; }

public class NetworkTests
{
    static byte[] Frame(string json) { return FrameDecoder.Encode(Encoding.UTF8.GetBytes(json)); }

    [Fact]
    public void FrameSplitOverTwoReadsIsJoined()
    {
        var decoder = new FrameDecoder();
        var f = Frame("{\"a\":1}");
        Assert.Empty(decoder.Push(f[..5], 5));
        Assert.Equal("{\"a\":1}", Encoding.UTF8.GetString(Assert.Single(decoder.Push(f[5..], f.Length - 5))));
    }

    [Fact]
    public void TwoFramesInOneReadAreSplit()
    {
        var both = Frame("{\"a\":1}").Concat(Frame("{\"b\":2}")).ToArray();
        var frames = new FrameDecoder().Push(both, both.Length);
        Assert.Equal(new[] { "{\"a\":1}", "{\"b\":2}" }, frames.Select(Encoding.UTF8.GetString));
    }

    [Fact]
    public void FrameWithoutHandlerIsDroppedAndOthersDispatched()
    {
        var got = new List<int>();
        // The handler is registered for the class whose name matches the "type" string. s2c_nobody
        // has no handler and is dropped, and the ping after it is still handled.
        NetworkManager.Register<s2c_test_ping>(p => got.Add(p.n));
        NetworkManager.ClientHandle.Enqueue(Encoding.UTF8.GetBytes("{\"type\":\"s2c_nobody\",\"body\":{}}"));
        NetworkManager.ClientHandle.Enqueue(Encoding.UTF8.GetBytes("{\"type\":\"s2c_test_ping\",\"body\":{\"n\":7}}"));
        NetworkManager.Update();
        Assert.Equal(new[] { 7 }, got);
    }
}
