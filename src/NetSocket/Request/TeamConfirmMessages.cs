// The team ready-check protocol: the check starts, members answer, a member is confirmed, a member cannot enter.
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>The leader starts the ready check for these members.</summary>
	public class s2c_team_confirm
	{
		public List<team_teammate> members;
	}

	/// <summary>An answer to the ready check: agree, for the member cid (the leader forwards members' answers).</summary>
	public class c2s_team_confirm
	{
		public bool agree;
		public uint cid;
	}

	/// <summary>Member cid has confirmed.</summary>
	public class s2c_create_team_res
	{
		public uint cid;
	}

	/// <summary>Member cid cannot enter the level: res is the error code.</summary>
	public class s2c_lvl_err_msg
	{
		public int res;
		public int cid;
	}
}
