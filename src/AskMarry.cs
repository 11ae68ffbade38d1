// The game's answer page of the marriage pad: who proposed, and the agree and refuse buttons.
using UnityEngine;
using NetSocket.Request;

public class AskMarry : MonoBehaviour
{
	public UILabel askText;
	s2c_marry_res proposal;

	public void Open(s2c_marry_res msg)
	{
		proposal = msg;
		gameObject.SetActive(true);
		askText.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("marry", "askmarry"), msg.name);
	}

	public void OnClickAgree() { Answer("Agree"); }
	public void OnClickRefuse() { Answer("Refuse"); }

	void Answer(string type)
	{
		if (proposal == null) return;
		GUIManager.MarryPanel._onEvtBack(type, proposal);
		proposal = null;
		gameObject.SetActive(false);
	}
}
