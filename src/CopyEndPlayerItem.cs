/*
 * Fills one teammate's row on a result panel: head sprite, name, level, leader mark, and friend
 * and guild buttons. SetPlayerData fills the row, or hides it when given null. SetButtonFriend and
 * SetButtonMenPai set the button states, and the click handlers wired in Awake act on the stored
 * cid.
 */
using UnityEngine;

public class CopyEndPlayerItem : MonoBehaviour
{
	public GameObject ShowMsg;

	public UILabel PlayerName;
	public UILabel PlayerLv;
	public UISprite headSpriteName;
	public GameObject Leader;

	public GameObject btnFriendGrey;
	public GameObject btnMenPaiGrey;
	public GameObject btnFriend;
	public GameObject btnMenPai;
	public UILabel menPaiLable;

	team_teammate _data;
	uint cid;
	string plName;

	void Awake()
	{
		UIEventListener.Get(btnFriend).onClick = _addFrd;
		UIEventListener.Get(btnMenPai).onClick = _addMenpai;
	}

	public void SetPlayerData(team_teammate data)
	{
		_data = data;
		if (data == null)
		{
			ShowMsg.SetActive(false);
			return;
		}
		// cid is stored before the name is set, because _setPlayerName compares it with the local
		// player's cid.
		this.cid = data.cid;
		Leader.SetActive(false);
		_setheadSpriteName((int)data.sex, data.camp, (int)data.carr);
		_setPlayerName(data.name);
		_setLv((int)data.level);

		ShowMsg.SetActive(true);
	}

	public team_teammate data
	{
		get {return _data;}
	}
	
	public void SetTeamLeader(bool b)
	{
		Leader.SetActive (b);
	}

	public string plname
	{
		get { return plName; }
	}

	private void _setLv(int lv)
	{
		if (PlayerLv != null)
		{
			PlayerLv.text = lv + SystemManager.database.GetLanguagePark("newpanel", "level");
		}
	}

	private void _setPlayerName(string txt)
	{
		if (PlayerName != null)
		{
			plName = data.name;
			// The local player's own name is wrapped in green colour markup.
			if (PlayerManager.characterInfo.cid == cid)
			{
				PlayerName.text = "[00ff00]" + txt + "[-]";
			}
			else
			{
				PlayerName.text = txt;
			}
		}
	}

	private void _setheadSpriteName(int sex, uint camp, int carr = 0)
	{
		if (headSpriteName != null)
		{
			// Camp 0 uses a sprite chosen by sex alone. Otherwise the name joins career, sex and
			// camp: career 2, sex 1 and camp 3 give "head_2_1_3".
			if (camp == 0)
			{
				headSpriteName.spriteName = "head_" + sex;
			}
			else
			{
				headSpriteName.spriteName = "head_" + carr.ToString() + "_" + sex + "_" + camp;
			}
		}
	}

	public void SetButtonFriend()
	{
		// If the teammate is already a friend, the greyed button replaces the active one.
		if (GameDataManager.buddyData.isBuddyInList((uint)BuddyType.BT_FRIEND, cid))
		{
			btnFriend.SetActive(false);
			btnFriendGrey.SetActive(true);
		}
		else
		{
			btnFriend.SetActive(true);
			btnFriendGrey.SetActive(false);
		}
	}

	public void SetButtonMenPai()
	{
		if (_data == null)
		{
			return;
		}
		// The guild button state depends on the teammate's clan, which comes back asynchronously
		// through the callback; no second query goes out while one is waiting.
		if (waiting) return;
		waiting = true;
		RemotePlayerManager.Instance.GetPlayerInfoByCid(_data.cid, onGetPlyModeChallengeInfoRes);
	}

	bool waiting;
	void onGetPlyModeChallengeInfoRes(uint cid, NetSocket.Request.s2c_query_ply_info_res data)
	{
		waiting = false;
		// A teammate in any clan greys the button, and the text says whether it is the same clan
		// or another one. A teammate with no clan greys it with invite text when the local player
		// has no clan either. Only otherwise is the button active.
		if (data.clanid > 0)
		{
			if (PlayerManager.characterInfo.clanid > 0 && PlayerManager.characterInfo.clanid == data.clanid)
			{
				menPaiLable.text = SystemManager.database.GetLanguagePark("newpanel", "sameClan");
			}
			else
			{
				menPaiLable.text = SystemManager.database.GetLanguagePark("newpanel", "hasClan");
			}
			btnMenPai.SetActive(false);
			btnMenPaiGrey.SetActive(true);
		}
		else if (PlayerManager.characterInfo.clanid <= 0)
		{
			btnMenPai.SetActive(false);
			btnMenPaiGrey.SetActive(true);
			menPaiLable.text = SystemManager.database.GetLanguagePark("newpanel", "InvitToClan");
		}
		else
		{
			btnMenPai.SetActive(true);
			btnMenPaiGrey.SetActive(false);
		}
	}

	void _addFrd(GameObject go)
	{
		GUIManager.FriendPanel.changeFriendType(3u, (uint)BuddyActionType.BA_ADD, cid);
	    GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}

	void _addMenpai(GameObject go)
	{
		// Only teammates of the same camp are invited. For a different camp, a message from the
		// ServerErrorCode table is shown instead.
		if (PlayerManager.characterInfo.camp == data.camp)
		{
			GameDataManager.clanData.invite_add_clan(cid);
		}
		else
		{
			UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("ServerErrorCode", "-1451"),
				PopTipMsgType.SYSMSG_TYPE_RB1);
		}
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}
}
