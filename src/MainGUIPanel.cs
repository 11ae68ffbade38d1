// Stands in for the missing main screen pad: the red dots on its friends and system-settings buttons.
using UnityEngine;

public class MainGUIPanel : PadBase
{
	public GameObject buddyRed;
	public GameObject systemRed;

	public void setBuddyRedPoint() { buddyRed.SetActive(GUIManager.FriendPanel.IsNeedShowRed()); }

	public void SetSystemSettingRed(bool show) { systemRed.SetActive(show); }
}
