// The game's missing activity hall pad (GUIManager.ActivityHallPanel): the activity rows and the selected one's description, and the arena ladder: opponent cards, the own place, the fight logs and the award button.
using System.Collections.Generic;
using Cross;
using NetSocket.Request;
using UnityEngine;

public class ActivityHallPanel : PadBase
{
	public GameObject JoinIn;
	public GameObject getAwardsBtn;
	public UILabel actDesc;
	public UILabel selfRank;
	// Activity rows sit at acts/<index>/act: ActivityPrefab.OnClickAct reads the index from the parent's name.
	public Transform acts;
	public ModePanel[] modes;
	public LogTemplate[] logRows;
	public int ActIndex;
	public Variant currAct;
	// The challenge cooldown: a challenge starts it for client_general challenge_lvl "cd" seconds; the clear answer (tp 4) ends it.
	float cdEnd;
	public bool cd_lock
	{
		get { return Time.time < cdEnd; }
		set { cdEnd = value ? Time.time + LoadConfigManager.clientGeneralConfig.GetChallengelvl()["cd"]._float : 0; }
	}
	public bool _isChallenged;
	public s2c_olarena_ladder ladder;
	public s2c_olarena_ladder self;
	public List<msg_olarena_logs> logs = new List<msg_olarena_logs>();

	public override void ShowPad(bool isShow)
	{
		base.ShowPad(isShow);
		if (!isShow) return;
		ShowActs();
		GameDataManager.activityData.GetChallengePlayerInfo();
		GameDataManager.activityData.GetSelfChallengeInfoMsg();
		GameDataManager.activityData.sendGetChallengeLogMsg();
	}

	// The hall's activities: client_general common "activity_hall" [{"name" (activity_view_xml key), "tex", "desc" (activity_desc key), "isopen"}].
	void ShowActs()
	{
		Variant list = LoadConfigManager.clientGeneralConfig.GetCommonConf("activity_hall");
		for (int i = 0; list != null && i < list.Count; i++)
		{
			ActivityPrefab row = acts.Find(i + "/act").GetComponent<ActivityPrefab>();
			row.SetInfo(SystemManager.database.GetLanguagePark("activity_view_xml", list[i]["name"]._str), string.Empty, list[i]["tex"]._str, string.Empty, list[i]);
			UIEventListener.Get(row.gameObject).onClick = go => row.OnClickAct();
		}
	}

	// The ladder's opponents, one card each; the cards are built only while the hall is open.
	public void FreshData(s2c_olarena_ladder data)
	{
		ladder = data;
		if (!isShow) return;
		for (int i = 0; i < modes.Length; i++)
		{
			bool has = data.infos != null && i < data.infos.Count;
			modes[i].gameObject.SetActive(has);
			if (has) modes[i].SetValue(new ChallengeData(data.infos[i]));
		}
	}

	public void SetSelfInfo(s2c_olarena_ladder data)
	{
		self = data;
		selfRank.text = data.self == null || data.self.rank < 0 ? SystemManager.database.GetLanguagePark("rank_panel", "noRank") : (data.self.rank + 1).ToString();
	}

	public void setlogInfo(List<msg_olarena_logs> list)
	{
		logs = list;
		for (int i = 0; i < logRows.Length; i++)
		{
			logRows[i].gameObject.SetActive(i < list.Count);
			if (i < list.Count) logRows[i].SetValue(list[i]);
		}
	}

	public void SetGetAwardsButton(s2c_olarena_ladder data) { getAwardsBtn.SetActive(data.can_awd); }

	public void OnGetAwards() { GameDataManager.activityData.SendGetAwards(); }
	public void OnBuyTimes() { UIToolTipManager.Instance.ToolPvpBuyCountTip.Show(); }
	public void OnClearCd() { GameDataManager.activityData.sendClearCdTimeMsg(); }
	public void OpenCrossHall() { GUIManager.crossServiceHall.ShowPad(true); }
	public void OnClickClose() { ShowPad(false); }

	// The selected activity's description.
	public void ShowItems()
	{
		actDesc.text = currAct != null && currAct.ContainsKey("desc") ? SystemManager.database.GetLanguagePark("activity_desc", currAct["desc"]._str) : string.Empty;
	}
}
