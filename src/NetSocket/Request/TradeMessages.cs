// The trade protocol messages: asking a player to trade, answering, putting items and gold on the table or taking them off, locking, closing the deal and cancelling.
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class s2c_trade_req
	{
		public uint cid;
		public string name;
	}

	public class s2c_trade_add_itm
	{
		public uint cid;
		public int gold;
		public List<BaseItemInfo> add;
	}

	public class s2c_trade_rmv_itm
	{
		public uint cid;
		public List<BaseItemInfo> rmv;
	}

	/// <summary>The trade starts: cid is the player who was asked, name the one who asked.</summary>
	public class s2c_trade_start
	{
		public uint cid;
		public string name;
	}

	/// <summary>cid locked (or unlocked) his side of the table.</summary>
	public class s2c_trade_lock
	{
		public uint cid;
		public bool @lock;
	}

	/// <summary>The trade is done.</summary>
	public class s2c_trade_done { }

	/// <summary>The other side cancelled the trade.</summary>
	public class s2c_cancel_trade { }

	public class c2s_trade_req
	{
		public uint cid;
	}

	public class c2s_trade_req_confirm
	{
		public uint cid;
		public bool agree;
	}

	public class c2s_trade_add_itm
	{
		public uint gold;
		public uint yb;
		public List<uint> ids;
	}

	public class c2s_trade_rmv_itm
	{
		public List<uint> ids;
	}

	public class c2s_trade_lock { }
	public class c2s_trade_done { }
	public class c2s_cancel_trade { }
}
