// The game's small confirm box (exit_control's quit prompt): a title, a text, an OK action and Cancel, which only hides it.
using System;
using UnityEngine;

public class UIToolBoxTip : MonoBehaviour
{
	public UILabel title;
	public UILabel text;
	Action onOK;

	public void Show(string titleText, string msg, Action ok)
	{
		title.text = titleText;
		text.text = msg;
		onOK = ok;
		gameObject.SetActive(true);
	}

	public void OnClickOK()
	{
		gameObject.SetActive(false);
		if (onOK != null) onOK();
	}

	public void OnClickCancel() { gameObject.SetActive(false); }
}
