// The cross-server arena protocol messages: the player's arena record, awards, matching and the cross-server boss news.
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>Asks for the rows begin_idx..end_idx of the weekly arena rank list.</summary>
	public class c2s_week_arena_list
	{
		public int tp;
		public int begin_idx;
		public int end_idx;
	}

	/// <summary>A page of the weekly arena rank list from begin_idx on; self_idx is the player's place (0 = unranked).</summary>
	public class s2c_week_arena_list
	{
		public int begin_idx;
		public int self_idx;
		public List<msg_rank_info> infos = new List<msg_rank_info>();
	}

	public class c2s_get_arena_info
	{
		public uint id;
	}

	public class c2s_daily_arena_info
	{
		public int tp;
	}

	public class c2s_get_arena_rmis
	{
		public uint rmis;
	}

	/// <summary>The player's record in arena id: fights, wins, losses, points (pt, pt_y yesterday's), yesterday's award claimed (arena_yest_awd > 0).</summary>
	public class s2c_arena
	{
		public uint id;
		public int fcnt;
		public int win;
		public int lose;
		public int pt;
		public int pt_y;
		public int arena_yest_awd;
	}

	/// <summary>Arena awards: the weekly honour points and place (self_idx, -1 = none), the win streak and the streak targets claimed.</summary>
	public class s2c_award_res
	{
		public int tp;
		public uint cw_hexpt;
		public int self_idx = -1;
		public int win;
		public int cwin;
		public int max_cwin;
		public List<int> gotawd = new List<int>();
	}

	public class c2s_award
	{
		public int tp;
		public uint id;
	}

	/// <summary>A match is searched for (or found): the opponent's name.</summary>
	public class s2c_check_in_lvl_res
	{
		public bool matched;
		public uint ltpid;
		public string name;
	}

	public class c2s_check_in_lvl
	{
		public uint id;
		public bool multi;
		public bool cancel;
	}

	/// <summary>Cross-server boss news: the boss monid, its damage list (first = top) and its killer's name.</summary>
	public class s2c_bsserver_msg_res
	{
		public uint monid;
		public List<msg_dmg> dmglist;
		public string klname = string.Empty;
	}

	public class c2s_bsboss_info
	{
		public uint mid;
	}

	public class c2s_check_in_bs_boss
	{
		public uint ltpid;
		public int tp;
	}

	public class c2s_buy_lvl_cnt
	{
		public uint ltpid;
		public int cnt;
	}

	/// <summary>The player's shared entry pools.</summary>
	public class s2c_lvlshare
	{
		public List<msg_lvlshare> shares;
	}

	public class msg_dmg
	{
		public string name;
		public int dmg;
	}
}
