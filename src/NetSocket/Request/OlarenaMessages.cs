// The arena ladder protocol messages (tp is an olarenasub_op).
using System.Collections.Generic;

namespace NetSocket.Request
{
	public class c2s_olarena_ladder
	{
		public int tp;
		public uint begin_idx;
		public uint end_idx;
		public uint count;
	}

	/// <summary>The player's own ladder place: rank counts from 0, below 0 = not on the ladder.</summary>
	public class msg_olarena_self
	{
		public int rank;
	}

	public class s2c_olarena_ladder
	{
		public int tp;
		public List<msg_olarena_logs> logs;
		public msg_olarena_self self;
		public List<msg_olarena_challenge> infos;
		// The challenges left after charging (tp 3).
		public uint count;
		// Whether a ladder award is left to claim (tp 6).
		public bool can_awd;
	}
}

/// <summary>One arena fight of the player: against enemy_name, attacking or defending, won or lost, the rank after it.</summary>
public class msg_olarena_logs
{
	public string enemy_name;
	public bool is_attack;
	public bool is_win;
	public uint rank_new;
	public uint tm;
}
