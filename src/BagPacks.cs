// Stands in for the game's bag (PlayerManager.bagPacks): the items held, by bag slot.
using System.Collections.Generic;

public class BagPacks
{
	public Dictionary<uint, BagItem> BagItemPackIndexs = new Dictionary<uint, BagItem>();
	public int bagOpenCount = 100;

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
}
