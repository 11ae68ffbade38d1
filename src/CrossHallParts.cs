// The cross-server hall's missing widgets: a weekly reward row, the match view, a boss card and the boss award view.
using Cross;
using UnityEngine;

public class WeekRankData : MonoBehaviour
{
	public UILabel RankLab;
	public GuiBagItem[] RankAwds;
}

public class MatchScriptCtrl : MonoBehaviour
{
	public UILabel SelfName;
	public UILabel SelfInfo;
	public UILabel EnemyName;

	public void ShowMatch() { gameObject.SetActive(true); }

	public void SetSelfInfo(Variant info)
	{
		SelfName.text = info["name"]._str;
		SelfInfo.text = info["dw"]._str + " " + info["pt"]._str + " " + info["winrate"]._str;
		EnemyName.text = string.Empty;
	}

	public void setEnemyInfo(NetSocket.Request.s2c_check_in_lvl_res data) { EnemyName.text = data.name; }
}

public class CrossBossCtrl : MonoBehaviour
{
	public uint mid;
	public bool isSelect;
	public UILabel LvlLab;
	public UILabel HurtLab;
	public UILabel KillLab;
	public GameObject Select;

	// The boss model is art: nothing to show or hide in this host.
	public void isShowBossModel(bool show) { }

	public void SetBossInfo(Variant data)
	{
		mid = data["mid"];
		LvlLab.text = data["lvl"]._str;
		HurtLab.text = data.ContainsKey("hurt") ? data["hurt"]._str : string.Empty;
		KillLab.text = data.ContainsKey("kill") ? data["kill"]._str : string.Empty;
	}

	// Selects this card and clears the others beside it.
	public void OnClickBg()
	{
		foreach (CrossBossCtrl c in transform.parent.GetComponentsInChildren<CrossBossCtrl>()) { c.isSelect = c == this; c.Select.SetActive(c.isSelect); }
	}
}

public class BossAwdCtr : MonoBehaviour
{
	public UILabel RankItemsLab;
	public UILabel DropLab;
	public UILabel LastHitLab;

	// The damage-rank bands ({"awd", "minidx", "maxidx"} and "mid"), the boss's drops and the last-hit award items, as counts.
	public void InitRankItems(Variant hurt) { RankItemsLab.text = (hurt.Count - 1).ToString(); }
	public void InitBossDrop(Variant drop) { DropLab.text = drop.Count.ToString(); }
	public void InitLastHit(Variant itm) { LastHitLab.text = itm.Count.ToString(); }
}
