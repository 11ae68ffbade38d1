// The friends and team protocol messages (requests and server answers).
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>tp: MsgSerDefine.SERIAL_ID_BUDDY (friends), _NEAR (strangers) or _BLACK (blacklist).</summary>
	public class c2s_add_buddy
	{
		public uint fcid;
		public uint tp;
	}

	public class c2s_rmv_buddy
	{
		public uint fcid;
		public uint tp;
	}

	public class c2s_get_recommend_buddy
	{
	}

	public class c2s_query_online_buddy
	{
	}

	/// <summary>The whole list of one kind; replaces the one held.</summary>
	public class s2c_buddy_list
	{
		public uint tp;
		public List<msg_buddy> buddies;
	}

	public class s2c_add_buddy
	{
		public uint tp;
		public msg_buddy buddy;
	}

	public class s2c_rmv_buddy
	{
		public uint fcid;
		public uint tp;
	}

	/// <summary>Suggested players; isAddfriend marks those who asked to be the player's friend.</summary>
	public class s2c_recommend_buddy
	{
		public List<msg_buddy> buddies;
	}

	/// <summary>The cids of the listed players who are online now.</summary>
	public class s2c_online_buddy
	{
		public List<uint> cids;
	}

	public class c2s_create_team
	{
		public uint cid;
	}

	public class c2s_invite_join_team
	{
		public uint cid;
	}

	public class c2s_join_team
	{
		public uint cid;
	}

	/// <summary>A chat line on channel tp (5: private, the line starting with "/name ").</summary>
	public class c2s_chat
	{
		public uint tp;
		public string msg;
	}

	/// <summary>The players asking to join the player's team; replaces the list held.</summary>
	public class s2c_team_join_reqs
	{
		public List<team_join_reqs> reqs;
	}

	/// <summary>The leader's answer to cid's request to join.</summary>
	public class c2s_confirm_join_team
	{
		public uint cid;
		public bool agree;
	}

	/// <summary>The player's team: its leader's cid, 0 when the player has no team.</summary>
	public class s2c_team_info
	{
		public uint leader;
		public List<team_teammate> members;
	}
}
