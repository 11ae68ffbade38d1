// The game's lottery pad: the files only reach its rebate exchange panel.
public class LotteryPanel : PadBase
{
	public Cloakexchange exchangePanel;
}
