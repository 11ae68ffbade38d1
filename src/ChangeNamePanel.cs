// The game's rename pad, opened from the settings pad: the new name is typed and sent; the server's role info brings it back.
public class ChangeNamePanel : PadBase
{
	public UIInput nameInput;

	public void OnClickOK()
	{
		if (nameInput.value.Length == 0) return;
		NetworkManager.ClientHandle.Send(new NetSocket.Request.c2s_change_name { name = nameInput.value });
		ShowPad(false);
	}

	public void OnClickClose() { ShowPad(false); }
}
