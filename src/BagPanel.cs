// Stands in for the game's bag pad (GUIManager.BagPanel): its baby model view is drawn by the missing model code.
public class BagPanel : PadBase
{
	public void AddModeToPanelBaobao() { }
}
