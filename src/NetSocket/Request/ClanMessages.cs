// The clan invite and item split protocol messages.
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class c2s_invite_add_clan
	{
		public uint cid;
	}

	public class c2s_agree_invite_add_clan { }

	/// <summary>The cids of the player's clan members.</summary>
	public class s2c_clan_members
	{
		public List<uint> cids;
	}

	public class c2s_split_item
	{
		public uint id;
		public uint cnt;
	}
}
