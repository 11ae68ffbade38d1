// Stands in for the card store: month-card rewards, shown as mails with id = tp + 100000.
using NetSocket.Request;

public class CardData
{
	public void php_get_card_id(uint tp)
	{
		NetworkManager.ClientHandle.Send(new c2s_get_card_awd { tp = tp });
	}

	public void onGetCardAwd(s2c_get_card_awd data)
	{
		GameDataManager.mailData.mailItemGot(data.tp + 100000);
	}
}
