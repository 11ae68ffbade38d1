// The rank store (GameDataManager.rankData): asks the server for rank pages and the arena ladder, and hands the answers to the rank pad.
using NetSocket.Request;

public class RankData
{
	uint ladderRnkTp;

	public void get_rank_info_by_tp(uint tp, uint begin, uint end) { get_rank_info_with_carr(tp, begin, end, 0); }

	public void get_rank_info_with_carr(uint tp, uint begin, uint end, uint carr)
	{
		NetworkManager.ClientHandle.Send(new c2s_get_rank_info { rnk_tp = tp, begin_idx = begin, end_idx = end, carr = carr });
	}

	public void onRankInfo(s2c_get_rank_info_res data) { GUIManager.PadRank.refreshRank(data); }

	// The arena ladder tab: the player's own place, and a page of the ladder (tp is the rank type of the tab its rows fill).
	public void GetOleraneSelfInfo() { NetworkManager.ClientHandle.Send(new c2s_olarena_ladder { tp = (int)olarenasub_op.olarenasub_op_get_self_info }); }

	public void GetOleraneInfo(uint tp, uint begin, uint end)
	{
		ladderRnkTp = tp;
		NetworkManager.ClientHandle.Send(new c2s_olarena_ladder { tp = (int)olarenasub_op.olarenasub_op_get_ladder_info, begin_idx = begin, end_idx = end });
	}

	public void onOlarenaLadder(s2c_olarena_ladder data)
	{
		if (!GUIManager.PadRank.isShow) return;
		if (data.tp == (int)olarenasub_op.olarenasub_op_get_self_info) GUIManager.PadRank.SetMyPvpRank(data);
		if (data.tp != (int)olarenasub_op.olarenasub_op_get_ladder_info || data.infos == null) return;
		s2c_get_rank_info_res page = new s2c_get_rank_info_res { rnk_tp = ladderRnkTp, self_idx = data.self != null ? data.self.rank + 1 : 0 };
		foreach (msg_olarena_challenge c in data.infos)
			page.infos.Add(new msg_rank_info { cid = (int)c.id, isMon = c.ismon, rnkv = (uint)c.combpt, camp = c.camp, carr = c.carr,
				name = c.ismon ? SystemManager.database.GetLanguagePark("monName", c.id.ToString()) : c.name });
		if (page.infos.Count > 0) page.begin_idx = data.infos[0].rank;
		GUIManager.PadRank.refreshRank(page);
	}
}
