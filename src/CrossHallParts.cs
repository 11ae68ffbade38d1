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
		SelfInfo.text = SystemManager.database.GetLanguagePark("division", info["dw"]._str) + " " + info["pt"]._str + " " + info["winrate"]._str;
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
	public UILabel[] RankLabs;
	public GuiBagItem[] RankItems;
	public GuiBagItem[] DropItems;
	public GuiBagItem[] LastHitItems;

	// The damage-rank bands ({"awd": [{"id", "cnt"}], "minidx", "maxidx"} by index, and "mid"): each band's ranks and first reward item.
	public void InitRankItems(Variant hurt)
	{
		for (int i = 0; i < RankLabs.Length; i++)
		{
			Variant band = hurt[i];
			RankLabs[i].gameObject.SetActive(band != null);
			if (band != null) RankLabs[i].text = band["minidx"]._str + "-" + band["maxidx"]._str;
			Fill(new[] { RankItems[i] }, band == null ? new Variant() : band["awd"]);
		}
	}

	// The boss's drops and the last hit's award items ([{"id", "cnt"}]).
	public void InitBossDrop(Variant drop) { Fill(DropItems, drop); }
	public void InitLastHit(Variant itm) { Fill(LastHitItems, itm); }

	static void Fill(GuiBagItem[] slots, Variant items)
	{
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].gameObject.SetActive(i < items.Count);
			if (i < items.Count) { slots[i].SetValue(items[i]["id"]._int); slots[i].SetItemNum(items[i]["cnt"]._int); }
		}
	}
}
