// The level instance and entry-count protocol: a level instance the player opened (llid) at a difficulty, and the entries left per level.
using System.Collections.Generic;

namespace Torlevo.Unity
{
	public class msg_lvls
	{
		public uint llid;
		public uint diff_lvl;
	}
}

namespace NetSocket.Request
{
	public class s2c_create_lvl_res
	{
		public uint ltpid;
		public uint llid;
		public uint diff_lvl;
	}

	public class s2c_lvl_cnt_info
	{
		public List<msg_lvl_cnt> cnts;
	}

	public class msg_lvl_cnt
	{
		public uint ltpid;
		public int diff;
		public int free_cnt;
		public int buy_cnt;
	}
}
