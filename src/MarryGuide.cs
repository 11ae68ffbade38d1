/*
 * Drives the marriage-level side panel: a level countdown, the current boss's name and health, the
 * boss's place in the level's boss sequence, gained experience and four drop slots. _setModeD sets
 * up the panel. flushBossSpawn later records which boss appeared and its index in the configured
 * boss list. Update refreshes the countdown and boss text every frame and slides the left
 * container between x = -339 and x = 24, driven by leftState and before.
 */
using System;
using System.Collections.Generic;
using Cross;
using UnityEngine;

public class MarryGuide : MonoBehaviour
{
	public Transform ItemParent;
	private GuiBagItem[] bagitems;
	public UILabel BossName;
	public UILabel BossBlood;
	public UILabel timeText;
	private int leftState;
	public GameObject LeftContainer1;
	public GameObject btn_arrow;
	public UILabel CurProgress;
	private bool isPoint;
	public UILabel ExpLabel;
	public double _startTm;
	private float gap;
	private int _expF;
	private string bossid;
	/// <summary>
	/// Boss id set by flushBossSpawn; it stays 0 until the first spawn event arrives.
	/// </summary>
	private uint curbossid;
	private int MaxCount;
	/// <summary>
	/// Shown as curproces/MaxCount, where curproces is the zero-based index of the boss in the
	/// configured list.
	/// </summary>
	private int curproces;
	private int before = 2;

	public void OnClickLeftFadeOut()
	{
		if (this.LeftContainer1.transform.localPosition.x == -339f)
		{
			this.leftState = 1;
		}
	}

	public void OnClickLeftFadeIn()
	{
		if (this.LeftContainer1.transform.localPosition.x == 24f)
		{
			this.leftState = 2;
		}
	}

	public void OnClickLeftFade()
	{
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
		APP.Instance.timer.doOnce(4000, new Action(this.OnClickLeftFade), true);
		APP.Instance.timer.doOnce(8000, new Action(this.OnClickLeftFadeIn), true);
	}

	private void Update()
	{
		if (base.gameObject.activeInHierarchy)
		{
			this.onPointProcess();
			// The boss text is rebuilt every frame, not on the two-second interval.
			this._setBossState();
			if (Time.realtimeSinceStartup - this.gap > 2f)
			{
				this.gap = Time.realtimeSinceStartup;
			}
		}
		if (this.leftState == 1)
		{
			// Ten units per frame. The container is snapped to 24 or -339 when the slide ends, so
			// the exact checks in the click handlers match again.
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
		long num = NetSocket.Connection.cur_server_tm / 1000L;
		if (GUIManager.CopyGuidePanel._endTm > num)
		{
			string text = UIUtility.get_time((uint)GUIManager.CopyGuidePanel._endTm - (uint)num, true, true);
			this.timeText.text = text;
		}
	}

	public void _updateGetEXP(int exp)
	{
		// Only positive amounts are added; other values just redraw the label. Example: 0, then
		// +120, then +0 shows 120.
		if (exp > 0)
		{
			this._expF += exp;
		}
		this.ExpLabel.text = this._expF.ToString();
	}

	private void _setBossState()
	{
		uint curMapID = GUIManager.CopyGuidePanel._getCurMap();
		this.bossid = this.curbossid.ToString();
		this.BossName.text = SystemManager.database.GetLanguagePark("monName", this.bossid);
		this.BossBlood.text = this.BossName.text + SystemManager.database.GetLanguagePark("newpanel", "maxHealth");
		this.CurProgress.text = this.curproces + "/" + this.MaxCount;
		long num = NetSocket.Connection.cur_server_tm / 1000L;
		if (this.bossid != null)
		{
			this.BossBlood.text = this.BossName.text + SystemManager.database.GetLanguagePark("newpanel", "maxHealth");
			// Scans every monster controller for the boss mid. If several match, the last one
			// decides the text.
			using (Dictionary<uint, MonsterController>.Enumerator enumerator = MonsterManager.Instance.MonsterControllers.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					global::System.Collections.Generic.KeyValuePair<uint, MonsterController> current = enumerator.Current;
					if (current.Value.mid == this.bossid.ToInt())
					{
						global::System.Collections.Generic.KeyValuePair<uint, MonsterController> current2 = enumerator.Current;
						if (current2.Value.isDead())
						{
							this.BossBlood.text = this.BossName.text + "  [f90808]" + SystemManager.database.GetLanguagePark("multiLvlInfo", "bossdie");
						}
						else
						{
							float num2 = 0f;
							global::System.Collections.Generic.KeyValuePair<uint, MonsterController> current3 = enumerator.Current;
							// The percentage is truncated, so 4500 of 6000 hp shows 75.
							num2 = (float)current3.Value.components.health.currenthp / (float)enumerator.Current.Value.components.health.maxHp * 100f;
							this.BossBlood.text = this.BossName.text + DebugTrace.Printf(SystemManager.database.GetLanguagePark("newpanel", "curHealth"), new string[]
							{
								((int)num2).ToString()
							});
						}
					}
				}
			}
		}
	}

	private void _setBossDrop()
	{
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
		// Stops at whichever is shorter, the drop list or the slot array.
		for (int i = 0; i < data.Count && i < this.bagitems.Length; i++)
		{
			this.bagitems[i].SetActive(true);
			this.bagitems[i].SetValue(data[i]["tpid"]._int32);
		}
	}

	private void SetAward()
	{
		if (this.bagitems == null)
		{
			// Four slots are created once and reused on later calls.
			this.bagitems = GuiBagItemTools.instance.CreateGuiBagItems(this.ItemParent.transform, 4, 76f);
		}
	}

	public void flushBossSpawn(uint data)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		this.curbossid = data;
		// curproces becomes the index of the matching mid in the first boss entry's mon list. The
		// last match wins, and no match keeps the previous index. Example: the third of five mids
		// shows 2/5.
		Variant variant = GUIManager.CopyGuidePanel._curClientConf["boss"][0]["mon"];
		for (int i = 0; i < variant.Count; i++)
		{
			if (variant[i]["mid"]._uint == data)
			{
				this.curproces = i;
			}
		}
		this.MaxCount = variant.Count;
		this._setBossState();
		// Each spawn restarts the slide timers.
		this.OnPlayerIn();
	}

	public void _setModeD()
	{
		this.ExpLabel.text = "0";
		GUIManager.CopyGuidePanel.Marry.SetActive(true);
		this._expF = 0;
		// SetAward must run before _setBossDrop so the slots exist.
		this.SetAward();
		this._setBossState();
		this._setBossDrop();
		this.OnPlayerIn();
	}

	public void GotoKill()
	{
		uint curMapID = GUIManager.CopyGuidePanel._getCurMap();
		// The target coordinates come from the level's client config, not from the boss.
		uint x = GUIManager.CopyGuidePanel._curClientConf["x"]._uint;
		uint y = GUIManager.CopyGuidePanel._curClientConf["y"]._uint;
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
			// bossid holds the value last written by _setBossState.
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
		UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel", "quitMarryLvl"), delegate
		{
			GameDataManager.levelData.OutLevel();
		}, null, true, "确 定", "取 消");
	}
}
