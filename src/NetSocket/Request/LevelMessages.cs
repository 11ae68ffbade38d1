// The level protocol messages: entering a level (its end time and the sides' points), its end, and leaving it.
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class s2c_enter_lvl_res
	{
		public uint ltpid;
		public uint llid;
		public uint diff_lvl;
		public long end_tm;
		public List<msg_side_pt> sidept = new List<msg_side_pt>();
	}

	public class msg_side_pt
	{
		public uint sideid;
		public int pt;
	}

	/// <summary>The story missions reached: chapter is the highest chapter opened.</summary>
	public class s2c_get_lvlmis_res
	{
		public uint chapter;
		public uint idx;
		public bool is_enter;
		public List<msg_lvlmis_line> misline;
	}

	public class c2s_get_lvlmis
	{
	}

	public class msg_lvlmis_line
	{
		public uint lmisid;
	}

	public class s2c_lvl_fin
	{
		public bool real_win;
		public long close_tm;
	}

	public class c2s_enter_lvl
	{
		public uint ltpid;
		public uint sid;
		public uint diff_lvl;
		public uint tp;
		public uint npcid;
		public uint llid;
		public uint cost_tp;
		public uint buy_enter_lvl;
		public int rank;
		public uint goto_map;
	}

	public class c2s_leave_lvl
	{
	}
}
