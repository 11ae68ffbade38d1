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

	// The role's hp/shield bars and the PK mode icon are art of the missing main screen.
	public void ChangePk(int pkState) { }
	public void UpdateRoleValue() { }
	public void ShowFbExpInfo(bool show) { }
	public void OnClickAutoGame() { }

	// A level's guide takes the screen: the main screen hides.
	public void HideMainUI() { ShowPad(false); }

	// The bottom reminder icons, guide arrow, mission check and ride-trial countdown are art of the missing main screen.
	public void ShowBottomTip(int type, bool show) { }
	public void ShowArrow(bool show, bool isMission) { }
	public void CheckLevelOrMission() { }
	public void setRidertimer() { }
}
