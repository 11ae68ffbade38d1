// The timed-event protocol messages: event info and reward claims (tp is a ract_type).
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>ractid picks the event; a claim also names the reward (awdid) and its row (idx).</summary>
	public class c2s_get_ract
	{
		public int tp;
		public uint ractid;
		public uint awdid;
		public uint idx;
	}

	/// <summary>Info or claim answer for event ractid; -9999999 marks a time or flag the server did not send.</summary>
	public class s2c_get_ract_res
	{
		public int tp;
		public uint ractid;
		public long firstracttm = -99999999;
		public long combracttm = -99999999;
		public List<awdacts> awdacts = new List<awdacts>();
		public List<awdacts> target_acts = new List<awdacts>();
		public uint tid;
		public int leftcnt;
		public bool selfgot;
		public int fget = -9999999;
		public bool gotawd;
		public uint rnkv;
		public uint self_idx;
		public ybract ybract;
		public List<top> top;	// rank leaders
		public List<first_mode> finAwdState;
		public List<first_mode> encAwdState;
	}
}
