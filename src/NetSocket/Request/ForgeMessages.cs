// The forge protocol messages: forge/inlay/decompose requests and the server's answers.
using System.Collections.Generic;
using NetSocket.Receive;

namespace NetSocket.Request
{
	/// <summary>Every forge action; tp tells which (1 strengthen, 2 attach, 8 shift, 11 open slot, 12 transfer, 14 soul...).</summary>
	public class c2s_eqp_forge
	{
		public uint id;
		public int tp;
		public bool useprt;
		public uint tar_lvl;
		public int rateitem;
		public uint targetid;
		public uint itmid;
		public bool enhance;
		public uint grpid;
		public int stn_idx;
		public List<msg_cost_itms> cost_itms;
	}

	public class c2s_embed_stone
	{
		public uint eqpid;
		public List<uint> stnids;
		public List<uint> stn_idxs;
	}

	public class c2s_remove_stone
	{
		public uint eqpid;
		public uint stnid;
	}

	public class c2s_eqp_decomp
	{
		public uint eqpid;
		public bool restore;
	}

	public class c2s_eqp_modify
	{
		public int tp;
		public uint eqpid;
	}

	/// <summary>The worn equipment; replaces the one held.</summary>
	public class s2c_eqp_list
	{
		public List<BaseItemInfo> eqps;
	}

	/// <summary>A forge action's result: res 0 is success; the item id now has what the action tp changed: forge level flvl (1),
	/// attached attribute (9, 10), stones (11; also the answer to an inlay or removal), transfer level t_lvl (12), soul level fh (14, 15).</summary>
	public class s2c_eqp_forge_res
	{
		public int res;
		public int tp;
		public uint id;
		public uint flvl;
		public AdditionAtt addition_att;
		public List<StoneInfo> stn;
		public uint t_lvl;
		public uint fh;
	}
}
