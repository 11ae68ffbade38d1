// The trade job: a player's request reaches the pad, the answer goes to the server, the other side's offer shows on the table.
using System;
using UnityEngine;
using Xunit;

public class TradeTests : IDisposable
{
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    [Fact]
    public void RequestIsAnsweredAndTheOtherSidesOfferShows()
    {
        g.Send("s2c_trade_req", "{\"cid\":77,\"name\":\"Bob\"}");
        Assert.True(GUIManager.TradPanel.tradeApply.activeInHierarchy);
        Assert.Contains("label=\"Bob\"", g.Dump("UI Root/Pad_Trade/applyGrid"));
        g.Click("UI Root/Pad_Trade/tradeApply/BtnAgree");
        Assert.Equal("{\"cid\":77,\"agree\":true}", g.WaitFor("c2s_trade_req_confirm"));
        g.Send("s2c_trade_add_itm", "{\"cid\":77,\"gold\":300,\"add\":[{\"tpid\":1501,\"id\":9,\"cnt\":1}]}");
        Assert.True(GUIManager.TradPanel.trade.activeInHierarchy);
        Assert.Equal("300", GUIManager.TradPanel.goldNum.text);
        Assert.Contains("sprite=icon_ring1", g.Dump("UI Root/Pad_Trade/topRight"));
    }
}
