// The friends job: the server's friend list fills the rows of the friends pad.
using System;
using Xunit;

public class FriendTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    [Fact]
    public void FriendListFillsOneRowPerFriend()
    {
        g.Open(open_window_type.FriendPanel);
        g.Send("s2c_buddy_list", "{\"tp\":1,\"buddies\":[" +
            "{\"fcid\":7,\"name\":\"Aria\",\"lvl\":30,\"carr\":2,\"camp\":1,\"online\":1}," +
            "{\"fcid\":8,\"name\":\"Bran\",\"lvl\":12,\"carr\":3,\"camp\":2}]}");
        string rows = g.Dump("UI Root/FriendPanel/listParent");
        Assert.Contains("name label=\"Aria\"", rows);
        Assert.Contains("name label=\"Bran\"", rows);
        Assert.Equal("Friends online：[f90808]1[-]/2", GUIManager.FriendPanel.firend_num.text);
    }
}
