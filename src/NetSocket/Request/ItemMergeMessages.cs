// The item merge (compose) protocol messages: a recipe with the equipment and item stacks it uses, and the server's result.
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class c2s_itm_merge
	{
		public uint id;
		public List<uint> cost_eqps;
		public List<msg_modcnts> cost_itms;
		public List<msg_modcnts> rate_itms;
		public int rate_yb_id;
	}

	/// <summary>A merge's result: res 0 is success, id the recipe.</summary>
	public class s2c_itm_merge_res
	{
		public int res;
		public uint id;
	}

	public class c2s_sort_pkg
	{
		public int tp;
	}
}
