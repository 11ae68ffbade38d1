/*
 * Implements a settings panel with a system tab, an auto tab and an offline tab. Awake copies
 * stored values from the GameDataManager.systemData dictionaries and the
 * "ShowLevel"/"ShowPlayerNum" cache into the controls. Start asks the server for line info, and
 * line_info_res builds the line list from the reply. Clicks on toggles and sliders are routed by
 * the control's GameObject name, and each one writes its value back to the dictionaries, to
 * PlayerPrefs and to the audio or game managers. The offline tab holds no data until
 * RefreshOffLineOption has filled it from a server message and set isSendMessage, and
 * SendOptionChanged and SaveSetting send nothing until that flag is set.
 */
using System;
using System.Collections.Generic;
using Cross;
using MuGameAccelerator;
using NetSocket.Request;
using UnityEngine;
using com.u9;

public class pad_system : PadBase
{
	/// <summary>
	/// Made visible in Start once the character level reaches the offline open level, and hidden
	/// again when the OffLineAfk tab is selected.
	/// </summary>
	public GameObject OfflineRed;

	public GameObject PanelSystem;

	public GameObject PanelAfk;

	public GameObject PanelChose;

	public GameObject PanelOffLine;

	/// <summary>
	/// The four showLevel toggles each stand for one "ShowLevel" cache value, from "0" to "3".
	/// </summary>
	public UIToggle showLevel3;

	public UIToggle showLevel2;

	public UIToggle showLevel1;

	public UIToggle showLevel0;

	/// <summary>
	/// Its value is stored as a player count equal to the value times 25. For example, 0.4 is saved
	/// as "10" and read back as 10 / 25 = 0.4.
	/// </summary>
	public UISlider showPlayerNum;

	public UILabel showPlayerLabel;

	public UILabel ShowSceneDrawLabel;

	public UIToggle autoHp;

	public UIToggle autoMp;

	public UIToggle autoBuyAll;

	public UISlider autoHpValue;

	public UISlider autoMpValue;

	public UIToggle autoPickAll;

	public UIToggle autoPickAllEqp;

	public UIToggle autoPickExt;

	public UIToggle autoPickExtpurple;

	public UIToggle autoPickStone;

	public UIToggle autoPickMater;

	public UIToggle autoPickDrugs;

	public UIToggle autoPickOther;

	public UIToggle autoUseAngerySkil;

	public UIToggle autoRespawn;

	public UIToggle autoReauto;

	public UIToggle music;

	public UIToggle sound;

	public UISlider musicValue;

	public UISlider soundValue;

	public UILabel lineText;

	public UILabel ItemText;

	public UILabel ItemText1;

	public UILabel characterName;

	public UISprite headIcon;

	/// <summary>
	/// Zero-based line index. It is shown to the player plus one and saved as _autoData["autoMap"].
	/// </summary>
	public int choseIndex;

	/// <summary>
	/// False until the first line reply has created the line entries. Later replies only refresh
	/// the busy state of those entries.
	/// </summary>
	private bool hasInit;

	public GameObject ChoselineParent;

	public template_choseline template_chose;

	/// <summary>
	/// Item id looked up by the "live" feature. OnClickBuy buys this item and UpdateItemNum counts
	/// it.
	/// </summary>
	private uint ReSpawnItem;

	/// <summary>
	/// Index 0 is the friend red point (setBuddyRedPoint) and index 1 is the mail red point
	/// (SetMailRed).
	/// </summary>
	public GameObject[] RedPoint;

	public UITexture bgTex;

	/// <summary>
	/// Static flag that OnClickanimal flips together with WorldManager.Instance.Elfani.
	/// </summary>
	public static bool animal = true;

	public GameObject UserCenter;

	private bool first;

	private bool toggleLock;

	public UIToggle ProtectToggle;

	/// <summary>
	/// Indices 0 to 5 are the six pick categories and the last element is the aggregate toggle. The
	/// loops stop at Length - 1 while CheckAllPick writes index 6 directly, so the array needs
	/// exactly seven entries.
	/// </summary>
	public UIToggle[] OffLinePickToggles;

	public UIToggle FightToggle;

	public UIToggle SellToggle;

	/// <summary>
	/// RefreshOffLineOption and SwitchToggle fill this with item 57, and OnClickFun buys the item
	/// it holds.
	/// </summary>
	[SerializeField]
	private GuiBagItem addItem;

	public UILabel TimeLabel;

	/// <summary>
	/// Gates SendOptionChanged. It is set only after RefreshOffLineOption has received a valid
	/// 8-entry pick list.
	/// </summary>
	private bool isSendMessage;

	public UILabel des1;

	public UILabel des2;

	public UIButton SetOptionBtn;

	public GameObject yesbtn;

	protected override void Awake()
	{
		// Runs before Start, so the controls already show the stored values when the line request
		// goes out.
		InitData();
	}

	public void SetMailRed(bool isShow)
	{
		RedPoint[1].SetActive(isShow);
	}

	protected override void Start()
	{
		int offLineOpenLevel = LoadConfigManager.svrGeneralConfig.GetOffLineOpenLevel();
		// The level is widened to long so the unsigned level and the int threshold compare without
		// sign trouble.
		if ((long)(ulong)PlayerManager.characterInfo.level >= (long)offLineOpenLevel)
		{
			OfflineRed.SetActive(true);
		}
		requestLineData();
		des1.text = SystemManager.database.GetLanguagePark("guaji", "1");
		des2.text = SystemManager.database.GetLanguagePark("guaji", "2");
		UserCenter.SetActive(false);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		string text = string.Empty;
		// The sprite name depends on camp. Camp 0 gives "head_" plus sex, for example "head_1".
		// Any other camp gives head_{carr}_{sex}_{camp}, for example carr 2, sex 1, camp 3 gives
		// "head_2_1_3".
		if (PlayerManager.characterInfo.camp == 0)
		{
			text = string.Format("{0}{1}", "head_", PlayerManager.characterInfo.sex);
		}
		else
		{
			text = string.Format("{0}{1}{2}{3}{4}{5}", "head_", PlayerManager.characterInfo.carr, "_", PlayerManager.characterInfo.sex, "_", PlayerManager.characterInfo.camp);
		}
		headIcon.spriteName = text;
		// The texture arrives through a callback. OnDisable unloads it under the same "settingbg"
		// key.
		LuaHelper.LoadTexture("settingbg", delegate(Texture2D obj)
		{
			bgTex.mainTexture = obj;
		});
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		LuaHelper.UnloadObject("settingbg");
	}

	public void OnClickBuy()
	{
		// Opens the shop purchase pad for one respawn item at market type 1, with gift_cid -1.
		TempShop tempShop = new TempShop();
		tempShop.buyType = "shop";
		tempShop.tpid = ReSpawnItem;
		tempShop.mktp = 1u;
		tempShop.gift_cid = -1;
		tempShop.cnt = 1u;
		UIToolTipManager.Instance.ShowShopSecondPad(true, tempShop);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}

	public void OnClickChose()
	{
		// If _autoData is null, nothing is saved and the line panel stays open.
		if (GameDataManager.systemData._autoData != null)
		{
			GameDataManager.systemData._autoData["autoMap"] = choseIndex;
			lineText.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("lan_panel", "system1"), (choseIndex + 1).ToString());
			PlayerPrefs.SetString("autoMap", choseIndex.ToString());
			NGUITools.SetActive(PanelChose, false);
		}
	}

	public void line_info_res(NetSocket.Request.s2c_line_info_res msg)
	{
		// The first reply creates msg.nor_line entries from the template and then returns.
		// msg.line_busy must have at least that many entries.
		if (!hasInit)
		{
			for (int i = 0; i < (int)msg.nor_line; i++)
			{
				template_choseline template_choseline = UnityEngine.Object.Instantiate(template_chose);
				template_choseline.transform.parent = ChoselineParent.transform;
				template_choseline.transform.localScale = Vector3.one;
				template_choseline.index = i;
				template_choseline.busy = msg.line_busy[i];
				// Only the entry that matches choseIndex, the value InitData loaded from autoMap,
				// starts switched on.
				if (choseIndex == i)
				{
					template_choseline.GetComponent<UIToggle>().value = true;
				}
				else
				{
					template_choseline.GetComponent<UIToggle>().value = false;
				}
				template_choseline.gameObject.SetActive(true);
				template_choseline.UpdateState();
			}
			// Tells the UITable to lay out the new entries.
			ChoselineParent.GetComponent<UITable>().repositionNow = true;
			hasInit = true;
			return;
		}
		// Later replies match entries to line_busy by position, so line_busy must be at least as
		// long as the number of entries found. Unity's GetComponentsInChildren without
		// includeInactive skips inactive entries.
		template_choseline[] componentsInChildren = ChoselineParent.GetComponentsInChildren<template_choseline>();
		for (int j = 0; j < componentsInChildren.Length; j++)
		{
			componentsInChildren[j].busy = msg.line_busy[j];
			componentsInChildren[j].UpdateState();
		}
	}

	private void requestLineData()
	{
		NetSocket.Request.c2s_get_line_info c2s_get_line_info = new NetSocket.Request.c2s_get_line_info();
		// Sent only from Start, so the line data is fetched once per panel instance.
		NetworkManager.ClientHandle.Send(c2s_get_line_info);
	}

	public void OnClickCloseLine()
	{
		NGUITools.SetActive(PanelChose, false);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}

	public void OnClickOpenLine()
	{
		NGUITools.SetActive(PanelChose, true);
		if (GameDataManager.systemData._autoData != null)
		{
			// Reloads the index from autoMap on every open. The entries' toggle states are not
			// changed here.
			choseIndex = GameDataManager.systemData._autoData["autoMap"]._int;
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
		}
	}

	private void InitData()
	{
		// Each dictionary group is applied only when it exists. A missing group leaves those
		// controls at their scene values.
		if (GameDataManager.systemData._defaultData != null)
		{
			autoHp.value = GameDataManager.systemData._defaultData["autoHp"]._bool;
			autoMp.value = GameDataManager.systemData._defaultData["autoMp"]._bool;
			autoBuyAll.value = GameDataManager.systemData._defaultData["autoBuyAll"]._bool;
			autoHpValue.value = GameDataManager.systemData._defaultData["autoHpValue"]._float;
			autoMpValue.value = GameDataManager.systemData._defaultData["autoMpValue"]._float;
		}
		if (GameDataManager.systemData._autoData != null)
		{
			autoPickExt.value = GameDataManager.systemData._autoData["autoPickExt"]._bool;
			autoPickExtpurple.value = GameDataManager.systemData._autoData["autoPickExtpurple"]._bool;
			autoPickAllEqp.value = GameDataManager.systemData._autoData["autoPickAllEqp"]._bool;
			autoPickStone.value = GameDataManager.systemData._autoData["autoPickStone"]._bool;
			autoPickMater.value = GameDataManager.systemData._autoData["autoPickMater"]._bool;
			autoPickOther.value = GameDataManager.systemData._autoData["autoPickOther"]._bool;
			autoPickDrugs.value = GameDataManager.systemData._autoData["autoPickDrugs"]._bool;
			autoUseAngerySkil.value = GameDataManager.systemData._autoData["autoUseAngerySkil"]._bool;
			autoReauto.value = GameDataManager.systemData._autoData["autoReauto"]._bool;
			autoRespawn.value = GameDataManager.systemData._autoData["autoRespawn"]._bool;
			lineText.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("lan_panel", "system1"), (GameDataManager.systemData._autoData["autoMap"]._int + 1).ToString());
			choseIndex = GameDataManager.systemData._autoData["autoMap"]._int;
			ReSpawnItem = LoadConfigManager.clientGeneralConfig.get_itemId_byFeatures("live");
			UpdateItemNum();
		}
		if (GameDataManager.systemData._systemData != null)
		{
			music.value = GameDataManager.systemData._systemData["music"]._bool;
			sound.value = GameDataManager.systemData._systemData["sound"]._bool;
			musicValue.value = GameDataManager.systemData._systemData["musicValue"]._float;
			soundValue.value = GameDataManager.systemData._systemData["soundValue"]._float;
		}
		// With nothing cached, level 2 is selected. A cached value outside "0" to "3" leaves all
		// four toggles as they are.
		if (GameDataManager.systemData.get_cache_data("ShowLevel").IsNullOrEmpty())
		{
			showLevel2.value = true;
		}
		else
		{
			string text = GameDataManager.systemData.get_cache_data("ShowLevel");
			if (text == "3")
			{
				showLevel3.value = true;
			}
			else if (text == "2")
			{
				showLevel2.value = true;
			}
			else if (text == "1")
			{
				showLevel1.value = true;
			}
			else if (text == "0")
			{
				showLevel0.value = true;
			}
		}
		if (GameDataManager.systemData.get_cache_data("ShowPlayerNum").IsNullOrEmpty())
		{
			// With nothing cached, the raw slider value is set to 10.
			showPlayerNum.value = 10f;
		}
		else
		{
			// Turns the stored count back into a slider value, for example "10" / 25 = 0.4.
			float value = (float)GameDataManager.systemData.get_cache_data("ShowPlayerNum").ToInt() / 25f;
			showPlayerNum.value = value;
		}
		characterName.text = PlayerManager.characterInfo.name;
	}

	public void setCharacterName()
	{
		characterName.text = PlayerManager.characterInfo.name;
	}

	/// <summary>
	/// Turns the other three toggles off before turning the cached one on. An unknown value changes
	/// nothing.
	/// </summary>
	public void UpdateSettingLevelToggle()
	{
		string text = GameDataManager.systemData.get_cache_data("ShowLevel");
		if (text == "3")
		{
			showLevel0.Set(false);
			showLevel1.Set(false);
			showLevel2.Set(false);
			showLevel3.Set(true);
		}
		else if (text == "2")
		{
			showLevel0.Set(false);
			showLevel1.Set(false);
			showLevel3.Set(false);
			showLevel2.Set(true);
		}
		else if (text == "1")
		{
			showLevel0.Set(false);
			showLevel2.Set(false);
			showLevel3.Set(false);
			showLevel1.Set(true);
		}
		else if (text == "0")
		{
			showLevel1.Set(false);
			showLevel2.Set(false);
			showLevel3.Set(false);
			showLevel0.Set(true);
		}
	}

	public void UpdateItemNum()
	{
		// Both labels get the same text, the current bag count of the respawn item.
		ItemText.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("lan_panel", "system2"), PlayerManager.bagPacks.GetItemCount((int)ReSpawnItem).ToString());
		ItemText1.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("lan_panel", "system2"), PlayerManager.bagPacks.GetItemCount((int)ReSpawnItem).ToString());
	}

	public void OnClickAll()
	{
		if (UIButton.current.name == "autoPickAll")
		{
			// Reads the stored autoPickAll value from before the click, and the group takes the
			// opposite. For example, a stored false turns the AllEqp, stone, mater, other and
			// drugs toggles on and sets autoPickAll to true. Ext and Extpurple are written with
			// the old value, the reverse of the others.
			bool @bool = GameDataManager.systemData._autoData["autoPickAll"]._bool;
			GameDataManager.systemData._autoData["autoPickAllEqp"] = !@bool;
			GameDataManager.systemData._autoData["autoPickExt"] = @bool;
			GameDataManager.systemData._autoData["autoPickExtpurple"] = @bool;
			GameDataManager.systemData._autoData["autoPickStone"] = !@bool;
			GameDataManager.systemData._autoData["autoPickMater"] = !@bool;
			GameDataManager.systemData._autoData["autoPickOther"] = !@bool;
			autoPickAllEqp.value = !@bool;
			if (@bool)
			{
				autoPickExt.value = !@bool;
				autoPickExtpurple.value = !@bool;
			}
			autoPickStone.value = !@bool;
			autoPickMater.value = !@bool;
			autoPickOther.value = !@bool;
			autoPickDrugs.value = !@bool;
			GameDataManager.systemData._autoData["autoPickAll"] = !@bool;
			PlayerPrefs.SetString("autoPickAll", (!@bool).ToString());
		}
		if (UIButton.current.name == "autoPickAllEqp")
		{
			// The stored AllEqp value is not changed here; only PlayerPrefs gets the flipped
			// value. If it was off, Ext and Extpurple are switched on in the data and in the UI.
			bool bool2 = GameDataManager.systemData._autoData["autoPickAllEqp"]._bool;
			PlayerPrefs.SetString("autoPickAllEqp", (!bool2).ToString());
			if (!bool2)
			{
				GameDataManager.systemData._autoData["autoPickExt"] = true;
				GameDataManager.systemData._autoData["autoPickExtpurple"] = true;
				autoPickExt.value = true;
				autoPickExtpurple.value = true;
			}
		}
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}

	public void OnClickToggle()
	{
		// Only the toggle that turned on is handled, so the off event of the previously selected
		// level does nothing. The suffix is the level, for example "ShowLevel3" becomes "3".
		if (UIToggle.current.name.Contains("ShowLevel") && UIToggle.current.value)
		{
			DebugTrace.Log("ShowLevel----" + UIToggle.current.name.Replace("ShowLevel", string.Empty));
			GameDataManager.systemData.set_cache_data("ShowLevel", UIToggle.current.name.Replace("ShowLevel", string.Empty));
			GameManager.Instance.UpdateSettingInfo(UIToggle.current.name.Replace("ShowLevel", string.Empty).ToInt());
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
		}
		// A name can appear in several dictionaries, and each dictionary that holds it is updated.
		// Later branches can run on the same click, and every click ends by writing the name and
		// its lower-case value to PlayerPrefs.
		if (GameDataManager.systemData._defaultData.ContainsKey(UIToggle.current.name))
		{
			GameDataManager.systemData._defaultData[UIToggle.current.name] = UIToggle.current.value;
		}
		if (GameDataManager.systemData._autoData.ContainsKey(UIToggle.current.name))
		{
			if (UIToggle.current.name == "autoReauto")
			{
				GameDataManager.systemData.autoReauto = UIToggle.current.value;
			}
			GameDataManager.systemData._autoData[UIToggle.current.name] = UIToggle.current.value;
		}
		if (GameDataManager.systemData._systemData.ContainsKey(UIToggle.current.name))
		{
			GameDataManager.systemData._systemData[UIToggle.current.name] = UIToggle.current.value;
		}
		if (UIToggle.current.name == "music")
		{
			GameManager.audioManager.BlMusicStop = !UIToggle.current.value;
		}
		if (UIToggle.current.name == "sound")
		{
			GameManager.audioManager.BlSoundStop = !UIToggle.current.value;
		}
		if (UIToggle.current.name == "autoPickDrugs")
		{
			GameDataManager.systemData._autoData["autoPickDrugs"] = UIToggle.current.value;
		}
		if (UIToggle.current.name == "autoPickStone")
		{
			GameDataManager.systemData._autoData["autoPickStone"] = UIToggle.current.value;
		}
		if (UIToggle.current.name == "autoUseAngerySkil")
		{
			// The same value is also stored under the autoUseCloakSkil key.
			GameDataManager.systemData._autoData["autoUseCloakSkil"] = UIToggle.current.value;
		}
		if (UIToggle.current.name == "autoPickOther")
		{
			// The value is mirrored to autoPickGold, both in the data and in PlayerPrefs.
			GameDataManager.systemData._autoData["autoPickGold"] = UIToggle.current.value;
			GameDataManager.systemData._autoData["autoPickOther"] = UIToggle.current.value;
			PlayerPrefs.SetString("autoPickGold", UIToggle.current.value.ToString());
			PlayerPrefs.SetString("autoPickOther", UIToggle.current.value.ToString());
		}
		if (UIToggle.current.name == "autoPickAllEqp")
		{
			// Turning AllEqp on clears Ext and Extpurple. Turning it off restores their UI from
			// the stored data.
			if (UIToggle.current.value)
			{
				GameDataManager.systemData._autoData["autoPickExt"] = !UIToggle.current.value;
				GameDataManager.systemData._autoData["autoPickExtpurple"] = !UIToggle.current.value;
				autoPickExt.value = !UIToggle.current.value;
				autoPickExtpurple.value = !UIToggle.current.value;
			}
			else
			{
				autoPickExt.value = GameDataManager.systemData._autoData["autoPickExt"]._bool;
				autoPickExtpurple.value = GameDataManager.systemData._autoData["autoPickExtpurple"]._bool;
			}
		}
		// Turning Ext on clears AllEqp and the aggregate toggle. Turning it off is only recorded
		// by the generic writes above.
		if (UIToggle.current.name == "autoPickExt" && UIToggle.current.value)
		{
			GameDataManager.systemData._autoData["autoPickAllEqp"] = !UIToggle.current.value;
			GameDataManager.systemData._autoData["autoPickAll"] = !UIToggle.current.value;
			autoPickAllEqp.value = !UIToggle.current.value;
			autoPickAll.value = !UIToggle.current.value;
			GameDataManager.systemData._autoData["autoPickExt"] = UIToggle.current.value;
			PlayerPrefs.SetString("autoPickAllEqp", (!UIToggle.current.value).ToString());
		}
		if (UIToggle.current.name == "autoPickExtpurple" && UIToggle.current.value)
		{
			GameDataManager.systemData._autoData["autoPickAllEqp"] = !UIToggle.current.value;
			GameDataManager.systemData._autoData["autoPickExtpurple"] = UIToggle.current.value;
			autoPickAllEqp.value = !UIToggle.current.value;
			autoPickAll.value = !UIToggle.current.value;
			PlayerPrefs.SetString("autoPickAllEqp", (!UIToggle.current.value).ToString());
		}
		if (UIToggle.current.name == "autoPickAllEqp" || UIToggle.current.name == "autoPickStone" || UIToggle.current.name == "autoPickMater" || UIToggle.current.name == "autoPickOther" || UIToggle.current.name == "autoPickDrugs")
		{
			// The aggregate toggle follows the categories only when all five agree, and then it
			// takes the clicked value. For example, clearing stone while the other four are on
			// sets the aggregate to false.
			if (autoPickAllEqp.value == autoPickStone.value && autoPickStone.value == autoPickMater.value && autoPickMater.value == autoPickOther.value && autoPickDrugs.value == autoPickStone.value)
			{
				GameDataManager.systemData._autoData["autoPickAll"] = UIToggle.current.value;
				autoPickAll.value = UIToggle.current.value;
				PlayerPrefs.SetString("autoPickAll", UIToggle.current.value.ToString().ToLower());
			}
			else
			{
				GameDataManager.systemData._autoData["autoPickAll"] = false;
				autoPickAll.value = false;
				PlayerPrefs.SetString("autoPickAll", "false");
			}
		}
		PlayerPrefs.SetString(UIToggle.current.name, UIToggle.current.value.ToString().ToLower());
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}

	public void OnClickSlider()
	{
		if (UIProgressBar.current.name == "ShowPlayerNum")
		{
			// Value times 50 / 2, truncated. For example, 0.5 gives 12. This value goes to the
			// cache only, not to PlayerPrefs.
			int num = (int)((double)(UIProgressBar.current.value * 50f / 2f));
			GameManager.Instance.OnMaxSettingShowChange(num);
			GameDataManager.systemData.set_cache_data("ShowPlayerNum", num.ToString());
			showPlayerLabel.text = num.ToString();
		}
		else
		{
			if (UIProgressBar.current.name == "ShowSceneDraw")
			{
				// Truncated to a 0 to 10 label, for example 0.75 shows 7.
				int num2 = (int)(UIProgressBar.current.value * 10f);
				ShowSceneDrawLabel.text = num2.ToString();
			}
			if (GameDataManager.systemData._defaultData.ContainsKey(UIProgressBar.current.name))
			{
				if (UIProgressBar.current.name == "autoHpValue")
				{
					GameDataManager.systemData.autoHp = UIProgressBar.current.value;
				}
				if (UIProgressBar.current.name == "autoMpValue")
				{
					GameDataManager.systemData.autoMp = UIProgressBar.current.value;
				}
				// Besides the dictionaries, the HP and MP thresholds are also copied to
				// systemData.autoHp and autoMp.
				GameDataManager.systemData._defaultData[UIProgressBar.current.name] = UIProgressBar.current.value;
			}
			if (GameDataManager.systemData._systemData.ContainsKey(UIProgressBar.current.name))
			{
				GameDataManager.systemData._systemData[UIProgressBar.current.name] = UIProgressBar.current.value;
			}
			if (UIProgressBar.current.name == "musicValue")
			{
				GameManager.audioManager.MusicVolume = UIProgressBar.current.value;
			}
			if (UIProgressBar.current.name == "soundValue")
			{
				GameManager.audioManager.SoundVolume = UIProgressBar.current.value;
			}
			PlayerPrefs.SetString(UIProgressBar.current.name, UIProgressBar.current.value.ToString());
		}
	}

	public override void ShowPad(bool isShow)
	{
		// The item count refreshes only on show. The friend red point refreshes on both show and
		// hide.
		base.ShowPad(isShow);
		if (isShow)
		{
			UpdateItemNum();
		}
		setBuddyRedPoint();
	}

	public void setBuddyRedPoint()
	{
		bool active = GUIManager.FriendPanel.IsNeedShowRed();
		RedPoint[0].SetActive(active);
	}

	public void SwitchToggle()
	{
		// Only the toggle in group 208 that turned on is handled, so the off event of the previous
		// tab is ignored.
		if (!UIToggle.current.value || UIToggle.current.group != 208)
		{
			return;
		}
		if (UIToggle.current.name == "BtnSystem")
		{
			PanelSystem.SetActive(true);
			PanelAfk.SetActive(false);
			PanelOffLine.SetActive(false);
		}
		else if (UIToggle.current.name == "BtnAfk")
		{
			PanelSystem.SetActive(false);
			PanelAfk.SetActive(true);
			PanelOffLine.SetActive(false);
		}
		else if (UIToggle.current.name == "OffLineAfk")
		{
			// The offline robot data is reinitialised every time this tab is selected.
			GameDataManager.playerFunData.init_offline_robot();
			PanelSystem.SetActive(false);
			PanelAfk.SetActive(false);
			PanelOffLine.SetActive(true);
			addItem.SetValue(57);
			OfflineRed.SetActive(false);
			GUIManager.MainGUIPanel.SetSystemSettingRed(false);
		}
	}

	public void OnClickClose()
	{
		// Closing is ignored while the line panel is open, so that panel has to be closed first.
		if (!PanelChose.activeSelf)
		{
			ShowPad(false);
		}
	}

	public void OnClickChangeRole()
	{
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
		SystemManager.instance.StartCoroutines(SystemManager.instance.OnClickChangeRole(SystemManager.charCreateLevel));
	}

	public void OnClickOutOfBug()
	{
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}

	public void OnClickChangeName()
	{
		// VIP characters open the rename panel. Others get a dialog whose confirm button follows
		// the "openui_shop_3" link.
		if (PlayerManager.characterInfo.isVip)
		{
			GUIManager.ChangeNamePanel.ShowPad(true, 0);
			return;
		}
		UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("lan_panel", "system3"), delegate
		{
			UrlTrigger.Linkfun("openui_shop_3");
		}, null, true, "VIP", SystemManager.database.GetLanguagePark("lan_panel", "system4"));
	}

	public void OffLineTogglesSetting()
	{
		if (UIToggle.current.name == "autoPickAll")
		{
			// Turning the aggregate on sets all six categories on. Turning it off clears them only
			// when all six are on; if any one is already off, it returns early and skips the
			// save-button check.
			if (UIToggle.current.value)
			{
				for (int i = 0; i < OffLinePickToggles.Length - 1; i++)
				{
					if (OffLinePickToggles[i].value != UIToggle.current.value)
					{
						OffLinePickToggles[i].Set(UIToggle.current.value);
					}
				}
			}
			else
			{
				for (int j = 0; j < OffLinePickToggles.Length - 1; j++)
				{
					if (!OffLinePickToggles[j].value)
					{
						return;
					}
				}
				for (int k = 0; k < OffLinePickToggles.Length - 1; k++)
				{
					OffLinePickToggles[k].Set(false);
				}
			}
		}
		if (UIToggle.current.name == "autoPickBlueEqp")
		{
			CheckAllPick();
		}
		if (UIToggle.current.name == "autoPickPurpleEqp")
		{
			CheckAllPick();
		}
		if (UIToggle.current.name == "autoPickOrangeEqp")
		{
			CheckAllPick();
		}
		if (UIToggle.current.name == "autoPickStone")
		{
			CheckAllPick();
		}
		if (UIToggle.current.name == "autoPickMater")
		{
			CheckAllPick();
		}
		if (UIToggle.current.name == "autoPickDrugs")
		{
			CheckAllPick();
		}
		// The save button can only be re-enabled after server data has arrived.
		if (isSendMessage)
		{
			SetOptionBtnStatus();
		}
	}

	private void CheckAllPick()
	{
		int num = 0;
		// Counts categories 0 to 5. All six must be on for the aggregate, so 5 of 6 switches it
		// off.
		for (int i = 0; i < OffLinePickToggles.Length - 1; i++)
		{
			if (OffLinePickToggles[i].value)
			{
				num++;
			}
		}
		if (num >= 6)
		{
			OffLinePickToggles[6].Set(true);
		}
		else
		{
			OffLinePickToggles[6].Set(false);
		}
	}

	public void RefreshOffLineOption(NetSocket.Request.s2c_ply_msg msg)
	{
		isSendMessage = false;
		RefreshTimeLabel(msg);
		ProtectToggle.Set(msg.offline_robot_buyhp != 0);
		// Only an 8-entry list is mapped onto the toggles, reading slots 0,1,2,4,5,6. Anything
		// else (null or another length) turns every toggle on, sends the defaults from
		// SendSettingFirst (the robot switched on only when the server had no list) and returns early, so isSendMessage stays false and the fight and sell
		// toggles are left unchanged.
		if (msg.offline_robot_pick_qual != null && msg.offline_robot_pick_qual.Count == 8)
		{
			// Server slots 3 and 7 are skipped, so toggles 3 to 5 take slots 4 to 6.
			OffLinePickToggles[0].Set(msg.offline_robot_pick_qual[0] != 0);
			OffLinePickToggles[1].Set(msg.offline_robot_pick_qual[1] != 0);
			OffLinePickToggles[2].Set(msg.offline_robot_pick_qual[2] != 0);
			OffLinePickToggles[3].Set(msg.offline_robot_pick_qual[4] != 0);
			OffLinePickToggles[4].Set(msg.offline_robot_pick_qual[5] != 0);
			OffLinePickToggles[5].Set(msg.offline_robot_pick_qual[6] != 0);
			CheckAllPick();
		}
		else
		{
			for (int i = 0; i < OffLinePickToggles.Length; i++)
			{
				OffLinePickToggles[i].Set(true);
			}
			SendSettingFirst(msg.offline_robot_pick_qual == null);
			GameDataManager.playerFunData.init_offline_robot();
			return;
		}
		FightToggle.Set(msg.offline_robot_respawn != 0);
		SellToggle.Set(msg.offline_robot_sale != 0);
		// Sending is now allowed. The save button stays disabled until a toggle change calls
		// SetOptionBtnStatus.
		isSendMessage = true;
		SetOptionBtn.isEnabled = false;
	}

	public void RefreshTimeLabel(NetSocket.Request.s2c_ply_msg msg)
	{
		// offline_time is treated as seconds and shown in whole hours from 60 minutes up. For
		// example, 7500 s is 125 min, shown as 2 hours, and 1800 s is shown as 30 minutes. A
		// negative value leaves the label unchanged.
		if (msg.offline_time >= 0)
		{
			string languagePark = SystemManager.database.GetLanguagePark("time", "hour");
			string languagePark2 = SystemManager.database.GetLanguagePark("time", "min");
			int num = msg.offline_time / 60;
			if (num >= 60)
			{
				TimeLabel.text = num / 60 + languagePark;
			}
			else
			{
				TimeLabel.text = num + languagePark2;
			}
		}
	}

	private void SetOptionBtnStatus()
	{
		int offLineOpenLevel = LoadConfigManager.svrGeneralConfig.GetOffLineOpenLevel();
		// Enabled only at or above the same level threshold that Start uses for OfflineRed.
		if ((long)(ulong)PlayerManager.characterInfo.level >= (long)offLineOpenLevel)
		{
			SetOptionBtn.isEnabled = true;
		}
		else
		{
			SetOptionBtn.isEnabled = false;
		}
	}

	public void SendOptionChanged(uint ChangeType)
	{
		// Nothing is sent before RefreshOffLineOption has accepted server data. Change types other
		// than 1 to 4 are ignored.
		if (!isSendMessage)
		{
			return;
		}
		if (ChangeType == 1)
		{
			GameDataManager.playerFunData.set_offline_robot_buyhp(ProtectToggle.value);
		}
		else if (ChangeType == 2)
		{
			// Builds the 8-slot layout that RefreshOffLineOption reads. A checked toggle writes
			// its fixed code and an unchecked one writes 0, and slots 3 and 7 are always 0. For
			// example, only toggle 3 checked gives {0,0,0,0,2,0,0,0}.
			List<uint> list = new List<uint>();
			list.Add((!OffLinePickToggles[0].value) ? 0u : 3u);
			list.Add((!OffLinePickToggles[1].value) ? 0u : 4u);
			list.Add((!OffLinePickToggles[2].value) ? 0u : 5u);
			list.Add(0u);
			list.Add((!OffLinePickToggles[3].value) ? 0u : 2u);
			list.Add((!OffLinePickToggles[4].value) ? 0u : 32u);
			list.Add((!OffLinePickToggles[5].value) ? 0u : 16u);
			list.Add(0u);
			GameDataManager.playerFunData.set_offline_robot_pick_qual(list);
		}
		else if (ChangeType == 3)
		{
			GameDataManager.playerFunData.set_offline_robot_respawn(FightToggle.value);
		}
		else if (ChangeType == 4)
		{
			GameDataManager.playerFunData.set_offline_robot_sale(SellToggle.value);
		}
	}

	public void SaveSetting()
	{
		// Each of the four calls is dropped on its own if isSendMessage is false, yet the button
		// is disabled in every case.
		SendOptionChanged(1u);
		SendOptionChanged(2u);
		SendOptionChanged(3u);
		SendOptionChanged(4u);
		SetOptionBtn.isEnabled = false;
	}

	public void OnClickFun()
	{
		GuiBagItem guiBagItem = addItem;
		TempShop tempShop = new TempShop();
		tempShop.buyType = "shop";
		tempShop.tpid = guiBagItem.bagItem.info.tpid;
		tempShop.npcid = 0u;
		// Market type 7 is used when IsMultiType returns 16, otherwise market type 1. addItem must
		// already hold an item.
		if (LoadConfigManager.svrMarketConfig.IsMultiType((int)guiBagItem.bagItem.info.tpid) == 16)
		{
			tempShop.mktp = 7u;
		}
		else
		{
			tempShop.mktp = 1u;
		}
		tempShop.gift_cid = -1;
		UIToolTipManager.Instance.ShowShopSecondPad(true, tempShop);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}

	/// <summary>
	/// Defaults sent when the server has no valid pick list: buy HP, picks {0,0,5,0,2,32,0,0},
	/// respawn and sell on, and offline robot enabled the first time (no list yet).
	/// </summary>
	public void SendSettingFirst(bool first = true)
	{
		GameDataManager.playerFunData.set_offline_robot_buyhp(true);
		List<uint> list = new List<uint>();
		// This list matches what SendOptionChanged(2) would build with toggles 2, 3 and 4 checked
		// and the others unchecked.
		list.Add(0u);
		list.Add(0u);
		list.Add(5u);
		list.Add(0u);
		list.Add(2u);
		list.Add(32u);
		list.Add(0u);
		list.Add(0u);
		GameDataManager.playerFunData.set_offline_robot_pick_qual(list);
		GameDataManager.playerFunData.set_offline_robot_respawn(true);
		GameDataManager.playerFunData.set_offline_robot_sale(true);
		if (first)
		{
			GameDataManager.playerFunData.set_is_offline_robot(true);
		}
	}

	public void OnClickUserCenter()
	{
		PlatformSdkManager.Instance.OnClickUserCenter();
	}

	public void OnClickanimal()
	{
		// The active state of yesbtn is the switch: showing it sets animal false and hides Elfani,
		// and hiding it does the reverse.
		if (!yesbtn.activeSelf)
		{
			yesbtn.SetActive(true);
			animal = false;
			WorldManager.Instance.Elfani.SetActive(false);
		}
		else
		{
			yesbtn.SetActive(false);
			animal = true;
			WorldManager.Instance.Elfani.SetActive(true);
		}
	}
}
