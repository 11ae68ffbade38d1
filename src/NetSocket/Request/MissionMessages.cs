// The mission protocol messages the arena hall uses: commit a mission, accept and ask about a recurring mission, and their answers.
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class c2s_commit_mis
	{
		public uint id;
	}

	public class c2s_accept_rmis
	{
		public uint id;
	}

	public class c2s_get_rmis_info
	{
		public uint rmis;
	}

	/// <summary>The player's progress in recurring mission rmis: done today (fincnt) and the mission to take next (misid).</summary>
	public class s2c_rmis_info
	{
		public uint rmis;
		public int fincnt;
		public uint misid;
	}

	/// <summary>The missions the player has accepted.</summary>
	public class s2c_accepted_mis
	{
		public List<uint> ids;
	}
}
