// The game's care log page of the marriage pad: one line per interaction between the couple.
using System.Collections.Generic;
using UnityEngine;
using NetSocket.Request;

public class MarryLogPage : MonoBehaviour
{
	public UIGrid logGrid;
	public GameObject logItem;

	public void OpenLog() { gameObject.SetActive(true); }
	public void Close() { gameObject.SetActive(false); }

	public void SetLog(List<msg_marry_dlglog> logs)
	{
		NGUITools.DestroyChildren(logGrid.transform);
		foreach (msg_marry_dlglog log in logs)
		{
			GameObject row = NGUITools.AddChild(logGrid.gameObject, logItem);
			row.SetActive(true);
			string who = log.mate != null ? log.mate.name : string.Empty;
			string act = SystemManager.database.GetLanguagePark("ui_text", "Interact_log_" + log.dlgid);
			row.GetComponent<UILabel>().text = DebugTrace.Printf(act, who);
		}
		logGrid.Reposition();
	}
}
