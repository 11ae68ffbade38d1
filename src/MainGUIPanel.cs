// Stands in for the missing main screen pad: the red dots on its friends and system-settings buttons.
using UnityEngine;

public class MainGUIPanel : PadBase
{
	public GameObject buddyRed;
	public GameObject systemRed;

	public void setBuddyRedPoint() { buddyRed.SetActive(GUIManager.FriendPanel.IsNeedShowRed()); }

	public void SetSystemSettingRed(bool show) { systemRed.SetActive(show); }

	// The selected player's head and the role's hp/shield bars are art of the missing main screen.
	public void ShowOtherPlayerHead(bool show) { }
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
