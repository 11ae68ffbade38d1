// The game's missing activity hall pad (GUIManager.ActivityHallPanel): the selected activity row and the arena ladder, self info and fight logs the server sends.
using System.Collections.Generic;
using Cross;
using NetSocket.Request;
using UnityEngine;

public class ActivityHallPanel : PadBase
{
	public GameObject JoinIn;
	public GameObject getAwardsBtn;
	public UILabel actDesc;
	public int ActIndex;
	public Variant currAct;
	public bool cd_lock;
	public bool _isChallenged;
	public s2c_olarena_ladder ladder;
	public s2c_olarena_ladder self;
	public List<msg_olarena_logs> logs = new List<msg_olarena_logs>();

	public void FreshData(s2c_olarena_ladder data) { ladder = data; }
	public void SetSelfInfo(s2c_olarena_ladder data) { self = data; }
	public void setlogInfo(List<msg_olarena_logs> list) { logs = list; }
	public void SetGetAwardsButton(s2c_olarena_ladder data) { getAwardsBtn.SetActive(data != null); }

	// The selected activity's description.
	public void ShowItems()
	{
		actDesc.text = currAct != null && currAct.ContainsKey("desc") ? SystemManager.database.GetLanguagePark("activity_desc", currAct["desc"]._str) : string.Empty;
	}
}
