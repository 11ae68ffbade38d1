namespace NetSocket.Request
{
	public interface Iclient_requst
	{
	}

	/// <summary>One page of a rank list: rows from begin_idx on; self_idx is the player's place (0 = unranked).</summary>
	public class s2c_get_rank_info_res
	{
		public uint rnk_tp;
		public uint begin_idx;
		public int self_idx;
		public System.Collections.Generic.List<msg_rank_info> infos = new System.Collections.Generic.List<msg_rank_info>();
	}

	public class msg_rank_info
	{
		public int cid;
		public string name;
		public string url;
		public int sex;
		public int camp;
		public int carr;
		public int carrlvl;
		public int clanid;
		public int vip;
		public int level;
		public int gold;
		public int tpid;
		public uint rnkv;
		public bool isMon;
	}

	/// <summary>Asks for the rows begin_idx..end_idx of a rank list; carr filters by class when set.</summary>
	public class c2s_get_rank_info
	{
		public uint rnk_tp;
		public uint begin_idx;
		public uint end_idx;
		public uint carr;
	}
}
