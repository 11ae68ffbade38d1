// The game's skill pad (GUIManager.SkillPanel); its layout is missing, only the tab it opens on is known.
public class SkillPanel : PadBase
{
	public int tab;

	public void OpenShowPad(bool isShow, int tab)
	{
		this.tab = tab;
		ShowPad(isShow, tab);
	}
}
