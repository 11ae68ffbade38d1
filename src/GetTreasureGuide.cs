/*
 * Drives the treasure-level side panel: a countdown to the level end, a list of bosses with
 * respawn countdowns, reward item slots, mission progress text and a paid time extension. The
 * extension can be bought with a button or automatically. _setModeD is the entry point; it builds
 * the reward slots, fills the boss list, places the title and loads the level's mission ids, and
 * _setMission then reads the player's mission content. Update refreshes the countdown every frame
 * and the boss list at most every two seconds. It also slides the left container between x = -339
 * and x = 24 using leftState and before. Level data is read from the shared CopyGuidePanel and
 * GetTreasure objects.
 */
using System;
using System.Collections.Generic;
using Cross;
using UnityEngine;

public class GetTreasureGuide : MonoBehaviour
{
	public Transform ItemParent;
	private GuiBagItem[] bagitems;
	private string BossName;
	public UILabel[] BossBlood;
	public UILabel num;
	public UILabel timeText;
	public UILabel timeText1;
	/// <summary>
	/// 0 when idle, 1 while the container slides right toward x = 24, 2 while it slides left toward
	/// x = -339; Update sets it back to 0 on arrival.
	/// </summary>
	private int leftState;
	public GameObject LeftContainer1;
	public GameObject btn_arrow;
	private bool isPoint;
	public UILabel missDesc;
	private string misid;
	private string[] mission;
	public GameObject bg;
	public GameObject title;
	public UILabel needMoneyLabel;
	public double _startTm;
	/// <summary>
	/// Real time of the last boss list refresh. Starting at 0 means the first refresh waits until
	/// more than two seconds after startup.
	/// </summary>
	private float gap;
	private int _expF;
	private string bossid;
	private bool isAutoBuy;
	public UIToggle autoBuy;
	/// <summary>
	/// Side the container last stopped at: 1 after reaching x = 24, 2 after reaching x = -339.
	/// OnClickLeftFade reads it to choose the direction.
	/// </summary>
	private int before = 2;
	/// <summary>
	/// Server second in which auto-buy last sent a request, so a single remaining-time value
	/// triggers at most one purchase across the many frames it lasts.
	/// </summary>
	private long autoBuyTick = -1L;

	private void OnEnable()
	{
		// The auto-buy toggle is cleared each time the panel is enabled, and the cost label is
		// rebuilt for the current level.
		this.autoBuy.Set(false);
		this.CheckMoneyLabel();
	}

	private void CheckMoneyLabel()
	{
		Variant level_data = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);
		if (!level_data.ContainsKey("add_time"))
		{
			this.needMoneyLabel.text = string.Empty;
		}
		else
		{
			// Only the first add_time entry is used. Its costyb sits inside NGUI color tags, where
			// [-] ends the color before it; a level without add_time gets an empty label.
			Variant variant = level_data["add_time"][0];
			this.needMoneyLabel.text = string.Concat(new string[]
			{
				"[C7BA9C]([2c7400]",
				variant["costyb"]._str,
				"[-]",
				SystemManager.database.GetLanguagePark("newpanel", "perYb"),
				")"
			});
		}
	}

	public void OnClickLeftFadeOut()
	{
		// The exact comparison works because Update snaps the container to -339 or 24 when a slide
		// ends, so clicks during a slide start nothing; the joystick is hidden either way.
		if (this.LeftContainer1.transform.localPosition.x == -339f)
		{
			this.leftState = 1;
		}
		if (WorldManager.Instance != null)
		{
			WorldManager.Instance.ShowJoyStick(false);
		}
	}

	public void OnClickLeftFadeIn()
	{
		if (this.LeftContainer1.transform.localPosition.x == 24f)
		{
			this.leftState = 2;
		}
		// The joystick comes back only when no pad is open, so a pad shown over the panel keeps it
		// hidden.
		if (PadBase.activePadBaseListClone == null || PadBase.activePadBaseListClone.Count == 0)
		{
			if (WorldManager.Instance != null)
			{
				WorldManager.Instance.ShowJoyStick(true);
			}
		}
	}

	public bool IsLeftContainerShowed()
	{
		// While idle, the container counts as shown once it sits at x >= 0. During a slide, only
		// the rightward slide (state 1) counts as shown.
		if (this.leftState == 0)
		{
			return this.LeftContainer1.transform.localPosition.x >= 0f;
		}
		return this.leftState == 1 || (this.leftState == 2 && false);
	}

	public void OnClickLeftFade()
	{
		// before == 1 means the last slide ended at 24, so this slides back to -339; otherwise it
		// slides out to 24.
		if (this.before == 1)
		{
			this.OnClickLeftFadeIn();
		}
		else
		{
			this.OnClickLeftFadeOut();
		}
	}

	public void OnPlayerIn()
	{
		// Four seconds after entry the panel toggles, and at eight seconds it is asked to slide
		// back to -339. That second request only starts if the container is resting at 24 by then.
		APP.Instance.timer.doOnce(4000, new Action(this.OnClickLeftFade), true);
		APP.Instance.timer.doOnce(8000, new Action(this.OnClickLeftFadeIn), true);
	}

	private void Update()
	{
		if (base.gameObject.activeInHierarchy)
		{
			this.onPointProcess();
			// The boss list is redrawn at most every two seconds of real time, while the countdown
			// updates every frame.
			if (Time.realtimeSinceStartup - this.gap > 2f)
			{
				this.gap = Time.realtimeSinceStartup;
				this._setBossState();
			}
		}
		if (this.leftState == 1)
		{
			// Ten units per frame: starting from -339, the container reaches 31 on the 37th frame
			// and is then snapped back to 24.
			this.LeftContainer1.transform.localPosition += new Vector3(10f, 0f);
			Vector3 localPosition = this.LeftContainer1.transform.localPosition;
			if (localPosition.x >= 24f)
			{
				this.leftState = 0;
				this.before = 1;
				this.btn_arrow.transform.localRotation = Quaternion.Euler(Vector3.zero);
				this.LeftContainer1.transform.localPosition = new Vector3(24f, 0f);
			}
		}
		else if (this.leftState == 2)
		{
			// Mirror of the rightward slide. On the 37th frame the container reaches -346 and is
			// snapped to -339, so the equality checks in the click handlers match again.
			this.LeftContainer1.transform.localPosition += new Vector3(-10f, 0f);
			if (this.LeftContainer1.transform.localPosition.x <= -339f)
			{
				this.leftState = 0;
				this.before = 2;
				this.btn_arrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
				this.LeftContainer1.transform.localPosition = new Vector3(-339f, 0f);
			}
		}
	}

	public void onPointProcess()
	{
		// Server time is in milliseconds; dividing by 1000 gives whole seconds comparable with
		// _endTm. After the end time passes, the labels keep their last text.
		long num = NetSocket.Connection.cur_server_tm / 1000L;
		if (GUIManager.CopyGuidePanel._endTm > num)
		{
			string text = UIUtility.get_time((uint)GUIManager.CopyGuidePanel._endTm - (uint)num, true, true);
			this.timeText.text = text;
			this.timeText1.text = SystemManager.database.GetLanguagePark("newpanel", "endTimer") + text;
			// Auto-buy fires when exactly 30 seconds remain, for example _endTm 1030 with now
			// 1000. autoBuyTick stops the other frames in that second from sending again. It sends
			// the same request as BuyDelayTimeBtn, without a dialog, and only if the player's yb
			// covers costyb.
			if (this.isAutoBuy && (uint)GUIManager.CopyGuidePanel._endTm - (uint)num == 30u && this.autoBuyTick != num)
			{
				this.autoBuyTick = num;
				Variant level_data = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);
				if (!level_data.ContainsKey("add_time"))
				{
					return;
				}
				Variant variant = level_data["add_time"][0];
				if (PlayerManager.characterInfo.yb >= variant["costyb"]._int)
				{
					NetSocket.Request.c2s_ply_msg c2s_ply_msg = new NetSocket.Request.c2s_ply_msg();
					c2s_ply_msg.tp = 44;
					c2s_ply_msg.subtp = 1u;
					c2s_ply_msg.add_time_id = variant["id"]._uint;
					c2s_ply_msg.buy_cnt = 1u;
					NetworkManager.ClientHandle.Send(c2s_ply_msg);
				}
			}
		}
	}

	public void SetKillCnt(string txt)
	{
		if (this.num != null)
		{
			this.num.text = txt;
		}
	}

	public void _updateGetEXP(int exp)
	{
	}

	private void _setBossState()
	{
		// Label slot i shows monsterArr[i] when that entry exists. With two monsters and four
		// labels, slots 0 and 1 get boss text, slot 2 keeps its earlier text, and slot 3 shows
		// petOpen unless _pageIdx is 4.
		List<Variant> monsterArr = GUIManager.GetTreasure.monsterArr;
		for (int i = 0; i < this.BossBlood.Length; i++)
		{
			if (i < monsterArr.Count)
			{
				this.BossBlood[i].gameObject.SetActive(true);
				Variant variant = monsterArr[i];
				if (variant != null)
				{
					uint respawntm = 0u;
					string text = string.Empty;
					long num = NetSocket.Connection.cur_server_tm / 1000L;
					int num2 = 0;
					boss_spawn bossReviveTime = GUIManager.GetTreasure.GetBossReviveTime(variant["mid"]._uint);
					if (bossReviveTime != null)
					{
						respawntm = bossReviveTime.respawntm;
						// Seconds until respawn. A missing spawn record and a time already past
						// both show the alive text instead of a countdown.
						num2 = (int)((long)respawntm - num);
					}
					if (num2 > 0)
					{
						text = UIUtility.get_time((uint)num2, true, true);
					}
					else if (bossReviveTime == null || num2 <= 0)
					{
						text = SystemManager.database.GetLanguagePark("worldBosssLvl", "alive");
					}
					// The area name and the monster name are both looked up with the monster's mid
					// as the key.
					string languagePark = SystemManager.database.GetLanguagePark("areaName", (string)variant["mid"]);
					string languagePark2 = SystemManager.database.GetLanguagePark("monName", (string)variant["mid"]);
					string str = text;
					this.BossBlood[i].text = string.Concat(new string[]
					{
						"[C7BA9C]",
						languagePark,
						"[-]  [b60000]",
						languagePark2,
						"[-]  [C7BA9C]",
						str
					});
				}
			}
			else if (monsterArr.Count <= 3)
			{
				if (i == 3)
				{
					if (GUIManager.GetTreasure._pageIdx == 4u)
					{
						this.BossBlood[i].text = string.Empty;
					}
					else
					{
						this.BossBlood[i].text = SystemManager.database.GetLanguagePark("newpanel", "petOpen");
					}
				}
			}
			else
			{
				// Reached only when there are more than three monsters, so the label slots beyond
				// the list are blanked.
				this.BossBlood[i].text = string.Empty;
			}
		}
	}

	private void _setBossDrop()
	{
		// Slots are filled only when the drop data is a non-empty array.
		Variant variant = GUIManager.CopyGuidePanel._getDropItem();
		if (variant.isArr && variant.Count > 0)
		{
			List<Variant> list = variant._arr;
			if (list != null)
			{
				this.SetBagItem(list);
				return;
			}
		}
	}

	public void SetBagItem(List<Variant> data)
	{
		// Uses one slot per data entry, so bagitems must already hold at least data.Count items.
		for (int i = 0; i < data.Count; i++)
		{
			this.bagitems[i].SetActive(true);
			this.bagitems[i].SetValue(data[i]["tpid"]._int32);
		}
	}

	private void SetAward()
	{
		int item_num = GUIManager.GetTreasure.NeutralMapDownData.Length;
		// Old slots are destroyed and one new slot is made for each NeutralMapDownData entry,
		// showing that entry's id. The slide timers are then started.
		NGUITools.DestroyChildren(this.ItemParent.transform);
		this.bagitems = null;
		if (this.bagitems == null)
		{
			this.bagitems = GuiBagItemTools.instance.CreateGuiBagItems(this.ItemParent.transform, item_num, 76f);
		}
		for (int i = 0; i < item_num; i++)
		{
			this.bagitems[i].gameObject.SetActive(true);
			this.bagitems[i].SetValue(GUIManager.GetTreasure.NeutralMapDownData._arr[i]["id"]._int);
		}
		this.OnPlayerIn();
	}

	public void flushBossSpawn(uint data)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		// Only a spawn event for the level's configured boss id refreshes the list.
		if (data == GUIManager.CopyGuidePanel._curClientConf["boss"]._uint)
		{
			this._setBossState();
		}
	}

	public void _setModeD()
	{
		base.gameObject.SetActive(true);
		this.missDesc.gameObject.SetActive(false);
		this._expF = 0;
		this.SetAward();
		this._setBossState();
		// The title sits at y 129 when the level has treasure missions and drops to 76 when it has
		// none.
		this.title.transform.localPosition = new Vector3(-348f, 129f, 0f);
		// Mission ids come as one comma-separated string. Null means the level has no missions,
		// and _setMission then returns at once.
		this.misid = LoadConfigManager.clientGeneralConfig.GetTreasureMisssion((int)GUIManager.CopyGuidePanel._curLvlData.ltpid);
		if (this.misid != null)
		{
			this.mission = this.misid.split(",");
			this._setMission(PlayerManager.Instance.mission._content);
		}
		else
		{
			this.title.transform.localPosition = new Vector3(-348f, 76f, 0f);
		}
	}

	public void _setMission(List<Variant> content)
	{
		if (this.misid == null)
		{
			return;
		}
		// Counts mission/content pairs that do not match. All mismatches hides the description
		// and restores the title position.
		int num = 0;
		if (!string.IsNullOrEmpty(this.misid))
		{
			// When a content entry's tp equals a mission id, the mission's template text is
			// replaced with its _cur variant. Failing that, everything from the talk_npc_title
			// phrase onward is replaced with completeMis.
			for (int i = 0; i < content.Count; i++)
			{
				for (int j = 0; j < this.mission.Length; j++)
				{
					if (content[i]["tp"]._str == this.mission[j])
					{
						string str = content[i]["str"]._str;
						// The key is ltpid, an underscore and the mission id. The [/url] tag is
						// removed so the text can be found inside the content string.
						string text = SystemManager.database.GetLanguagePark("treasureMission", GUIManager.CopyGuidePanel._curLvlData.ltpid + "_" + this.mission[j]).Replace("[/url]", string.Empty);
						string str2 = SystemManager.database.GetLanguagePark("treasureMission", string.Concat(new object[]
						{
							GUIManager.CopyGuidePanel._curLvlData.ltpid,
							"_",
							this.mission[j],
							"_cur"
						}));
						if (str.IndexOf(text) > -1)
						{
							string text2 = str.Replace(text, str2);
							this.missDesc.gameObject.SetActive(true);
							this.missDesc.text = text2;
							this.missDesc.ResizeCollider();
						}
						else if (str.IndexOf(SystemManager.database.GetLanguagePark("mission_manager", "talk_npc_title")) > -1)
						{
							int num2 = str.IndexOf(SystemManager.database.GetLanguagePark("mission_manager", "talk_npc_title"));
							string oldValue = str.Substring(num2);
							string text3 = str.Replace(oldValue, SystemManager.database.GetLanguagePark("newpanel", "completeMis"));
							this.missDesc.gameObject.SetActive(true);
							this.missDesc.text = text3;
						}
					}
					else
					{
						num++;
					}
				}
			}
		}
		// Example: 2 entries and 3 ids make 6 pairs, so num 6 means nothing matched. Empty content
		// also gives 0 == 0 and hides the text.
		if (num == content.Count * this.mission.Length)
		{
			this.missDesc.gameObject.SetActive(false);
			this.title.transform.localPosition = new Vector3(-348f, 76f, 0f);
		}
	}

	public void GotoKillBoss(GameObject btn)
	{
		// Button names 1 to 4 select monsterArr entries 0 to 3; any other name does nothing.
		if (btn.name == "1")
		{
			this.GotoKill(GUIManager.GetTreasure.monsterArr[0]["x"]._uint, GUIManager.GetTreasure.monsterArr[0]["y"]._uint);
		}
		else if (btn.name == "2")
		{
			this.GotoKill(GUIManager.GetTreasure.monsterArr[1]["x"]._uint, GUIManager.GetTreasure.monsterArr[1]["y"]._uint);
		}
		else if (btn.name == "3")
		{
			this.GotoKill(GUIManager.GetTreasure.monsterArr[2]["x"]._uint, GUIManager.GetTreasure.monsterArr[2]["y"]._uint);
		}
		else if (btn.name == "4")
		{
			this.GotoKill(GUIManager.GetTreasure.monsterArr[3]["x"]._uint, GUIManager.GetTreasure.monsterArr[3]["y"]._uint);
		}
	}

	public void GotoKill(uint x, uint y)
	{
		// The target is the clicked boss's x and y on the current map.
		uint curMapID = GUIManager.CopyGuidePanel._getCurMap();
		GUIManager.CopyGuidePanel.autokillmon(curMapID, x, y);
	}

	public void _onAddMon(NetSocket.Request.s2c_monster_enter_zone data)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		for (int i = 0; i < data.monsters.Count; i++)
		{
			// Refreshes the boss list when any entering monster's mid equals bossid.
			if ((long)((ulong)data.monsters[i].mid) == this.bossid.ToInt())
			{
				this._setBossState();
			}
		}
	}

	public void OnClickExit()
	{
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
		// The level is left only after the player confirms the dialog.
		UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel", "quitCurLvl"), delegate
		{
			GameDataManager.levelData.OutLevel();
		}, null, true, "确 定", "取 消");
	}

	public void BuyDelayTimeBtn()
	{
		Variant level_data = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);
		if (!level_data.ContainsKey("add_time"))
		{
			return;
		}
		// Only the first add_time entry is offered, and its costyb is put into the buyTmDesc text.
		Variant _curAddConf = level_data["add_time"][0];
		string languagePark = SystemManager.database.GetLanguagePark("multiLvlInfo", "buyTmDesc");
		languagePark = DebugTrace.Printf(languagePark, new string[]
		{
			_curAddConf["costyb"]._str
		});
		UIToolTipManager.Instance.ShowDialogTip(languagePark, delegate
		{
			// The balance is checked when the player confirms, not when the dialog opens. Too
			// little yb brings up a second dialog that opens the shop pad on toggle 2.
			if (PlayerManager.characterInfo.yb < _curAddConf["costyb"]._int)
			{
				string languagePark2 = SystemManager.database.GetLanguagePark("firstcharge", "notenoughmoney");
				UIToolTipManager.Instance.ShowDialogTip(languagePark2, delegate
				{
					GUIManager.PadShop.SetCurrentToggle(2);
					GUIManager.PadShop.ShowPad(true);
				}, null, true, "确 定", "取 消");
			}
			else
			{
				// Request type 44 with subtype 1 buys one unit of this add_time entry.
				NetSocket.Request.c2s_ply_msg c2s_ply_msg = new NetSocket.Request.c2s_ply_msg();
				c2s_ply_msg.tp = 44;
				c2s_ply_msg.subtp = 1u;
				c2s_ply_msg.add_time_id = _curAddConf["id"]._uint;
				c2s_ply_msg.buy_cnt = 1u;
				NetworkManager.ClientHandle.Send(c2s_ply_msg);
			}
		}, null, true, "确 定", "取 消");
	}

	public void ValueChanged()
	{
		// Called when the toggle changes; onPointProcess reads this flag to decide on auto-buy.
		this.isAutoBuy = this.autoBuy.value;
	}
}
