// The mail list entry structs of the protocol.
using System.Collections.Generic;

public class mails
{
	public uint id;
	public uint tp;
	public uint glbmail;
	/// <summary>
	/// MailData.onGetMail sets bit 1 of this once the mail is opened.
	/// </summary>
	public uint flag;
	public uint frmcid;
	public uint tm;
	public string title;
	public string msg;
	/// <summary>
	/// MailData.mailItemGot zeroes this count and clears itm when the attachments have been taken.
	/// </summary>
	public uint itms_cnt;
	public itms itm;

	public class itms
	{
		public uint bndyb;
		public uint gld;
		public List<msg_itm> itm;
		public List<msg_eqp> eqp;
	}
}

public class msg_itm
{
	public uint id;
	public uint cnt;
}

public class msg_eqp
{
	public uint id;
	public uint flvl;
}
