/*
 * Drives the point-level side panel: a countdown, one configured boss with its health or death
 * state, gained experience, a description line and four drop slots. _setModeD does the setup.
 * Update refreshes the countdown and boss text every frame and slides the left container between x
 * = -339 and x = 24 through leftState and before. The boss status combines the world-boss respawn
 * time with the live monster controllers.
 */
using System;
using System.Collections.Generic;
using Cross;
using UnityEngine;

public class PointGuide : MonoBehaviour
{
	public Transform ItemParent;
	private GuiBagItem[] bagitems;
	public UILabel BossName;
	public UILabel BossBlood;
	public UILabel num;
	public UILabel timeText;
	/// <summary>
	/// 0 when idle, 1 while sliding right toward 24, 2 while sliding left toward -339.
	/// </summary>
	private int leftState;
	public GameObject LeftContainer1;
	public GameObject btn_arrow;
	private bool isPoint;
	public UILabel ExpLabel;
	public UILabel PointDesc;
	public double _startTm;
	private float gap;
	private int _expF;
	private string bossid;
	/// <summary>
	/// 1 after the container last stopped at 24, 2 after it stopped at -339; OnClickLeftFade reads
	/// it to choose the direction.
	/// </summary>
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
			// The boss text is rebuilt every frame.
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
		// Milliseconds are turned into seconds to compare with _endTm. After the end time, the
		// label keeps its last text.
		long num = NetSocket.Connection.cur_server_tm / 1000L;
		if (GUIManager.CopyGuidePanel._endTm > num)
		{
			string text = UIUtility.get_time((uint)GUIManager.CopyGuidePanel._endTm - (uint)num, true, true);
			this.timeText.text = text;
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
		// Only positive amounts are added; others just redraw the label. Example: 0, then +50,
		// then -5 shows 50.
		if (exp > 0)
		{
			this._expF += exp;
		}
		this.ExpLabel.text = this._expF.ToString();
	}

	private void _setBossState()
	{
		uint curMapID = GUIManager.CopyGuidePanel._getCurMap();
		// The boss id is read again from the level's client config on each call.
		this.bossid = GUIManager.CopyGuidePanel._curClientConf["boss"]._str;
		this.BossName.text = SystemManager.database.GetLanguagePark("monName", this.bossid);
		this.BossBlood.text = "[C7BA9C]" + this.BossName.text + "[-]" + SystemManager.database.GetLanguagePark("newpanel", "maxHealth");
		// Without a spawn record, the label keeps the plain maxHealth text.
		boss_spawn curMapBoss = GameDataManager.worldboss.GetCurMapBoss(this.bossid.ToUint());
		long num = NetSocket.Connection.cur_server_tm / 1000L;
		if (curMapBoss != null)
		{
			// A respawn time already past means the boss should be up, so the live controllers
			// decide the text. A future respawn time shows the death text.
			if ((long)((ulong)curMapBoss.respawntm) < num)
			{
				this.BossBlood.text = "[C7BA9C]" + this.BossName.text + "[-]" + SystemManager.database.GetLanguagePark("newpanel", "maxHealth");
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
								this.BossBlood.text = "[C7BA9C]" + this.BossName.text + "[-]  [ff0000]" + SystemManager.database.GetLanguagePark("multiLvlInfo", "bossdie");
							}
							else
							{
								float num2 = 0f;
								global::System.Collections.Generic.KeyValuePair<uint, MonsterController> current3 = enumerator.Current;
								// The percentage is truncated and colored green, so 4500 of 6000
								// hp shows 75.
								num2 = (float)current3.Value.components.health.currenthp / (float)enumerator.Current.Value.components.health.maxHp * 100f;
								this.BossBlood.text = string.Concat(new string[]
								{
									"[C7BA9C]",
									this.BossName.text,
									"[-]",
									DebugTrace.Printf(SystemManager.database.GetLanguagePark("newpanel", "curHealth"), new string[]
									{
										"[2c7400]" + ((int)num2).ToString() + "[-]"
									})
								});
							}
						}
					}
				}
			}
			else
			{
				this.BossBlood.text = "[C7BA9C]" + this.BossName.text + "[-]  [ff0000]" + SystemManager.database.GetLanguagePark("multiLvlInfo", "bossdie");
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
		// Only a spawn event for the configured boss id refreshes the text.
		if (data == GUIManager.CopyGuidePanel._curClientConf["boss"]._uint)
		{
			this._setBossState();
		}
	}

	public void _setModeD()
	{
		this.ExpLabel.text = "0";
		GUIManager.CopyGuidePanel.Point.SetActive(true);
		this._expF = 0;
		// SetAward must run before _setBossDrop so the slots exist.
		this.SetAward();
		this._setBossState();
		this._setBossDrop();
		this.OnPlayerIn();
		this.PointDesc.text = SystemManager.database.GetLanguagePark("newpanel", "paodiandescribe");
	}

	public void GotoKill()
	{
		uint curMapID = GUIManager.CopyGuidePanel._getCurMap();
		// The target coordinates come from the level's client config.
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
			// Refreshes the boss text when any entering monster's mid equals bossid.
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
		UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel", "quitPiontLvL"), delegate
		{
			GameDataManager.levelData.OutLevel();
		}, null, true, "确 定", "取 消");
	}
}
