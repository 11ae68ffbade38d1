// The mailbox protocol messages (requests and server answers).
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Asks for one mail's content; the answer is s2c_get_mail.
	/// </summary>
	public class c2s_get_mail
	{
		public uint id;
		public uint glbmail;
	}

	public class c2s_get_mail_item
	{
		public uint id;
	}

	public class c2s_del_mail
	{
		public uint id;
	}

	public class c2s_get_card_awd
	{
		public uint tp;
	}

	/// <summary>The whole mail list; replaces the one held.</summary>
	public class s2c_mail_list
	{
		public List<mails> mails;
	}

	/// <summary>
	/// One mail's content: title, text, sender name and cid, flag, and its attachments.
	/// </summary>
	public class s2c_get_mail
	{
		public uint id;
		public uint glbmail;
		public uint tm;
		public string title;
		public string msg;
		public string frmnm;
		public uint frmcid;
		public uint flag;
		public itmC itm;

		/// <summary>
		/// Attachments: the bndyb and gld amounts, item stacks by id and cnt, and equipment by id
		/// and flvl.
		/// </summary>
		public class itmC
		{
			public uint bndyb;
			public uint gld;
			public List<itmCC> itm;
			public List<eqpC> eqp;
		}

		public class itmCC
		{
			public uint id;
			public uint cnt;
		}

		public class eqpC
		{
			public uint id;
			public uint flvl;
		}
	}

	/// <summary>
	/// These answers carry only the key (id or tp) of the request they answer.
	/// </summary>
	public class s2c_get_mail_item
	{
		public uint id;
	}

	public class s2c_del_mail
	{
		public uint id;
	}

	public class s2c_get_card_awd
	{
		public uint tp;
	}
}
