// Stands in for the level protocol messages: entering a level (its end time and the sides' points), its end, and leaving it.
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class s2c_enter_lvl_res
	{
		public uint ltpid;
		public uint diff_lvl;
		public long end_tm;
		public List<msg_side_pt> sidept = new List<msg_side_pt>();
	}

	public class msg_side_pt
	{
		public uint sideid;
		public int pt;
	}

	public class s2c_lvl_fin
	{
		public bool real_win;
		public long close_tm;
	}

	public class c2s_leave_lvl
	{
	}
}
