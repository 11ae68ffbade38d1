// The card store: month-card rewards, shown as mails with id = tp + 100000.
using System.Collections.Generic;
using Cross;
using NetSocket.Request;

public class CardData
{
	/// <summary>
	/// The reply comes back through onGetCardAwd, which marks the matching mail item as got.
	/// </summary>
	public void php_get_card_id(uint tp)
	{
		NetworkManager.ClientHandle.Send(new c2s_get_card_awd { tp = tp });
	}

	// Card-group events: the server's rows by group idx, the ingot totals and the first-charge gift state.
	public uint tcyb, tcyb_xf;
	public bool fstChargeGot;
	/// <summary>
	/// Keyed by the server's group idx; each onCards replaces that group's whole list.
	/// </summary>
	public readonly Dictionary<int, List<msg_cards>> groups = new Dictionary<int, List<msg_cards>>();

	public void onRadioClk(int idx) { NetworkManager.ClientHandle.Send(new c2s_get_cards { idx = idx }); }
	/// <summary>
	/// Card events ask for group 3.
	/// </summary>
	public void initTZAwd() { onRadioClk(3); }
	public void getAwardBytp(uint tp) { php_get_card_id(tp); }
	public uint getTcyb() { return tcyb; }
	public uint getTcyb_xf() { return tcyb_xf; }
	public bool IsFirstChargeGet() { return fstChargeGot; }
	public void eventFstChargeCB(string evt) { if (evt == "getgift") NetworkManager.ClientHandle.Send(new c2s_get_fstcharge_awd()); }
	public string GetActTimeStr(msg_cards c) { return c.lasttm; }
	public string getKfTimeStr2(msg_cards c) { return c.lasttm; }

	/// <summary>
	/// Collects the card strings of every entry with this tp across all groups; entries whose cards
	/// are null are skipped, and no match gives an empty list.
	/// </summary>
	public List<string> getCardsByTp(uint tp)
	{
		List<string> cards = new List<string>();
		foreach (List<msg_cards> g in groups.Values) foreach (msg_cards c in g) if (c.tp == tp && c.cards != null) cards.AddRange(c.cards);
		return cards;
	}

	public msg_tpawds get_tpawd(uint tp)
	{
		// With no award config for tp, the result is null.
		Variant conf = LoadConfigManager.svrGeneralConfig.GetCardAwdConf(tp);
		if (conf == null) return null;
		msg_tpawds awd = new msg_tpawds { tp = tp };
		foreach (Variant i in conf["itm"]._arr) awd.itm.Add(new msg_itm { id = i["id"]._uint, cnt = i["cnt"]._uint });
		return awd;
	}

	public void onCards(s2c_cards m)
	{
		// Each ?? keeps the stored value when the message leaves that field unset, so a partial
		// update does not zero the totals or the gift flag.
		tcyb = m.tcyb ?? tcyb; tcyb_xf = m.tcyb_xf ?? tcyb_xf; fstChargeGot = m.fstcharge_got ?? fstChargeGot;
		groups[m.idx] = m.cards;
		GameDataManager.lguiNewKfActivityData._setShowData(m.cards, m.idx);
	}

	public void onGetCardAwd(s2c_get_card_awd data)
	{
		// The mail item id is tp offset by 100000; for example, tp 3 gives 100003.
		GameDataManager.mailData.mailItemGot(data.tp + 100000);
	}
}
