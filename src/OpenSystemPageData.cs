// The game's open-system page entry: the character level a system page opens at.
public class OpenSystemPageData
{
	public int OpenLevel;
}
