// The marriage protocol messages: proposals, divorce, couple info, interactions, flowers, sweetness and the couple dungeon.
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>tp picks the action (see MarryData); the other fields are the action's arguments.</summary>
	public class c2s_marry
	{
		public int tp;
		public uint cid;
		public uint id;
		public uint tpid;
		public uint cnt;
		public int agree;
		public int autobuy;
	}

	/// <summary>The server's marriage answer; tp says which action it answers (same codes as c2s_marry).</summary>
	public class s2c_marry_res
	{
		public int tp;
		public int id;
		public uint cid;
		public string name;
		public int lvl;
		public int pt;
		public int swlvl;
		public int swpt;
		public int mateswlvl;
		public int matelvl;
		public int agree;
		public msg_marry_mate mate;
		public List<msg_marry_marryeqp> marryeqp = new List<msg_marry_marryeqp>();
		public List<msg_marry_dlglog> dlglog = new List<msg_marry_dlglog>();
		public List<msg_marry_dlg_cnts> dlg_cnts = new List<msg_marry_dlg_cnts>();
		public List<msg_marry_marry_levels> marry_levels = new List<msg_marry_marry_levels>();
	}

	public class msg_marry_mate
	{
		public uint cid;
		public string name;
		public bool iswife;
	}

	public class msg_marry_marryeqp
	{
		public uint tpid;
	}

	public class msg_marry_dlglog
	{
		public uint dlgid;
		public long tm;
		public msg_marry_mate mate;
	}

	public class msg_marry_dlg_cnts
	{
		public int dlgid;
		public uint cnt;
	}

	public class msg_marry_marry_levels
	{
		public uint ltpid;
		public int diff_lvl;
		public long createtm;
	}
}
