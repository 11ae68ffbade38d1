// The game's bag (PlayerManager.bagPacks): the items held, by bag slot.
using System.Collections.Generic;

public class BagPacks
{
	public Dictionary<uint, BagItem> BagItemPackIndexs = new Dictionary<uint, BagItem>();
	public Dictionary<uint, EquipmentItem> EquipmentPackIndexs = new Dictionary<uint, EquipmentItem>();
	public int bagOpenCount = 100;
	// The recipe of the merge request last sent (-1: none).
	public int cur_recipe = -1;
	// Run when the worn equipment changes next.
	public System.Action eqpChangeBack;

	public void SetEqpChangeBack(System.Action act) { eqpChangeBack = act; }
	// Run when the server answers the purchase last confirmed (TempShop.buyCallback).
	public System.Action buyBack;

	// s2c_bag_list: the whole bag replaces the one held; a stack kept keeps its BagItem, so slots showing it see the new count.
	// The open forge (its lists, then the chosen piece), compose and cloak shop pads and an open trade table redraw through their own hooks, then a pending eqpChangeBack runs.
	public void onBagList(NetSocket.Request.s2c_bag_list msg)
	{
		Dictionary<uint, BagItem> old = BagItemPackIndexs;
		Dictionary<uint, uint> oldCnt = new Dictionary<uint, uint>();
		foreach (BagItem bi in old.Values) oldCnt[bi.info.id] = bi.info.cnt;
		BagItemPackIndexs = new Dictionary<uint, BagItem>();
		foreach (BaseItemInfo info in msg.itms ?? new List<BaseItemInfo>())
		{
			BagItem item;
			if (!old.TryGetValue(info.id, out item)) item = new BagItem();
			item.Init(info);
			BagItemPackIndexs[info.id] = item;
		}
		ForgePanel forge = PlayerManager.OpenPad<ForgePanel>();
		ComposePanel compose = PlayerManager.OpenPad<ComposePanel>();
		HashSet<uint> changed = new HashSet<uint>();
		foreach (BagItem item in old.Values)
			if (!BagItemPackIndexs.ContainsKey(item.info.id)) { changed.Add(item.info.tpid); if (forge != null) forge.RemoveBagItem(item.info.id); }
		foreach (BagItem item in BagItemPackIndexs.Values)
		{
			uint cnt;
			if (!oldCnt.TryGetValue(item.info.id, out cnt)) { if (forge != null) forge.AddBagItemForBagItemPack(item); }
			else if (cnt != item.info.cnt) { if (forge != null) forge.UpdateBagItems(item.info.id); }
			else continue;
			changed.Add(item.info.tpid);
		}
		if (forge != null) forge.UpdateTopItem();
		if (compose != null)
		{
			foreach (uint tpid in changed) compose.InitPartSign(tpid);
			compose.UpdatePanelShow();
			compose.CheckRedPoint();
		}
		CloakConvert cloak = PlayerManager.OpenPad<CloakConvert>();
		if (cloak != null) cloak.RefreshPanel();
		Pad_Trade trade = PlayerManager.OpenPad<Pad_Trade>();
		if (trade != null && trade.trade.activeSelf) trade.RfreshToggleAndBag();
		System.Action back = eqpChangeBack;
		eqpChangeBack = null;
		if (back != null) back();
	}

	// s2c_buy_itm_res: a purchase went through and the buyer's callback runs; a refusal shows the server's error.
	public void onBuyItmRes(NetSocket.Request.s2c_buy_itm_res msg)
	{
		System.Action back = buyBack;
		buyBack = null;
		if (msg.res != 0) UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetSystemErrorMsg(msg.res), PopTipMsgType.SYSMSG_TYPE_RB1);
		else if (back != null) back();
	}

	// An expired trial item is dropped by the server; the bag changes when it answers.
	public void DeleteTypeExprieItems(uint id) { NetworkManager.ClientHandle.Send(new NetSocket.Request.c2s_del_expire_itm { id = id }); }

	public List<BagItem> getItemarrByTpid(uint tpid)
	{
		List<BagItem> items = new List<BagItem>();
		foreach (BagItem item in BagItemPackIndexs.Values)
			if (item.info != null && item.info.tpid == tpid) items.Add(item);
		return items;
	}

	public void BuyItemNormal(int npcid, uint tpid, uint cnt, int mktp, int giftCid)
	{
		NetworkManager.ClientHandle.Send(new NetSocket.Request.c2s_buy_itm { tpid = tpid, cnt = cnt, mktp = (uint)mktp, npcid = (uint)npcid, gift_cid = giftCid });
	}

	public BagItem GetItemDataBytpid(uint tpid)
	{
		foreach (BagItem item in BagItemPackIndexs.Values)
			if (item.info != null && item.info.tpid == tpid) return item;
		return null;
	}

	public int GetItemCount(int tpid)
	{
		int count = 0;
		foreach (BagItem item in BagItemPackIndexs.Values)
			if (item.info != null && item.info.tpid == tpid) count += (int)item.info.cnt;
		return count;
	}

	// An equipment item whose expiry time (seconds) has passed.
	public bool isEqpTimeOut(BaseItemInfo info)
	{
		return info.expire > 0 && info.expire * 1000L <= NetSocket.Connection.cur_server_tm;
	}

	public uint pkg_get_item_count_bytpid(Cross.Variant tpid) { return (uint)GetItemCount(tpid._int); }

	// The helper's notice of an item: its info tip.
	public void sister_helper_notice(BaseItemInfo info)
	{
		BagItem item = new BagItem();
		item.Init(info);
		UIToolTipManager.Instance.ShowPad(true, item);
	}
}
