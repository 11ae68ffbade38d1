// The missing team setup pad: opened again after a ready check, creates the player's team and lists the players asking to join it.
using System.Collections.Generic;
using UnityEngine;

public class Teampanel : PadBase
{
	public GameObject joinGrid;
	public temp_add_join joinTemple;
	readonly List<temp_add_join> rows = new List<temp_add_join>();

	public void creatTeam() { GameDataManager.teamData.create_teamToCid((int)PlayerManager.characterInfo.cid); }

	public override void ShowPad(bool isShow)
	{
		base.ShowPad(isShow);
		if (isShow) ShowJoinReqs();
	}

	// One row per join request; rows are kept and reused.
	public void ShowJoinReqs()
	{
		List<team_join_reqs> reqs = GameDataManager.teamData.joinReqs;
		while (rows.Count < reqs.Count) rows.Add(NGUITools.AddChild(joinGrid, joinTemple.gameObject).GetComponent<temp_add_join>());
		for (int i = 0; i < rows.Count; i++)
		{
			rows[i].gameObject.SetActive(i < reqs.Count);
			if (i < reqs.Count) rows[i].SetData(reqs[i]);
		}
	}
}
