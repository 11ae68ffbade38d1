// The mailbox data store: holds the server's mail list and sends the mail requests.
using System.Collections.Generic;
using NetSocket.Request;

public class MailData
{
	public List<mails> _mail_list = new List<mails>();

	public void get_mail(uint id, uint glbmail)
	{
		NetworkManager.ClientHandle.Send(new c2s_get_mail { id = id, glbmail = glbmail });
	}

	public void get_mail_item(uint id)
	{
		NetworkManager.ClientHandle.Send(new c2s_get_mail_item { id = id });
	}

	public void del_mail(uint id)
	{
		NetworkManager.ClientHandle.Send(new c2s_del_mail { id = id });
	}

	public void delMailSuccess(uint id)
	{
		_mail_list.RemoveAll(m => m.id == id);
		GUIManager.MailPanel.DelMail(id);
	}

	/// <summary>A new list object, so the pad rebuilds its rows when it next opens.</summary>
	public void onMailList(s2c_mail_list data)
	{
		_mail_list = data.mails ?? new List<mails>();
		SetMailRed();
	}

	public void onGetMail(s2c_get_mail data)
	{
		mails m = _mail_list.Find(x => x.id == data.id);
		if (m != null)
			m.flag |= 1;
		SetMailRed();
		GUIManager.MailPanel.UpdateMail(data);
	}

	// The mail dot of the friends, mail and settings pads: on while a mail is unread.
	void SetMailRed()
	{
		bool red = GUIManager.MailPanel.checkMailRed();
		GUIManager.FriendPanel.SetMailRed(red);
		GUIManager.MailPanel.SetMailRed(red);
		GUIManager.SystemPanel.SetMailRed(red);
	}

	public void onGetMailItem(s2c_get_mail_item data)
	{
		mailItemGot(data.id);
	}

	public void onDelMail(s2c_del_mail data)
	{
		delMailSuccess(data.id);
	}

	public void mailItemGot(uint id)
	{
		mails m = _mail_list.Find(x => x.id == id);
		if (m != null)
		{
			m.itms_cnt = 0;
			m.itm = null;
		}
		GUIManager.MailPanel.getMailItem(id);
	}
}
