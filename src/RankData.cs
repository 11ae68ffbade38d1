// The rank store (GameDataManager.rankData): asks the server for rank pages and the arena ladder, and hands the answers to the rank pad.
using NetSocket.Request;

public class RankData
{
	public void get_rank_info_by_tp(uint tp, uint begin, uint end) { get_rank_info_with_carr(tp, begin, end, 0); }

	public void get_rank_info_with_carr(uint tp, uint begin, uint end, uint carr)
	{
		NetworkManager.ClientHandle.Send(new c2s_get_rank_info { rnk_tp = tp, begin_idx = begin, end_idx = end, carr = carr });
	}

	public void onRankInfo(s2c_get_rank_info_res data) { GUIManager.PadRank.refreshRank(data); }

	// The arena ladder tab: the player's own place, and a page of the ladder (tp is the rank type of the tab).
	public void GetOleraneSelfInfo() { NetworkManager.ClientHandle.Send(new c2s_olarena_ladder { tp = (int)olarenasub_op.olarenasub_op_get_self_info }); }

	public void GetOleraneInfo(uint tp, uint begin, uint end)
	{
		NetworkManager.ClientHandle.Send(new c2s_olarena_ladder { tp = (int)olarenasub_op.olarenasub_op_get_ladder_info, begin_idx = begin, end_idx = end });
	}

	public void onOlarenaLadder(s2c_olarena_ladder data)
	{
		if (data.tp == (int)olarenasub_op.olarenasub_op_get_self_info && GUIManager.PadRank.isShow) GUIManager.PadRank.SetMyPvpRank(data);
	}
}
