// Other players' info: a lookup by cid asks the server and its reply reaches the caller.
using System;
using NetSocket.Request;
using Xunit;

public class RemotePlayerTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    [Fact]
    public void PlayerInfoReplyReachesCallback()
    {
        s2c_query_ply_info_res got = null;
        RemotePlayerManager.Instance.GetPlayerInfoByCid(42, (cid, data) => got = data, 1);
        Assert.Equal("{\"cid\":42,\"tp\":1,\"bslvl\":null,\"needdb\":null}", g.WaitFor("c2s_query_ply_info"));
        g.Send("s2c_query_ply_info_res", "{\"cid\":42,\"name\":\"Aria\",\"equip\":[{\"tpid\":3001}]}");
        Assert.Equal("Aria", got.name);
        Assert.Equal(3001u, got.equip[0].tpid);
    }
}
