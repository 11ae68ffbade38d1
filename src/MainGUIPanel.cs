// The missing main screen pad: the skill bar and the red dots on its friends and system-settings buttons.
using UnityEngine;

public class MainGUIPanel : PadBase
{
	public GameObject buddyRed;
	public GameObject systemRed;
	// The skill bar of the player in the world.
	public PlayerSkillUseController skillPad;

	// The skill bar's slots 1 to 5 sit at their positions (the missing prefab's values).
	protected override void Awake() { for (int i = 1; i <= 5; i++) skillPad.GetSkillBtnByIndex(i).skillPos = i; }

	// The festival events and combat-power diagnosis buttons.
	public void OnClickFestival() { GUIManager.OpenWindow(open_window_type.FestivalPanel); }
	public void OnClickStronger() { GUIManager.OpenWindow(open_window_type.GetStrongerPanel); }

	public void setBuddyRedPoint() { buddyRed.SetActive(GUIManager.FriendPanel.IsNeedShowRed()); }

	public void SetSystemSettingRed(bool show) { systemRed.SetActive(show); }

	// Red dots on the main screen's buttons by index (11 festival events, 12 new-server events).
	public void RedBack(bool show, int index) { transform.Find("RedBack" + index).gameObject.SetActive(show); }
	public void ShowUIRemind() { int n = 0; foreach (int t in GameDataManager.lguiNewKfActivityData.ChargeBackRedTips) n += t; RedBack(n > 0, 12); }

	// The selected player's head: his name; a tap on it opens what can be done with him.
	public GameObject otherHead;
	public UILabel otherName;
	public void ShowOtherPlayerHead(bool show) { otherHead.SetActive(show); otherName.text = GUIManager.TradPanel.Name; }
	public void OnClickOtherHead() { GUIManager.TradPanel.ShowPanel(true, trade_panel_type.SeeTip); }
	public void OnClickFollow() { RemotePlayerManager.Instance.SetFollowTarget(RemotePlayerManager.Instance.get_iid_by_cid(GUIManager.TradPanel.TradePid)); }

	// The role's hp/shield bars are art of the missing main screen.
	public void UpdateRoleValue() { }

	// The PK mode the server set ("pkstate" texts); the exp the experience level gave.
	public UILabel pkState;
	public UILabel fbExp;
	public void ChangePk(int state) { pkState.text = SystemManager.database.GetLanguagePark("pkstate", state.ToString()); }
	public void ShowFbExpInfo(bool show) { fbExp.gameObject.SetActive(show); fbExp.text = GUIManager.CopyEndPanel.expLevelExp.ToString(); }
	// Auto-fight: the player heads for the level's fighting ground (its config's "x", "y").
	public void OnClickAutoGame()
	{
		Cross.Variant conf = GUIManager.CopyGuidePanel._curClientConf;
		if (conf != null && conf.ContainsKey("x")) GUIManager.CopyGuidePanel.autokillmon(GUIManager.CopyGuidePanel._getCurMap(), conf["x"], conf["y"]);
	}

	// A level's guide takes the screen: the main screen hides.
	public void HideMainUI() { ShowPad(false); }

	// The guide arrow and mission check are art of the missing main screen.
	public void ShowArrow(bool show, bool isMission) { }
	public void CheckLevelOrMission() { }

	// The bottom reminder icons by type (2 pet or guard, 5 cloak, 7 vip); a click opens what the icon reminds of.
	public void ShowBottomTip(int type, bool show) { transform.Find("BottomTip" + type).gameObject.SetActive(show); }
	public void OnClickBottomTip(GameObject tip)
	{
		tip.SetActive(false);
		if (tip.name == "BottomTip2") GUIManager.ExperiencePanel.notifyPetTimeOutCallback();
		else if (tip.name == "BottomTip5") GUIManager.ExperiencePanel.notifyCloakTimeOutCallback();
	}

	// The ride trial's countdown: the seconds left kept under "<cid>_320"; when they run out the ride page offers the rides to buy.
	public UILabel rideTimer;
	public void setRidertimer() { CancelInvoke("RideTick"); RideTick(); }
	void RideTick()
	{
		string key = PlayerManager.characterInfo.cid + "_320";
		int left = PlayerPrefs.GetInt(key, 0);
		rideTimer.gameObject.SetActive(left > 0);
		rideTimer.text = TimerManager.get_time_ydms((uint)System.Math.Max(left, 0));
		if (left <= 0) return;
		PlayerPrefs.SetInt(key, left - 1);
		if (left == 1) GUIManager.ExperiencePanel.OpenRidePanel(); else Invoke("RideTick", 1f);
	}
}
