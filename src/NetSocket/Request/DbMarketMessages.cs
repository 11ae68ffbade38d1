// The double-currency market's messages: the items on sale and their sale windows.
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class c2s_get_dbmkt_itm
	{
	}

	public class s2c_get_dbmkt_itm_res
	{
		public List<ShopItmsInfo> itms = new List<ShopItmsInfo>();
	}

	/// <summary>stm is the sale's start (server seconds) and estm its length.</summary>
	public class ShopItmsInfo
	{
		public uint tpid;
		public int stm;
		public int estm;
	}
}
