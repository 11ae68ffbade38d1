// The cross-server arena store (GameDataManager.arenaData): the player's arena records, and the requests for them and the arena lists.
using System.Collections.Generic;
using NetSocket.Request;

public class ArenaData
{
	readonly Dictionary<uint, s2c_arena> arenas = new Dictionary<uint, s2c_arena>();

	public void onArena(s2c_arena data)
	{
		arenas[data.id] = data;
		GUIManager.crossServiceHall.refreshArenaUI();
	}

	public s2c_arena get_arena_info_by_id(uint id) { s2c_arena a; return arenas.TryGetValue(id, out a) ? a : null; }

	public void get_arena_info() { NetworkManager.ClientHandle.Send(new c2s_get_arena_info()); }

	public void GetDailyArenaInfo(int tp) { NetworkManager.ClientHandle.Send(new c2s_daily_arena_info { tp = tp }); }

	public void get_rmis_info(uint rmis) { NetworkManager.ClientHandle.Send(new c2s_get_arena_rmis { rmis = rmis }); }

	public void GetWeekArenaList(int tp, int begin, int end) { NetworkManager.ClientHandle.Send(new c2s_week_arena_list { tp = tp, begin_idx = begin, end_idx = end }); }

	// The weekly list fills the rank pad's cross-server tab (rank type 3) while that pad is shown.
	public void onWeekArenaList(s2c_week_arena_list data)
	{
		if (!GUIManager.PadRank.isShow) return;
		GUIManager.PadRank.refreshRank(new s2c_get_rank_info_res { rnk_tp = 3, begin_idx = (uint)data.begin_idx, self_idx = data.self_idx, infos = data.infos });
	}
}
