// The game's missing shop pad (GUIManager.PadShop): which tab it opens on; the shop's goods and buying are the server's.
public class ShopPanel : PadBase
{
	public int currentToggle;

	public void SetCurrentToggle(int index) { currentToggle = index; }
	public string currentTog;
	public void SetTog(string tog) { currentTog = tog; }
}
