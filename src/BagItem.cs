// The bag item model: an item template id with its config entry and instance info.
using Cross;

public class BagItem
{
	public PositionType posType = PositionType.None;
	public BaseItemInfo info;
	public Variant baseItemTemp;
	public BagItemType type;

	public string itemName { get { return SystemManager.database.GetLanguagePark("itemname", info.tpid.ToString()); } }

	public static BagItem Create(BagItemType type)
	{
		return new BagItem { type = type };
	}

	public void Init(uint tpid)
	{
		info = new BaseItemInfo { tpid = tpid, cnt = 1 };
		baseItemTemp = LoadConfigManager.svrItemConfig.get_item_conf(tpid);
		Variant qual = GetBaseItemTempValue("qual");
		if (qual != null)
			info.qual = qual._uint;
	}

	// An item instance the server sent: its template from the config, its own info kept; the config's tp 2 (equipment, as GuiBagItem reads it) makes it Equement.
	public void Init(BaseItemInfo item)
	{
		Init(item.tpid);
		info = item;
		if (type == BagItemType.NONE_BAG_TYPE && baseItemTemp != null) type = baseItemTemp["tp"]._int == 2 ? BagItemType.Equement : BagItemType.Generic;
	}

	/// <summary>A value of the template's "conf", or null when the item or the key is missing.</summary>
	public Variant GetBaseItemTempValue(string key)
	{
		if (baseItemTemp == null || !baseItemTemp.ContainsKey("conf") || !baseItemTemp["conf"].ContainsKey(key))
			return null;
		return baseItemTemp["conf"][key];
	}
}
