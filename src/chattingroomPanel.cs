// The missing chat pad: its channel tabs (5 is private chat) and its input line, sent on the chosen channel.
using NetSocket.Request;

public class chattingroomPanel : PadBase
{
	public UIToggle[] radios = new UIToggle[6];
	public UIInput UIInputText;

	public void setClickRadio(int index) { radios[index].value = true; }

	/// <summary>A private message starts with "/name ".</summary>
	public void AddPrivateChat(string name) { UIInputText.value = "/" + name + " "; }

	public void OnClickSend()
	{
		if (string.IsNullOrEmpty(UIInputText.value)) return;
		NetworkManager.ClientHandle.Send(new c2s_chat { tp = (uint)System.Array.FindIndex(radios, r => r.value), msg = UIInputText.value });
		UIInputText.value = "";
	}

	public void OnClickClose() { ShowPad(false); }
}
