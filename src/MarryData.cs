// The game's marriage store (GameDataManager.marryData): keeps the couple's data from the server and sends the marriage requests.
using System.Collections.Generic;
using NetSocket.Request;

public class MarryData
{
	// c2s_marry.tp / s2c_marry_res.tp
	public const int INFO = 1, APPLY = 2, REPLY = 3, APPLY_DIVORCE = 4, REPLY_DIVORCE = 5, FORCE_DIVORCE = 6, CHANGE_RING = 7,
		UP_LVL = 8, INTERACT = 9, TRANS = 10, FLOWERS = 11, SWEET_UP = 12, LEVELS = 13;

	/// <summary>
	/// The couple's data is the last answer onMarryRes stored through its default branch; it is
	/// null until one arrives.
	/// </summary>
	s2c_marry_res info;
	List<msg_marry_marry_levels> levels = new List<msg_marry_marry_levels>();
	public List<msg_marry_marryeqp> marryeqp = new List<msg_marry_marryeqp>();

	public s2c_marry_res getMarryData()
	{
		// While no data has come, each call sends an INFO request and returns null; the answer
		// lands later in onMarryRes.
		if (info == null) Send(new c2s_marry { tp = INFO });
		return info;
	}
	public s2c_marry_res GetSweetData() { return info; }
	public int getMatelvl() { return info == null ? 0 : info.matelvl; }
	public List<msg_marry_marry_levels> marryLevelInfo() { return levels; }

	public void GetMarrylevelInfo() { Send(new c2s_marry { tp = LEVELS }); }
	/// <summary>
	/// The ring's template id travels in tpid and the proposal way in cnt.
	/// </summary>
	public void ApplyMarry(uint cid, uint ringtpid, int way) { Send(new c2s_marry { tp = APPLY, cid = cid, tpid = ringtpid, cnt = (uint)way }); }
	/// <summary>
	/// agree goes out as 1 or 0, and way again rides in cnt.
	/// </summary>
	public void ReplyMarry(uint cid, bool agree, uint id, int way) { Send(new c2s_marry { tp = REPLY, cid = cid, id = id, agree = agree ? 1 : 0, cnt = (uint)way }); }
	public void ApplyDivorce() { Send(new c2s_marry { tp = APPLY_DIVORCE }); }
	public void ReplyDivorce(bool agree) { Send(new c2s_marry { tp = REPLY_DIVORCE, agree = agree ? 1 : 0 }); }
	public void ForceDivorce(bool agree) { Send(new c2s_marry { tp = FORCE_DIVORCE, agree = agree ? 1 : 0 }); }
	public void ChangeRing(uint id) { Send(new c2s_marry { tp = CHANGE_RING, id = id }); }
	public void UpLoversLvl() { Send(new c2s_marry { tp = UP_LVL }); }
	public void LoversInteract(uint dlgid) { Send(new c2s_marry { tp = INTERACT, id = dlgid }); }
	public void TransToLovers() { Send(new c2s_marry { tp = TRANS }); }
	public void LvlupSweetlvl() { Send(new c2s_marry { tp = SWEET_UP }); }
	/// <summary>
	/// The mate's cid goes in the cid field, and autobuy is sent as 1 or 0.
	/// </summary>
	public void SendFlowers(uint tpid, uint cnt, bool autobuy, uint matecid) { Send(new c2s_marry { tp = FLOWERS, tpid = tpid, cnt = cnt, autobuy = autobuy ? 1 : 0, cid = matecid }); }

	void Send(c2s_marry msg) { NetworkManager.ClientHandle.Send(msg); }

	// Proposals, answers and divorce steps go to the pad's waiting methods; the other answers carry the couple's data.
	public void onMarryRes(s2c_marry_res msg)
	{
		// All branches but TRANS use this pad, so it must exist when an answer arrives.
		Pad_Marry pad = GUIManager.MarryPanel;
		switch (msg.tp)
		{
			case APPLY:
				pad.ShowPad(true, 2);
				pad.OpenAskMarryPage(msg);
				break;
			case REPLY:
				if (msg.agree == 1) pad.MarrySucess(); else pad.DefeteMarry();
				break;
			case APPLY_DIVORCE: // from the spouse (cid set), or our own request went out
				if (msg.cid > 0) pad._toDivorce.OpenDivorceSelect(); else pad._toDivorce.DivorForceSucess();
				break;
			case REPLY_DIVORCE:
			case FORCE_DIVORCE:
				pad._toDivorce.DivorForceDefeated();
				break;
			// A TRANS answer changes nothing here.
			case TRANS:
				break;
			case LEVELS:
				// The server's level list replaces the stored one whole.
				levels = msg.marry_levels;
				pad.reflshMissiontime(levels);
				break;
			// INFO, CHANGE_RING, UP_LVL, INTERACT, FLOWERS, SWEET_UP and any unlisted tp land here
			// and become the stored couple data.
			default:
				info = msg;
				marryeqp = msg.marryeqp;
				// The data is stored even while the pad is hidden; only a shown pad is refreshed
				// at once.
				if (pad.gameObject.activeSelf) pad.RefreshMarryInfoData(msg);
				// A sweetness upgrade also refreshes the sweet level display, after the general
				// refresh.
				if (msg.tp == SWEET_UP) pad.ReflushSweetlvl(msg, true);
				break;
		}
	}
}
