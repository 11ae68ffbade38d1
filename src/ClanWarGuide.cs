/*
 * Runs the clan war guide panel. It tracks boss health reported by the server and turns it into a
 * stage from 1 to 4, with a target description, health percentage and step tip. It also counts
 * down both the war's end and the time of the trigger matched to this map. _setCltwarInfo sets up
 * the panel and requests clan war data, and UpdateLvlMonHp merges each health update into _monsHp,
 * refreshes the progress and requests again. _setCltwarProgress must run before UpdateStepTipInfo,
 * because it sets the mapside that the tip key uses.
 */
using UnityEngine;
using System.Collections.Generic;
using Mogo.RPC;
using ProtoBuf;
using Mogo.Game;
using System;
using Mogo.Util;
using Cross;

public class ClanWarGuide : MonoBehaviour
{
	public UILabel allTimeLabel;
	public UILabel timeLabel;
	public UILabel processLabel;
	public UILabel tragetLabel;
	public UILabel bloodLabel;

	public Transform ItemParent;
	private GuiBagItem[] bagitems;

	public GameObject LeftContainer1;
	public GameObject btn_arrow;
	public GameObject blood;
	private int leftState;

	public UILabel stepTipLable;
	public UILabel closeDoorTimer;

	private int before = 2;
	
	public void OnClickLeftFadeOut()
	{
		if (LeftContainer1.transform.localPosition.x == -339f)
		{
			leftState = 1;
		}
	}

	public void OnClickLeftFadeIn()
	{
		if (LeftContainer1.transform.localPosition.x == 24f)
		{
			leftState = 2;
		}
	}

	public void OnClickLeftFade()
	{
		if (before == 1)
		{
			OnClickLeftFadeIn();
		}
		else
		{
			OnClickLeftFadeOut();
		}
	}

	/// <summary>
	/// After the first one-shot timer call the container toggles; after the second it moves back
	/// only if it is resting at 24.
	/// </summary>
	public void OnPlayerIn()
	{
		APP.Instance.timer.doOnce(4000, OnClickLeftFade);
		APP.Instance.timer.doOnce(8000, OnClickLeftFadeIn);
	}

	public UILabel title;
	void Update()
	{
		if (gameObject.activeInHierarchy)
		{
			_processForCltwar();

			if (leftState == 1)
			{
				// The 10-unit step overshoots to 31, so the position is snapped to 24 for the
				// exact checks in the click handlers.
				LeftContainer1.transform.localPosition += new Vector3(10f, 0f, 0f);
				var pos = LeftContainer1.transform.localPosition;
				if (pos.x >= 24f)
				{
					leftState = 0;
					before = 1;
					btn_arrow.transform.localRotation = Quaternion.Euler(Vector3.zero);
					LeftContainer1.transform.localPosition = new Vector3(24f, 0f, 0f);
				}
			}
			else if (leftState == 2)
			{
				LeftContainer1.transform.localPosition += new Vector3(-10f, 0f, 0f);
				if (LeftContainer1.transform.localPosition.x <= -339f)
				{
					leftState = 0;
					before = 2;
					btn_arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
					LeftContainer1.transform.localPosition = new Vector3(-339f, 0f, 0f);
				}
			}
		}
	}

	public bool isClanWar;
	public void _setCltwarInfo()
	{
		GUIManager.CopyGuidePanel.ClanWar.SetActive(true);
		bagitems = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent, 3, 76);
		if (null != GUIManager.CopyGuidePanel._curClientConf)
		{
			Variant data = GUIManager.CopyGuidePanel._getDropItem();
			List<Variant> arr = data._arr;
			if (arr != null)
			{
				SetBagItem(arr);
			}
		}

		var triggerArr = GUIManager.CopyGuidePanel._battleGuide._triggerArr;
		Variant config = GUIManager.CopyGuidePanel._curClientConf;
		Variant config2 = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);
		title.text = SystemManager.database.GetLanguagePark("activity_view_xml", "a_" + config2["tpid"]._str);

		// The countdown uses the first trigger whose showid equals the client config's "showid".
		// If none matches, _cltWarTmtrigs keeps its previous value.
		if (config.ContainsKey("showid") && triggerArr.Count > 0)
		{
			int show = config["showid"]._int;
			for (int i = 0; i < triggerArr.Count; i++)
			{
				if (triggerArr[i].showid == show)
				{
					_cltWarTmtrigs = triggerArr[i];
					break;
				}
			}
		}

		_setCltwarProgress();

		if (GUIManager.CopyGuidePanel._curMode == (int)ModeName.CLTWAR)
		{
			UpdateStepTipInfo();
		}

		// Requests clan war data for this level instance. UpdateLvlMonHp repeats the same request
		// after each update.
		var msg = new NetSocket.Request.c2s_ply_msg();
		msg.tp = (byte)C2S_PLY_MSG.REFRESH;
		msg.subtp = (byte)C2S_PLY_MSG_SUBVAL_REFRESH.CLTWAR_DATA;
		msg.self_level_iid = GUIManager.CopyGuidePanel._curLvlData.llid;
		NetworkManager.ClientHandle.Send(msg);
		OnPlayerIn();
	}

	public void SetBagItem(List<Variant> data)
	{
		for (int i = 0; i < data.Count && i < bagitems.Length; i++)
		{
			bagitems[i].SetActive(true);
			bagitems[i].SetValue(data[i]["tpid"]._int32);
		}
	}

	/// <summary>
	/// Holds the latest health entry for each mon_id, sorted by mon_id so that list position gives
	/// the stage order.
	/// </summary>
	protected List<monC> _monsHp = new List<monC>();

	protected void _setCltwarProgress()
	{
		string desc = string.Empty;

		int idx = 0;
		RoleInfo cha = PlayerManager.characterInfo;
		uint camp = cha.camp;
		Variant citywarInfo = GameDataManager.levelData.GetCitywarInfo();
		// mapside is 2 when the player is on the defending side and 1 otherwise. It is stored for
		// the step tip key.
		int mapside = cha.lvlsideid != (int)citywarInfo["defside"] ? 1 : 2;
		this.mapside = mapside;
		Variant data = _getCurProInfo();
		// No living boss, or a stage above 3, counts as the final stage 4, and the health bar is
		// hidden. Configs with "finalmap" use the in-city description instead.
		if (data == null || data["idx"]._int > 3)
		{
			idx = 4;
			if (GUIManager.CopyGuidePanel._curClientConf.ContainsKey("finalmap"))
			{
				desc = SystemManager.database.GetLanguagePark("multiLvlInfo", "cltwar_desc_incity");
			}
			else
			{
				desc = SystemManager.database.GetLanguagePark("multiLvlInfo", "cltwar_desc" + camp + "_" + mapside + "_" + idx);
			}
			blood.SetActive(false);
		}
		else
		{
			blood.SetActive(true);
			idx = data["idx"]._int;
			// The key joins camp, mapside and stage. For example, camp 1, mapside 2 and stage 3
			// read "cltwar_desc1_2_3", and health 35 shows as "35%" and "3/4".
			desc = SystemManager.database.GetLanguagePark("multiLvlInfo", "cltwar_desc" + camp + "_" + mapside + "_" + idx);
			bloodLabel.text = data["hp_per"]._str + "%";
		}

		tragetLabel.text = desc;
		processLabel.text = idx + "/4";
	}

	protected Variant _getCurProInfo()
	{
		Variant rst = null;
		// Before the server's first health data the war is at its first stage, its boss unhurt.
		if (_monsHp.Count == 0)
			return APP.createGroup("hp_per", 100, "idx", 1);
		// The first entry in mon_id order with health above 0 is the current stage, numbered from
		// 1. Healths 0, 0 and 35 give stage 3 at 35 percent. If every entry is at 0, the result is
		// null.
		for (int i = 0; i < _monsHp.Count; i++)
		{
			if (_monsHp[i].hp_per > 0)
			{
				rst = APP.createGroup(
					"hp_per", _monsHp[i].hp_per,
					"idx", i + 1);
				break;
			}
		}

		return rst;
	}

	public void UpdateLvlMonHp(List<monC> mons, bool isSingle)
	{
		if (GUIManager.CopyGuidePanel._curMode == (int)ModeName.CLTWAR)
		{
			// Entries with a known mon_id are replaced and new ones appended. The list is then
			// re-sorted so that the stage order follows mon_id.
			for (int i = 0; i < mons.Count; i++)
			{
				bool yes = false;
				for (int j = 0; j < _monsHp.Count; j++)
				{
					if (mons[i].mon_id == _monsHp[j].mon_id)
					{
						_monsHp[j] = mons[i];
						yes = true;
						break;
					}
				}
				if (!yes)
				{
					_monsHp.Add(mons[i]);
				}
			}

			_monsHp.Sort((a, b) => { return a.mon_id.CompareTo(b.mon_id); });
			// The UI is refreshed only while the panel is active, but the stored health updates
			// either way.
			if (gameObject.activeInHierarchy)
			{
				_setCltwarProgress();

				UpdateStepTipInfo();
			}
		}
		else if (GUIManager.CopyGuidePanel._curMode == (int)ModeName.CITYWAR)
		{
			if (_shouldRefreshUI())
			{
			}
		}

		// Every call, in any mode, ends by requesting fresh clan war data.
		var msg = new NetSocket.Request.c2s_ply_msg();
		msg.tp = (byte)C2S_PLY_MSG.REFRESH;
		msg.subtp = (byte)C2S_PLY_MSG_SUBVAL_REFRESH.CLTWAR_DATA;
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

	protected void _processForCltwar()
	{
		long curTm = NetSocket.Connection.cur_server_tm / 1000;
		if (GUIManager.CopyGuidePanel._endTm > curTm)
		{
			string r = UIUtility.get_time((uint)(GUIManager.CopyGuidePanel._endTm - curTm));
			allTimeLabel.text = r;
		}

		// Past the trigger's time the method returns, leaving both countdown labels at their last
		// text.
		if (_cltWarTmtrigs != null)
		{
			if (curTm > (long)_cltWarTmtrigs.tm)
			{
				return;
			}

			uint diffTm = (uint)((long)_cltWarTmtrigs.tm - curTm);

			string n = UIUtility.get_time(diffTm);
			if (n == string.Empty)
			{
				n = "0";
			}
			timeLabel.text = n;

			// During the battle and waiting steps, the door timer also shows the remaining time.
			if (curStepTipIndex == (int)ClanWarProgressTips.BATTLESTEP || curStepTipIndex == (int)ClanWarProgressTips.WAITSTEP)
			{
				if (curTm > (long)_cltWarTmtrigs.tm)
				{
					closeDoorTimer.text = SystemManager.database.GetLanguagePark("board_manager", "t_closed");
					return;
				}

				if (false == closeDoorTimer.gameObject.activeSelf)
				{
					closeDoorTimer.gameObject.SetActive(true);
				}

				string d = UIUtility.get_time(diffTm, false);
				if (d == string.Empty)
				{
					d = "0";
				}
				closeDoorTimer.text = d;
			}
		}
	}

	/// <summary>
	/// Counts dead bosses. -1 means no tip has been shown yet, so the first update always counts as
	/// a rise.
	/// </summary>
	int curStepTipIndex = -1;

	public void UpdateStepTipInfo()
	{
		int oldIndex = curStepTipIndex;
		curStepTipIndex = 0;

		for (int i = 0; i < _monsHp.Count; i++)
		{
			if (_monsHp[i].hp_per <= 0)
			{
				curStepTipIndex++;
			}
		}

		// Tips change only when the step rises. The old tip and door timer are hidden first, and a
		// step above 3 leaves both hidden.
		if (oldIndex < curStepTipIndex)
		{
			CloseTip();

			if (curStepTipIndex < 0 || curStepTipIndex > 3)
			{
				return;
			}

			if (delayDisableTip != 0)
			{
				TimerHeap.DelTimer(delayDisableTip);
				delayDisableTip = 0;
			}


			// The key is the step, then mapside: step 2 on the defending side reads "2_2". An
			// empty text shows nothing.
			string txt = UIUtility.tansformTxt("clanwarStepTips", curStepTipIndex.ToString() + "_" + mapside.ToString());
			if (!string.IsNullOrEmpty(txt))
			{
				if (false == stepTipLable.gameObject.activeSelf)
				{
					stepTipLable.gameObject.SetActive(true);
				}

				if (curStepTipIndex == (int)ClanWarProgressTips.BATTLESTEP || curStepTipIndex == (int)ClanWarProgressTips.WAITSTEP)
				{
					if (false == closeDoorTimer.gameObject.activeSelf)
					{
						closeDoorTimer.gameObject.SetActive(true);
					}
				}
				stepTipLable.text = txt;
			}
		}
	}

	private void CloseTip()
	{
		if (stepTipLable.gameObject.activeSelf)
		{
			stepTipLable.gameObject.SetActive(false);
		}

		if (closeDoorTimer.gameObject.activeSelf)
		{
			closeDoorTimer.gameObject.SetActive(false);
		}
	}

	public void GoToDoor()
	{
		uint changemap = GUIManager.CopyGuidePanel._getCurMap();
		string bigMap = tragetLabel.text;
		// Takes the text between "[url=" and the next "]" in the target description and passes it
		// to UrlTrigger.Linkfun. For example, "[url=abc]" passes "abc".
		if (bigMap.IndexOf("[url=") > -1)
		{
			int startIndex = bigMap.IndexOf("[url=") + 5;
			int endIndex = bigMap.IndexOf("]", startIndex);
			if (endIndex > startIndex)
			{
				string urlStr = bigMap.Substring(startIndex, endIndex - startIndex);
				UrlTrigger.Linkfun(urlStr);
			}
		}
	}
	
	int mapside = -1;

	public void OnClickExit()
	{
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
		UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel", "quitClanWar"), () =>
		{
			GameDataManager.levelData.OutLevel();
		});
	}

	protected tmtrigs _cltWarTmtrigs;
	
	private uint delayDisableTip = 0;

	private string show;

	/// <summary>
	/// Resets the step and mapside so that the next activation shows its tip again.
	/// </summary>
	private void OnDisable()
	{
		CloseTip();
		curStepTipIndex = -1;
		delayDisableTip = 0;
		mapside = -1;
	}
}
