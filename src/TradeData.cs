// The game's trade store (GameDataManager.tradeData): the trade pad's requests to the server.
using System.Collections.Generic;
using NetSocket.Request;

public class TradeData
{
	public void trade_req(uint cid) { NetworkManager.ClientHandle.Send(new c2s_trade_req { cid = cid }); }
	public void trade_req_confirm(uint cid, bool agree) { NetworkManager.ClientHandle.Send(new c2s_trade_req_confirm { cid = cid, agree = agree }); }
	public void trade_add_itm(uint gold, uint yb, List<uint> ids) { NetworkManager.ClientHandle.Send(new c2s_trade_add_itm { gold = gold, yb = yb, ids = ids }); }
	public void trade_rmv_itm(List<uint> ids) { NetworkManager.ClientHandle.Send(new c2s_trade_rmv_itm { ids = ids }); }
	public void trade_lock() { NetworkManager.ClientHandle.Send(new c2s_trade_lock()); }
	public void trade_done() { NetworkManager.ClientHandle.Send(new c2s_trade_done()); }
	public void cancel_trade() { NetworkManager.ClientHandle.Send(new c2s_cancel_trade()); }

	// A player asks to trade: the pad's request list gets a row.
	public void onTradeReq(s2c_trade_req msg)
	{
		GUIManager.TradPanel.ShowPanel(true, trade_panel_type.Apply);
		GUIManager.TradPanel.addTradeApply(msg);
	}

	// The trade table opens (setOppoName: the asked player sees the asker's name, the asker looks the other up among nearby players).
	public void onTradeStart(s2c_trade_start msg)
	{
		GUIManager.TradPanel.ShowPanel(true, trade_panel_type.Trade);
		GUIManager.TradPanel.setOppoName(msg.cid, msg.name);
	}

	// Items or gold put on the table (cid: who put them).
	public void onTradeAddItm(s2c_trade_add_itm msg)
	{
		Pad_Trade pad = GUIManager.TradPanel;
		if (msg.cid == PlayerManager.characterInfo.cid) pad.addSelfTrade(msg); else pad.addOppTradeBag(msg);
	}

	public void onTradeRmvItm(s2c_trade_rmv_itm msg)
	{
		Pad_Trade pad = GUIManager.TradPanel;
		if (msg.cid == PlayerManager.characterInfo.cid) pad.rmvMyItem(msg); else pad.rmvOppoItem(msg);
	}

	public void onTradeLock(s2c_trade_lock msg)
	{
		if (msg.cid == PlayerManager.characterInfo.cid) GUIManager.TradPanel.refreshSelfLock(msg.@lock); else GUIManager.TradPanel.refreshTradeMask(msg.@lock);
	}

	public void onTradeDone(s2c_trade_done msg) { GUIManager.TradPanel.OnCloseTradePanel(); }

	public void onCancelTrade(s2c_cancel_trade msg) { GUIManager.TradPanel.OnCloseTradeForTip(); }
}

// The trade pad's views.
public enum trade_panel_type
{
	Trade,
	Apply,
	SeeTip,
}
