// Stands in for the cross-server arena store (GameDataManager.arenaData): asks the server for the weekly arena rank list.
using NetSocket.Request;

public class ArenaData
{
	public void GetWeekArenaList(int tp, int begin, int end) { NetworkManager.ClientHandle.Send(new c2s_week_arena_list { tp = tp, begin_idx = begin, end_idx = end }); }
}
