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
}
