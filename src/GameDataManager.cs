// Stands in for the game's data-store registry: creates the stores and registers their server handlers.
using NetSocket.Request;

public static class GameDataManager
{
	public static MailData mailData;
	public static CardData cardData;

	public static void Init()
	{
		mailData = new MailData();
		cardData = new CardData();
		NetworkManager.Register<s2c_mail_list>(mailData.onMailList);
		NetworkManager.Register<s2c_get_mail>(mailData.onGetMail);
		NetworkManager.Register<s2c_get_mail_item>(mailData.onGetMailItem);
		NetworkManager.Register<s2c_del_mail>(mailData.onDelMail);
		NetworkManager.Register<s2c_get_card_awd>(cardData.onGetCardAwd);
	}
}
