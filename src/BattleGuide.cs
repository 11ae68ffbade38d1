/*
 * Drives the battle guide panel for the PVE mode and for mode 6. It steps through a list of timed
 * triggers and shows each one's stage text, description, banner sprite and countdown, along with
 * the level's overall remaining time, drop items and player count. OnAddTrigger loads the list and
 * rewinds the cursor, and nextTmtrig shows the entry at the cursor. Update calls _processForModeB
 * every frame, which refreshes the countdowns and moves to the next trigger once the current one's
 * time has passed.
 */
using UnityEngine;
using System.Collections.Generic;
using Mogo.Util;
using Mogo.Game;
using Mogo.RPC;
using Cross;
using System;

public class BattleGuide : MonoBehaviour
{
	public UILabel stuas;
	public UILabel timeLabel;
	public UILabel currentTimeLabel;
	public UILabel des;
	public UILabel personNum;

	public Transform ItemParent;
	private GuiBagItem[] bagitems;
	
	protected bool _isRegProcessModeB = false;

	protected bool _isEntryClose = false;

	private Variant _tmtrigArr;

	public int _num = 0;

	public List<tmtrigs> _triggerArr;

	public Variant _current_tmtrig;
	
	public bool isBattle;

	public GameObject LeftContainer1;
	/// <summary>
	/// leftState is 0 when idle, 1 while moving right toward x 24 and 2 while moving left toward x
	/// -339. before records where the container last came to rest: 1 at 24, 2 at -339.
	/// </summary>
	private int leftState;
	public GameObject btn_arrow;
	private int before = 2;

	public UISprite topTip;

	private float time;

	public void OnClickLeftFadeOut()
	{
		if(LeftContainer1.transform.localPosition.x == -339f)
		{
			leftState = 1;
		}
	}

	public void OnClickLeftFadeIn()
	{
		if(LeftContainer1.transform.localPosition.x == 24f)
		{
			leftState = 2;
		}
	}
	
	/// <summary>
	/// Toggles from the last resting place. If the container is shown (before 1) it slides back to
	/// -339; otherwise it slides out to 24.
	/// </summary>
	public void OnClickLeftFade()
	{
		if(before == 1)
		{
			OnClickLeftFadeIn();
		}
		else
		{
			OnClickLeftFadeOut();
		}
	}

	/// <summary>
	/// Pops the container out and back. The first one-shot call toggles it from where it rests, and
	/// the second moves it back only if it is then resting at 24.
	/// </summary>
	public void OnPlayerIn()
	{
		APP.Instance.timer.doOnce(4000,OnClickLeftFade);
		APP.Instance.timer.doOnce(8000,OnClickLeftFadeIn);
	}

	void Update()
	{
		if (gameObject.activeInHierarchy )
		{
			if(leftState == 1)
			{
				// At 10 units a frame, the trip from -339 to 24 takes 37 frames and ends at 31.
				// The position is snapped back to exactly 24 because the click handlers test exact
				// values.
				LeftContainer1.transform.localPosition += new Vector3(10f,0f,0f);
				var pos = LeftContainer1.transform.localPosition;
				if(pos.x >= 24f)
				{
					leftState = 0;
					before = 1;
					btn_arrow.transform.localRotation =  Quaternion.Euler(Vector3.zero);
					LeftContainer1.transform.localPosition = new Vector3(24f,0f,0f);
				}
			}
			else if(leftState == 2)
			{
				LeftContainer1.transform.localPosition += new Vector3(-10f,0f,0f);
				if(LeftContainer1.transform.localPosition.x<= -339f)
				{
					leftState = 0;
					before = 2;
					btn_arrow.transform.localRotation =  Quaternion.Euler(new Vector3(0,0,180));
					LeftContainer1.transform.localPosition = new Vector3(-339f,0f,0f);
				}
			}

			_processForModeB();
		}
	}
	
	public void _setModeB()
	{
		GUIManager.CopyGuidePanel.Battle.SetActive(true);
		// Two drop slots are created; SetBagItem fills at most that many, so entries past the
		// second are not shown.
		bagitems = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent, 2, 76);

		Variant config = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);
		title.text = SystemManager.database.GetLanguagePark("activity_view_xml", "a_" + config["tpid"]._str);

		if (_triggerArr != null)
		{
			nextTmtrig();
		}
		
		if (null != GUIManager.CopyGuidePanel._curClientConf)
		{
			Variant data = GUIManager.CopyGuidePanel._getDropItem();
			if(data != null)
			{
				List<Variant> arr = data._arr;
				if(arr != null)
				{
					SetBagItem(arr);
				}
			}
		}
		
		var msg = new NetSocket.Request.c2s_ply_msg();
		msg.tp = (byte)C2S_PLY_MSG.REFRESH;
		msg.subtp = (byte)C2S_PLY_MSG_SUBVAL_REFRESH.SELF_MAP_DATA;
		msg.self_level_iid = GUIManager.CopyGuidePanel._curLvlData.llid;
		NetworkManager.ClientHandle.Send(msg);
		OnPlayerIn();
	}

	public void SetBagItem(List<Variant> data)
	{
		for(int i = 0 ; i < data.Count && i < bagitems.Length ; i++)
		{
			bagitems[i].SetActive(true);
			bagitems[i].SetValue(data[i]["tpid"]._int32);
		}
	}

	public void nextTmtrig()
	{
		// Past the last entry, clearing _current_tmtrig stops the per-trigger countdown in
		// _processForModeB. Only OnAddTrigger rewinds the cursor.
		if(_triggerArr == null || _num >= _triggerArr.Count) 
		{
			_current_tmtrig = null;
			return;
		}
		
		set_current_text(_triggerArr[_num]);
		_num++;
	}
	
	private void set_current_text(tmtrigs tmtrig)
	{
		// The group stores showid and tm by key. showid picks the language keys and the banner
		// sprite: showid 2 reads "stage_2", "desc_2" and sprite "battle_2".
		_current_tmtrig = APP.createGroup("showid",tmtrig.showid,"tm",tmtrig.tm);

		var status =  SystemManager.database.GetLanguagePark("kmtrig_info", "stage_" + _current_tmtrig["showid"]._uint);
		stuas.text = status;
		var txt = SystemManager.database.GetLanguagePark("kmtrig_info", "desc_" + _current_tmtrig["showid"]._uint);
		des.text = txt;

		topTip.spriteName = "battle_"+ _current_tmtrig["showid"]._uint;

		// Stages 3 and 4 ask the server to put the player into PK state, unless the player is
		// already in it.
		if(_current_tmtrig["showid"]._uint == 3 || _current_tmtrig["showid"]._uint == 4)
		{
			if(PlayerManager.characterInfo.pk_state != (uint)ProtoBuf.PALYER_PK_STATE.PALYER_PK)
			{
				GameDataManager.generalData.SendPKState((int)ProtoBuf.PALYER_PK_STATE.PALYER_PK);
			}
		}
	}
	
	protected void _processForModeB()
	{
		long curTm = NetSocket.Connection.cur_server_tm / 1000;
		// The subtraction runs only while the end is still ahead, so the unsigned difference
		// cannot wrap. Past the end, the label keeps its last text.
		if(GUIManager.CopyGuidePanel._endTm > curTm)
		{
			string r = UIUtility.get_time((uint)GUIManager.CopyGuidePanel._endTm - (uint)curTm);
			timeLabel.text = r;
		}
		if (_current_tmtrig != null)
		{
			// Once the trigger's time has passed, the next trigger is shown and its countdown
			// starts on the next frame. For example, with tm 100, curTm 95 shows 5 formatted, and
			// curTm 101 advances to the next trigger.
			if((uint)curTm > _current_tmtrig["tm"]._uint)
			{
				nextTmtrig();
				return;
			}
			uint diffTm = _current_tmtrig["tm"]._uint - (uint)curTm;
			string s =  SystemManager.database.GetLanguagePark(string.Empty, string.Empty);
			string n = UIUtility.get_time(diffTm);
			if (n == string.Empty)
			{
				n = "0";
			}
			currentTimeLabel.text = n;
		}
	}

	public void UpdateLvlPlyNum(uint num)
	{
		personNum.text = num.ToString();
		var msg = new NetSocket.Request.c2s_ply_msg();
		msg.tp = (byte)C2S_PLY_MSG.REFRESH;
		msg.subtp = (byte)C2S_PLY_MSG_SUBVAL_REFRESH.SELF_MAP_DATA;
		msg.self_level_iid = GUIManager.CopyGuidePanel._curLvlData.llid;
		NetworkManager.ClientHandle.Send(msg);
	}

	public bool _shouldRefreshUI()
	{
		if (!gameObject.activeInHierarchy)
		{
			return false;
		}

		if (null == GUIManager.CopyGuidePanel._curClientConf ||
			null == GUIManager.CopyGuidePanel._curLvlData)
		{
			return false;
		}

		return true;
	}

	public UILabel title;
	/// <summary>
	/// Replaces the trigger list and rewinds the cursor. PVE and mode 6 show the first entry at
	/// once. Clan war mode hands over to the clan war guide, which picks its own trigger from this
	/// list.
	/// </summary>
	public void OnAddTrigger(List<tmtrigs> arr)
	{
		_triggerArr = arr;
		
		_num = 0;
		
		if (GUIManager.CopyGuidePanel._curMode == (int)ModeName.PVE)
		{
			nextTmtrig();
		}
		else if(GUIManager.CopyGuidePanel._curMode == (int)ModeName.CLTWAR)
		{
			GUIManager.CopyGuidePanel._clanWarGuide._setCltwarInfo();
		}
		else if(GUIManager.CopyGuidePanel._curMode == 6)
		{
			nextTmtrig();
		}
	}

	void delayAddTrigger()
	{
		if (GUIManager.CopyGuidePanel._curMode == (int)ModeName.PVE)
		{
			nextTmtrig();
		}
		else if (GUIManager.CopyGuidePanel._curMode == (int)ModeName.CLTWAR)
		{
			GUIManager.CopyGuidePanel._clanWarGuide._setCltwarInfo();
		}
		else if (GUIManager.CopyGuidePanel._curMode == 6)
		{
			nextTmtrig();
		}
	}

	protected Variant _delayShowIds;

	public void OnClickExit()
	{
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
		// The level is left only in the dialog's confirm callback.
		UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel", "quitWar"),()=>{
			GameDataManager.levelData.OutLevel();
		});
	}
}
