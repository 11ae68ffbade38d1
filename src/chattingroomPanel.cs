// The missing chat pad: its channel tabs (5 is private chat) and its input line.
public class chattingroomPanel : PadBase
{
	public UIToggle[] radios = new UIToggle[6];
	public UIInput UIInputText;

	public void setClickRadio(int index) { radios[index].value = true; }

	/// <summary>A private message starts with "/name ".</summary>
	public void AddPrivateChat(string name) { UIInputText.value = "/" + name + " "; }
}
