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
