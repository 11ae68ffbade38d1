/*
 * Drives a three-tab activity panel: a seven-entry activity tab with left and right sub-tabs, a
 * six-page charge-back tab, and a first-charge tab. Awake wires every button to a handler.
 * OnEnable reloads backgrounds and the activity time config, starts a one-second countdown timer,
 * recomputes red dots and reopens the tab stored in BigType. Tab and sub-tab clicks only send
 * requests through GameDataManager.lguiNewKfActivityData; rows are drawn later when outside code
 * calls the public Init*, InitDayContent* and Set* methods. CurrentDay and CurrentDayType decide
 * which drawing method a reply reaches, and SetCurrentType must run before the panel is enabled to
 * preselect a tab.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cross;
using UnityEngine;

public class Pad_NewServerActive : PadBase
{
	/// <summary>
	/// Pairs a level threshold with a percentage rate; GetLevelInvestment builds the fixed list and
	/// InitContent4Msg4 reads it by position.
	/// </summary>
	public class InvestMent
	{
		public int level;

		public int rate;
	}

	/// <summary>
	/// One row of the level-investment page. earn holds a status code from 1 to 4 that
	/// InitContent4Msg4 assigns and then sorts by, so rows with a lower code are listed first.
	/// </summary>
	public class infosData
	{
		public uint level;

		public int bndyb;

		public int earn;
	}

	public UITexture MainBg;

	public UITexture fp_bg;

	public TitleShow thisTitleShow;

	public GameObject New;

	public GameObject Charge;

	public UIGrid titleGrid;

	public UITexture FirstBG;

	/// <summary>
	/// Item slots created once by opFstCharge under ShowItems and filled by SetItems.
	/// </summary>
	private GuiBagItem[] FirstGifts;

	public Transform ShowItems;

	/// <summary>
	/// Selected charge-back page, 0 to 5. ChargeBackClick stores it, SetCurrentType sets it from a
	/// 1-based value, and FirstTitleClick resets it to 0 when it is 6 or more.
	/// </summary>
	private int SmallType;

	/// <summary>
	/// Selected seven-day button, 0 to 6. SevenDayClick stores it and FirstTitleClick reopens it
	/// when the first tab is shown.
	/// </summary>
	private int NSType;

	/// <summary>
	/// One-shot sub-tab preselection: 0 opens the left sub-tab, 1 the left and any other nonzero
	/// value the right. LeftOrRightBtnClcik and OnDisable clear it, so it applies to a single open
	/// only.
	/// </summary>
	private int labelType;

	/// <summary>
	/// Gift box 1 to 4 chosen by Content1Click. While it is 0, InitContent1 draws nothing.
	/// </summary>
	private int CurrentGiftIndex;

	/// <summary>
	/// Copy of CurrentGiftIndex taken when InitContent1 draws the box, so BuyContent1Click buys the
	/// box whose contents are on screen even if another box was clicked since.
	/// </summary>
	private int Content1_Index;

	/// <summary>
	/// 1-based index into CurrentTitleStatus for the table on screen, set by InitDay. At -1, its
	/// starting value, RefreshActiveTime does nothing.
	/// </summary>
	private int CurrentDayIndex = -1;

	public UISprite OpenServer;

	public GameObject OpenServerRed;

	public UISprite ChargeBack;

	public GameObject ChargeBackRed;

	public UISprite FirstCharge;

	public GameObject FirstChargeRed;

	public GameObject NSContent;

	public GameObject CBContent;

	public GameObject FPContent;

	public Transform FrameTrs;

	public UISprite FrameSprite;

	public UILabel MyRank;

	public Transform LeftButtonFrame;

	public UISprite[] LeftButton;

	public GameObject[] LeftButtonRed;

	public GameObject[] LeftCurrent;

	public UITexture SevenTexture;

	public UILabel SevenTextureLabel;

	public UISprite LeftTitleBtn;

	public UISprite RightTitleBtn;

	public UIButton GetGift;

	public GameObject LeftTitleBtnRed;

	public GameObject RightTitleBtnRed;

	public UILabel LeftTitleBtnLabel;

	public UILabel RightTitleBtnLabel;

	public UIScrollView ContentScrollView;

	public UIGrid ContentScrollGrid;

	public GameObject[] ContentObj;

	public UISprite[] ContentBg;

	public UISprite[] ContentBgLine;

	public UILabel[] ContentTitle;

	public UIGrid[] ContentGrid;

	public GuiBagItem[] ContentItem1;

	public GuiBagItem[] ContentItem2;

	public GuiBagItem[] ContentItem3;

	public UIButton[] ContentGetBtn;

	public UILabel[] ContentGetBtnLabel;

	public GameObject[] GotoPos;

	public Transform ChargeBackLeftButtonFrame;

	public UISprite[] ChargeBackLeftButton;

	public GameObject[] ChargeBackLeftButtonRed;

	public GameObject[] ChargeBackContent;

	public UITexture ChargeBackContent1_Texture;

	public UITexture ChargeBackContent1_TextureDown;

	public UITexture ChargeBackContent1_Btn1;

	public UITexture ChargeBackContent1_Btn2;

	public UITexture ChargeBackContent1_Btn3;

	public UITexture ChargeBackContent1_Btn4;

	public GameObject ChargeBackContent1_Btn1red;

	public GameObject ChargeBackContent1_Btn2red;

	public GameObject ChargeBackContent1_Btn3red;

	public GameObject ChargeBackContent1_Btn4red;

	public GuiBagItem[] ChargeBackContent1_Item;

	public UIButton ChargeBackContent1_Button;

	public UILabel ChargeBackContent1_ButtonLabel;

	public UITexture ChargeBackContent2_Texture;

	public GameObject[] ChargeBackContent2_Obj;

	public UILabel[] ChargeBackContent2_Title;

	public GuiBagItem[] ChargeBackContent2_Item1;

	public GuiBagItem[] ChargeBackContent2_Item2;

	public GuiBagItem[] ChargeBackContent2_Item3;

	public GuiBagItem[] ChargeBackContent2_Item4;

	/// <summary>
	/// Filled in Awake with the four column arrays, so InitContent2 addresses a slot as
	/// [column][row].
	/// </summary>
	public List<GuiBagItem[]> ChargeBackContent2_Item = new List<GuiBagItem[]>();

	public UIButton[] ChargeBackContent2_GetBtn;

	public UILabel[] ChargeBackContent2_GetTimes;

	public UILabel[] ChargeBackContent2_GetBtnLabel;

	public UITexture ChargeBackContent3_Texture;

	public GuiBagItem[] ChargeBackContent3_Item;

	public GameObject ChargeBackContent3_GoBtn;

	public UIButton ChargeBackContent3_GetBtn;

	public UILabel ChargeBackContent3_GetBtnLabel;

	public GameObject ChargeBackContent3_TurnedEffect;

	public UITexture ChargeBackContent4_Texture;

	public UITexture ChargeBackContent4_TextureRight;

	public UIScrollView ChargeBackContent4_ScrollView;

	public GameObject[] ChargeBackContent4_ItemObj;

	public UILabel[] ChargeBackContent4_ItemTitle;

	public UILabel[] ChargeBackContent4_ItemMoney;

	public UIButton[] ChargeBackContent4_ItemGetBtn;

	public UILabel[] ChargeBackContent4_ItemLabel;

	public UILabel ChargeBackContent4_HaveGiveLabel;

	public UILabel ChargeBackContent4_CanGiveLabel;

	public UIButton ChargeBackContent4_GiveBtn;

	public UILabel ChargeBackContent4_Tips;

	public GameObject ChargeBackContent4_PopWindow;

	public UISprite ChargeBackContent4_PopWindow_Bg;

	public GameObject[] ChargeBackContent4_PopWindow_Item;

	public UILabel[] ChargeBackContent4_PopWindow_Label;

	public UITexture ChargeBackContent5_Texture;

	public GameObject[] ChargeBackContent5_ItemObj;

	public UILabel[] ChargeBackContent5_ItemTitle;

	public GuiBagItem[] ChargeBackContent5_Item;

	public UIButton[] ChargeBackContent5_ItemGetBtn;

	public UILabel[] ChargeBackContent5_ItemGetBtnLabel;

	public UISprite[] ChargeBackContent5_ItemTitleSprite;

	public UITexture ChargeBackContent6_Texture;

	public UILabel[] ChargeBackContent6_ItemTitle;

	public UILabel[] ChargeBackContent6_ItemMoney;

	public UIButton[] ChargeBackContent6_ItemGetBtn;

	public UILabel[] ChargeBackContent6_ItemGetBtnLabel;

	public GameObject ChargeBackContent6_GiveBtn;

	public UILabel ChargeBackContent6_Tips;

	/// <summary>
	/// Last list passed to InitContent2; Content2GetBtnClick reads its tp values by row.
	/// </summary>
	private List<msg_cards> Content2Msg;

	/// <summary>
	/// Shared by InitContent3 and InitContent5 and holding whichever list arrived last.
	/// Content3GetClick reads entry 0 and Content5GetClick reads entry by row.
	/// </summary>
	private List<msg_cards> ContentMsg;

	/// <summary>
	/// Red-dot counts for eleven activity tables. Entries 0-1, 2-3, 4-5 and 6-7 feed seven-day
	/// buttons 0 to 3 as pairs, and entries 8, 9 and 10 feed buttons 4, 5 and 6.
	/// </summary>
	private int[] SevenDayTipsTable = new int[11];

	/// <summary>
	/// The six tables start as empty arrays rather than null, so reads before Start see zero rows.
	/// Start loads them from database types 1, 2, 6, 9, 10 and 11.
	/// </summary>
	private NewServerActiveData[] SevenDayData1 = new NewServerActiveData[0];

	private NewServerActiveData[] SevenDayData2 = new NewServerActiveData[0];

	private NewServerActiveData[] SevenDayData3 = new NewServerActiveData[0];

	private NewServerActiveData[] SevenDayData4 = new NewServerActiveData[0];

	private NewServerActiveData[] SevenDayData5 = new NewServerActiveData[0];

	private NewServerActiveData[] SevenDayData6 = new NewServerActiveData[0];

	/// <summary>
	/// One red-dot count per charge-back page, written by SetChargeTips.
	/// </summary>
	private int[] ChargeTipsTable = new int[6];

	/// <summary>
	/// These three flags force red dots on charge-back pages 5, 3 and 2 in SetRedTips until
	/// ChargeBackClick opens that page and clears the flag; nothing here sets them back to true.
	/// </summary>
	private bool firstOpenWeek = true;

	private bool firstOpenLevel = true;

	private bool firstOpenDay = true;

	/// <summary>
	/// CurrentDay (0 to 6) and CurrentDayType (1 left, 2 right) choose both the request sent and
	/// which Init method a reply is drawn by.
	/// </summary>
	private int CurrentDay = 1;

	private int CurrentDayType = 1;

	/// <summary>
	/// Top tab reopened by OnEnable: 1 activities, 2 charge-back, 3 first charge.
	/// </summary>
	private int BigType = 1;

	/// <summary>
	/// Activity time windows read from the config on each enable; CheckSevenDayCurrent and
	/// RefreshActiveTime compare act_start and act_over against server time.
	/// </summary>
	private List<kf_info> CurrentTitleStatus = new List<kf_info>();

	/// <summary>
	/// Names of textures loaded through LoadTextrue, kept so OnDisable can unload them.
	/// </summary>
	private List<string> TextureTable = new List<string>();

	/// <summary>
	/// True until opFstCharge has created the first-charge item slots.
	/// </summary>
	private bool _isfst = true;

	protected override void Awake()
	{
		// base.Awake runs first so PadBase setup is done before handlers are attached.
		base.Awake();
		// All three content roots start hidden; FirstTitleClick in OnEnable shows only the chosen
		// one.
		NSContent.SetActive(false);
		CBContent.SetActive(false);
		FPContent.SetActive(false);
		// Top tabs pass 1, 2 and 3, the same codes stored in BigType.
		AddClick(OpenServer.gameObject, delegate
		{
			FirstTitleClick(1);
		});
		AddClick(ChargeBack.gameObject, delegate
		{
			FirstTitleClick(2);
		});
		AddClick(FirstCharge.gameObject, delegate
		{
			FirstTitleClick(3);
		});
		// Each seven-day button passes its own array index, so LeftButton order must match the day
		// order SevenDayClick expects.
		AddClick(LeftButton[0].gameObject, delegate
		{
			SevenDayClick(0);
		});
		AddClick(LeftButton[1].gameObject, delegate
		{
			SevenDayClick(1);
		});
		AddClick(LeftButton[2].gameObject, delegate
		{
			SevenDayClick(2);
		});
		AddClick(LeftButton[3].gameObject, delegate
		{
			SevenDayClick(3);
		});
		AddClick(LeftButton[4].gameObject, delegate
		{
			SevenDayClick(4);
		});
		AddClick(LeftButton[5].gameObject, delegate
		{
			SevenDayClick(5);
		});
		AddClick(LeftButton[6].gameObject, delegate
		{
			SevenDayClick(6);
		});
		// After switching sub-tab, the scroll view is moved back to the top and the grid is
		// re-enabled so the rows are laid out again.
		AddClick(LeftTitleBtn.gameObject, delegate
		{
			LeftOrRightBtnClcik(true);
			ContentScrollView.SetDragAmount(0f, 0f, false);
			ContentScrollGrid.enabled = true;
		});
		AddClick(RightTitleBtn.gameObject, delegate
		{
			LeftOrRightBtnClcik(false);
			ContentScrollView.SetDragAmount(0f, 0f, false);
			ContentScrollGrid.enabled = true;
		});
		// Eight claim buttons, one per content row; the index is the row position in the current
		// table.
		AddClick(ContentGetBtn[0].gameObject, delegate
		{
			NSContentClick(0);
		});
		AddClick(ContentGetBtn[1].gameObject, delegate
		{
			NSContentClick(1);
		});
		AddClick(ContentGetBtn[2].gameObject, delegate
		{
			NSContentClick(2);
		});
		AddClick(ContentGetBtn[3].gameObject, delegate
		{
			NSContentClick(3);
		});
		AddClick(ContentGetBtn[4].gameObject, delegate
		{
			NSContentClick(4);
		});
		AddClick(ContentGetBtn[5].gameObject, delegate
		{
			NSContentClick(5);
		});
		AddClick(ContentGetBtn[6].gameObject, delegate
		{
			NSContentClick(6);
		});
		AddClick(ContentGetBtn[7].gameObject, delegate
		{
			NSContentClick(7);
		});
		// Six charge-back page buttons; page i shows ChargeBackContent[i].
		AddClick(ChargeBackLeftButton[0].gameObject, delegate
		{
			ChargeBackClick(0);
		});
		AddClick(ChargeBackLeftButton[1].gameObject, delegate
		{
			ChargeBackClick(1);
		});
		AddClick(ChargeBackLeftButton[2].gameObject, delegate
		{
			ChargeBackClick(2);
		});
		AddClick(ChargeBackLeftButton[3].gameObject, delegate
		{
			ChargeBackClick(3);
		});
		AddClick(ChargeBackLeftButton[4].gameObject, delegate
		{
			ChargeBackClick(4);
		});
		AddClick(ChargeBackLeftButton[5].gameObject, delegate
		{
			ChargeBackClick(5);
		});
		// Gift box buttons pass 1 to 4, unlike the 0-based indexes used by the other handlers.
		AddClick(ChargeBackContent1_Btn1.gameObject, delegate
		{
			Content1Click(1);
		});
		AddClick(ChargeBackContent1_Btn2.gameObject, delegate
		{
			Content1Click(2);
		});
		AddClick(ChargeBackContent1_Btn3.gameObject, delegate
		{
			Content1Click(3);
		});
		AddClick(ChargeBackContent1_Btn4.gameObject, delegate
		{
			Content1Click(4);
		});
		AddClick(ChargeBackContent1_Button.gameObject, delegate
		{
			BuyContent1Click();
		});
		AddClick(ChargeBackContent2_GetBtn[0].gameObject, delegate
		{
			Content2GetBtnClick(0);
		});
		AddClick(ChargeBackContent2_GetBtn[1].gameObject, delegate
		{
			Content2GetBtnClick(1);
		});
		AddClick(ChargeBackContent2_GetBtn[2].gameObject, delegate
		{
			Content2GetBtnClick(2);
		});
		AddClick(ChargeBackContent2_GetBtn[3].gameObject, delegate
		{
			Content2GetBtnClick(3);
		});
		AddClick(ChargeBackContent2_GetBtn[4].gameObject, delegate
		{
			Content2GetBtnClick(4);
		});
		AddClick(ChargeBackContent2_GetBtn[5].gameObject, delegate
		{
			Content2GetBtnClick(5);
		});
		AddClick(ChargeBackContent3_GetBtn.gameObject, delegate
		{
			Content3GetClick();
		});
		// The give button opens the amount popup and a click on the popup background closes it.
		AddClick(ChargeBackContent4_GiveBtn.gameObject, delegate
		{
			GiveBtnClcik(true);
		});
		AddClick(ChargeBackContent4_PopWindow_Bg.gameObject, delegate
		{
			GiveBtnClcik(false);
		});
		// Popup entries pass their slot index; GiveBtnClcikIndex reads the amount back from that
		// slot's label.
		AddClick(ChargeBackContent4_PopWindow_Item[0], delegate
		{
			GiveBtnClcikIndex(0);
		});
		AddClick(ChargeBackContent4_PopWindow_Item[1], delegate
		{
			GiveBtnClcikIndex(1);
		});
		AddClick(ChargeBackContent4_PopWindow_Item[2], delegate
		{
			GiveBtnClcikIndex(2);
		});
		AddClick(ChargeBackContent4_PopWindow_Item[3], delegate
		{
			GiveBtnClcikIndex(3);
		});
		// Fifteen level-investment rows, matching the 15-row loop in InitContent4Msg4.
		AddClick(ChargeBackContent4_ItemGetBtn[0].gameObject, delegate
		{
			Content4GetClick(0);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[1].gameObject, delegate
		{
			Content4GetClick(1);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[2].gameObject, delegate
		{
			Content4GetClick(2);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[3].gameObject, delegate
		{
			Content4GetClick(3);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[4].gameObject, delegate
		{
			Content4GetClick(4);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[5].gameObject, delegate
		{
			Content4GetClick(5);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[6].gameObject, delegate
		{
			Content4GetClick(6);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[7].gameObject, delegate
		{
			Content4GetClick(7);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[8].gameObject, delegate
		{
			Content4GetClick(8);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[9].gameObject, delegate
		{
			Content4GetClick(9);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[10].gameObject, delegate
		{
			Content4GetClick(10);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[11].gameObject, delegate
		{
			Content4GetClick(11);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[12].gameObject, delegate
		{
			Content4GetClick(12);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[13].gameObject, delegate
		{
			Content4GetClick(13);
		});
		AddClick(ChargeBackContent4_ItemGetBtn[14].gameObject, delegate
		{
			Content4GetClick(14);
		});
		// Ten rows, matching the 10-row loop in InitContent5.
		AddClick(ChargeBackContent5_ItemGetBtn[0].gameObject, delegate
		{
			Content5GetClick(0);
		});
		AddClick(ChargeBackContent5_ItemGetBtn[1].gameObject, delegate
		{
			Content5GetClick(1);
		});
		AddClick(ChargeBackContent5_ItemGetBtn[2].gameObject, delegate
		{
			Content5GetClick(2);
		});
		AddClick(ChargeBackContent5_ItemGetBtn[3].gameObject, delegate
		{
			Content5GetClick(3);
		});
		AddClick(ChargeBackContent5_ItemGetBtn[4].gameObject, delegate
		{
			Content5GetClick(4);
		});
		AddClick(ChargeBackContent5_ItemGetBtn[5].gameObject, delegate
		{
			Content5GetClick(5);
		});
		AddClick(ChargeBackContent5_ItemGetBtn[6].gameObject, delegate
		{
			Content5GetClick(6);
		});
		AddClick(ChargeBackContent5_ItemGetBtn[7].gameObject, delegate
		{
			Content5GetClick(7);
		});
		AddClick(ChargeBackContent5_ItemGetBtn[8].gameObject, delegate
		{
			Content5GetClick(8);
		});
		AddClick(ChargeBackContent5_ItemGetBtn[9].gameObject, delegate
		{
			Content5GetClick(9);
		});
		// Seven day rows, matching InitContent6. Content6GetClick ignores the index it receives.
		AddClick(ChargeBackContent6_ItemGetBtn[0].gameObject, delegate
		{
			Content6GetClick(0);
		});
		AddClick(ChargeBackContent6_ItemGetBtn[1].gameObject, delegate
		{
			Content6GetClick(1);
		});
		AddClick(ChargeBackContent6_ItemGetBtn[2].gameObject, delegate
		{
			Content6GetClick(2);
		});
		AddClick(ChargeBackContent6_ItemGetBtn[3].gameObject, delegate
		{
			Content6GetClick(3);
		});
		AddClick(ChargeBackContent6_ItemGetBtn[4].gameObject, delegate
		{
			Content6GetClick(4);
		});
		AddClick(ChargeBackContent6_ItemGetBtn[5].gameObject, delegate
		{
			Content6GetClick(5);
		});
		AddClick(ChargeBackContent6_ItemGetBtn[6].gameObject, delegate
		{
			Content6GetClick(6);
		});
		AddClick(ChargeBackContent6_GiveBtn, delegate
		{
			Content6Give();
		});
		// The order of these Adds fixes the column number InitContent2 uses, and the list must be
		// filled before InitContent2 first runs.
		ChargeBackContent2_Item.Add(ChargeBackContent2_Item1);
		ChargeBackContent2_Item.Add(ChargeBackContent2_Item2);
		ChargeBackContent2_Item.Add(ChargeBackContent2_Item3);
		ChargeBackContent2_Item.Add(ChargeBackContent2_Item4);
		// The buttons pass 1 to 5, which GotoPosMethod maps to SevenDayData2 entries 0 to 4.
		AddClick(GotoPos[0], delegate
		{
			GotoPosMethod(1);
		});
		AddClick(GotoPos[1], delegate
		{
			GotoPosMethod(2);
		});
		AddClick(GotoPos[2], delegate
		{
			GotoPosMethod(3);
		});
		AddClick(GotoPos[3], delegate
		{
			GotoPosMethod(4);
		});
		AddClick(GotoPos[4], delegate
		{
			GotoPosMethod(5);
		});
	}

	/// <summary>
	/// Stores a red-dot count for one of the eleven activity tables; indexes of 11 or more are
	/// dropped. The dots do not change until SetRedTips is next called.
	/// </summary>
	public void SetSevenDayTips(int index, int value)
	{
		if (index < 11)
		{
			SevenDayTipsTable[index] = value;
		}
	}

	/// <summary>
	/// CheckToggleShow runs before base.OnEnable, and ResoveMessage must run before FirstTitleClick
	/// because CheckSevenDayCurrent reads the CurrentTitleStatus it loads.
	/// </summary>
	protected override void OnEnable()
	{
		CheckToggleShow();
		base.OnEnable();
		// Textures arrive through callbacks, and a null result leaves the current background in
		// place.
		LuaHelper.LoadTexture("uibg2", delegate (Texture2D tex)
		{
			if (tex != null)
			{
				MainBg.mainTexture = tex;
			}
		});
		LuaHelper.LoadTexture("scbg", delegate (Texture2D tex)
		{
			if (tex != null)
			{
				FirstBG.mainTexture = tex;
			}
		});
		ResoveMessage();
		SetRedTips();
		FirstTitleClick(BigType);
	}

	/// <summary>
	/// Shows one of the three content roots and moves the selection frame to that tab's fixed
	/// position. Type 1 reopens the saved day and marks which days are running, type 2 reopens the
	/// saved page, and any value other than 1 to 3 changes nothing.
	/// </summary>
	private void FirstTitleClick(int currentType)
	{
		if (currentType == 1)
		{
			FrameTrs.localPosition = new Vector3(-47f, -225.2f, 0f);
			FrameSprite.spriteName = "侧边选中状态1";
			NSContent.SetActive(true);
			CBContent.SetActive(false);
			FPContent.SetActive(false);
			SevenDayClick(NSType);
			CheckSevenDayCurrent();
		}
		else if (currentType == 2)
		{
			FrameTrs.localPosition = new Vector3(-47f, -116.3f, 0f);
			FrameSprite.spriteName = "侧边选中状态1";
			NSContent.SetActive(false);
			CBContent.SetActive(true);
			FPContent.SetActive(false);
			// SmallType can hold a value outside 0 to 5 from SetCurrentType, so it is reset to the
			// first page before use.
			if (SmallType >= 6)
			{
				SmallType = 0;
			}
			ChargeBackClick(SmallType);
		}
		else if (currentType == 3)
		{
			FrameTrs.localPosition = new Vector3(-47f, -332.1f, 0f);
			FrameSprite.spriteName = "侧边选中状态1";
			NSContent.SetActive(false);
			CBContent.SetActive(false);
			FPContent.SetActive(true);
		}
	}

	/// <summary>
	/// Turns on the seven-day running marker when server time is inside [act_start, act_over).
	/// Config entries are paired per button like SevenDayTipsTable, and within a pair the entry
	/// visited last sets the marker. With only two entries, for example, markers 1 to 6 are left as
	/// they were.
	/// </summary>
	private void CheckSevenDayCurrent()
	{
		long serverTime = GameDataManager.lguiNewKfActivityData.getServerTime();
		for (int i = 0; i < CurrentTitleStatus.Count; i++)
		{
			if (i == 1 || i == 0)
			{
				if (serverTime >= CurrentTitleStatus[i].act_start && serverTime < CurrentTitleStatus[i].act_over)
				{
					LeftCurrent[0].SetActive(true);
				}
				else
				{
					LeftCurrent[0].SetActive(false);
				}
			}
			if (i == 3 || i == 2)
			{
				if (serverTime >= CurrentTitleStatus[i].act_start && serverTime < CurrentTitleStatus[i].act_over)
				{
					LeftCurrent[1].SetActive(true);
				}
				else
				{
					LeftCurrent[1].SetActive(false);
				}
			}
			if (i == 5 || i == 4)
			{
				if (serverTime >= CurrentTitleStatus[i].act_start && serverTime < CurrentTitleStatus[i].act_over)
				{
					LeftCurrent[2].SetActive(true);
				}
				else
				{
					LeftCurrent[2].SetActive(false);
				}
			}
			if (i == 7 || i == 6)
			{
				if (serverTime >= CurrentTitleStatus[i].act_start && serverTime < CurrentTitleStatus[i].act_over)
				{
					LeftCurrent[3].SetActive(true);
				}
				else
				{
					LeftCurrent[3].SetActive(false);
				}
			}
			if (i == 8)
			{
				if (serverTime >= CurrentTitleStatus[i].act_start && serverTime < CurrentTitleStatus[i].act_over)
				{
					LeftCurrent[4].SetActive(true);
				}
				else
				{
					LeftCurrent[4].SetActive(false);
				}
			}
			if (i == 9)
			{
				if (serverTime >= CurrentTitleStatus[i].act_start && serverTime < CurrentTitleStatus[i].act_over)
				{
					LeftCurrent[5].SetActive(true);
				}
				else
				{
					LeftCurrent[5].SetActive(false);
				}
			}
			if (i == 10)
			{
				if (serverTime >= CurrentTitleStatus[i].act_start && serverTime < CurrentTitleStatus[i].act_over)
				{
					LeftCurrent[6].SetActive(true);
				}
				else
				{
					LeftCurrent[6].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Highlights the chosen button and places LeftButtonFrame 3 units above it. It sets both
	/// sub-tab captions from language keys and hides the right sub-tab for days 4 to 6, which have
	/// a single table. It then requests the table for the chosen sub-tab.
	/// </summary>
	private void SevenDayClick(int day)
	{
		for (int i = 0; i < LeftButton.Length; i++)
		{
			if (i == day)
			{
				LeftButton[i].spriteName = "选中红色标签";
				LeftButtonFrame.localPosition = new Vector3(0f, 3f, 0f) + LeftButton[i].transform.localPosition;
			}
			else
			{
				LeftButton[i].spriteName = "未选中黄色标签";
			}
		}
		LeftTitleBtn.gameObject.SetActive(true);
		RightTitleBtn.gameObject.SetActive(true);
		if (day == 0)
		{
			LeftTitleBtnLabel.text = SystemManager.database.GetLanguagePark("active_name", "awdact_1");
			RightTitleBtnLabel.text = SystemManager.database.GetLanguagePark("active_name", "awdact_2");
		}
		else if (day == 1)
		{
			LeftTitleBtnLabel.text = SystemManager.database.GetLanguagePark("active_name", "rankact_1");
			RightTitleBtnLabel.text = SystemManager.database.GetLanguagePark("active_name", "rankact_2");
		}
		else if (day == 2)
		{
			LeftTitleBtnLabel.text = SystemManager.database.GetLanguagePark("active_name", "rankact_25");
			RightTitleBtnLabel.text = SystemManager.database.GetLanguagePark("active_tar_name", "awdact_5");
		}
		else if (day == 3)
		{
			LeftTitleBtnLabel.text = SystemManager.database.GetLanguagePark("active_name", "ybract_1");
			RightTitleBtnLabel.text = SystemManager.database.GetLanguagePark("active_tar_name", "rankact_3");
		}
		else if (day == 4)
		{
			RightTitleBtn.gameObject.SetActive(false);
			LeftTitleBtnLabel.text = SystemManager.database.GetLanguagePark("active_name", "ybract_2");
		}
		else if (day == 5)
		{
			RightTitleBtn.gameObject.SetActive(false);
			LeftTitleBtnLabel.text = SystemManager.database.GetLanguagePark("active_tar_name", "awdact_7");
		}
		else if (day == 6)
		{
			RightTitleBtn.gameObject.SetActive(false);
			LeftTitleBtnLabel.text = SystemManager.database.GetLanguagePark("active_name", "rankact_4");
		}
		CurrentDay = day;
		NSType = day;
		// labelType 1 picks the left sub-tab, any other nonzero value the right;
		// LeftOrRightBtnClcik then clears it.
		if (labelType != 0)
		{
			LeftOrRightBtnClcik(labelType == 1);
		}
		else
		{
			LeftOrRightBtnClcik(true);
		}
	}

	/// <summary>
	/// Sets CurrentDayType, swaps the two sub-tab sprites and sends the request for the current day
	/// and sub-tab. Nothing is drawn here; the rows appear when one of the InitDayContent methods
	/// is called. Days 4 to 6 ignore CurrentDayType and always request their single table.
	/// </summary>
	private void LeftOrRightBtnClcik(bool isLeft)
	{
		labelType = 0;
		if (isLeft)
		{
			CurrentDayType = 1;
			LeftTitleBtn.spriteName = "分按钮_1";
			RightTitleBtn.spriteName = "分按钮_0";
		}
		else
		{
			CurrentDayType = 2;
			LeftTitleBtn.spriteName = "分按钮_0";
			RightTitleBtn.spriteName = "分按钮_1";
		}
		ContentScrollView.SetDragAmount(0f, 0f, false);
		if (CurrentDay == 0)
		{
			if (CurrentDayType == 1)
			{
				GameDataManager.lguiNewKfActivityData.SendTitleMessage(1u, "awdact", 1);
			}
			else if (CurrentDayType == 2)
			{
				GameDataManager.lguiNewKfActivityData.SendTitleMessage(1u, "awdact", 2);
			}
		}
		else if (CurrentDay == 1)
		{
			if (CurrentDayType == 1)
			{
				GameDataManager.lguiNewKfActivityData.SendTitleMessage(3u, "rankact", 1);
			}
			else if (CurrentDayType == 2)
			{
				GameDataManager.lguiNewKfActivityData.SendTitleMessage(4u, "rankact", 2);
			}
		}
		else if (CurrentDay == 2)
		{
			if (CurrentDayType == 1)
			{
				// The rank type sent here depends on the player's camp: 16 for camp 1 and 17 for
				// any other camp. NSContentClick uses the same rule.
				GameDataManager.lguiNewKfActivityData.SendTitleMessage(3u, "rankact", (PlayerManager.characterInfo.camp == 1) ? 16 : 17);
			}
			else if (CurrentDayType == 2)
			{
				GameDataManager.lguiNewKfActivityData.SendTitleMessage(2u, "awdact", 5);
			}
		}
		else if (CurrentDay == 3)
		{
			if (CurrentDayType == 1)
			{
				GameDataManager.lguiNewKfActivityData.SendTitleMessage(3u, "ybract", 1);
			}
			else if (CurrentDayType == 2)
			{
				GameDataManager.lguiNewKfActivityData.SendTitleMessage(3u, "rankact", 3);
			}
		}
		else if (CurrentDay == 4)
		{
			GameDataManager.lguiNewKfActivityData.SendTitleMessage(2u, "awdact", 6);
		}
		else if (CurrentDay == 5)
		{
			GameDataManager.lguiNewKfActivityData.SendTitleMessage(2u, "awdact", 7);
		}
		else if (CurrentDay == 6)
		{
			GameDataManager.lguiNewKfActivityData.SendTitleMessage(3u, "rankact", 4);
		}
	}

	/// <summary>
	/// Walks toward the location stored in one SevenDayData2 row; index 1 uses row 0. Values
	/// outside 1 to 5 do nothing. The buttons are shown only when the day 0 right sub-tab is drawn.
	/// </summary>
	private void GotoPosMethod(int index)
	{
		NewServerActiveData[] array = SevenDayData2;
		if (index == 1)
		{
			GameDataManager.lguiNewKfActivityData.GotoPos(array[0].mapid, array[0].x, array[0].y);
		}
		else if (index == 2)
		{
			GameDataManager.lguiNewKfActivityData.GotoPos(array[1].mapid, array[1].x, array[1].y);
		}
		else if (index == 3)
		{
			GameDataManager.lguiNewKfActivityData.GotoPos(array[2].mapid, array[2].x, array[2].y);
		}
		else if (index == 4)
		{
			GameDataManager.lguiNewKfActivityData.GotoPos(array[3].mapid, array[3].x, array[3].y);
		}
		else if (index == 5)
		{
			GameDataManager.lguiNewKfActivityData.GotoPos(array[4].mapid, array[4].x, array[4].y);
		}
	}

	/// <summary>
	/// Sends a claim for row index of the table on screen, then sends the same request as
	/// LeftOrRightBtnClcik after a delay of 20 so the row redraws with its new state. Level-type
	/// claims send "table,row,awdid" with a 1-based row, so day 0 right with index 2 and awdid 15
	/// sends "2,3,15". Rank-type claims send "type,awdid".
	/// </summary>
	private void NSContentClick(int index)
	{
		NewServerActiveData[] array = null;
		if (CurrentDay == 0)
		{
			if (CurrentDayType == 1)
			{
				array = SevenDayData1;
				GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetLvlAwd", "1," + (index + 1) + "," + array[index].awdid);
				DelayAction(20, delegate
				{
					GameDataManager.lguiNewKfActivityData.SendTitleMessage(1u, "awdact", 1);
				});
			}
			else if (CurrentDayType == 2)
			{
				array = SevenDayData2;
				GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetLvlAwd", "2," + (index + 1) + "," + array[index].awdid);
				DelayAction(20, delegate
				{
					GameDataManager.lguiNewKfActivityData.SendTitleMessage(1u, "awdact", 2);
				});
			}
		}
		else if (CurrentDay == 1)
		{
			if (CurrentDayType == 1)
			{
				// The rank tables are read from the database on every click, while level tables
				// come from the SevenDayData arrays loaded in Start.
				array = SystemManager.database.getNewServerActiveDatasbyType(3);
				GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetRankAwd", "1," + array[index].awdid);
				DelayAction(20, delegate
				{
					GameDataManager.lguiNewKfActivityData.SendTitleMessage(3u, "rankact", 1);
				});
			}
			else if (CurrentDayType == 2)
			{
				array = SystemManager.database.getNewServerActiveDatasbyType(4);
				GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetRankAwd", "2," + array[index].awdid);
				DelayAction(20, delegate
				{
					GameDataManager.lguiNewKfActivityData.SendTitleMessage(4u, "rankact", 2);
				});
			}
		}
		else if (CurrentDay == 2)
		{
			if (CurrentDayType == 1)
			{
				array = SystemManager.database.getNewServerActiveDatasbyType(5);
				int rankType = ((PlayerManager.characterInfo.camp == 1) ? 16 : 17);
				GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetRankAwd", rankType + "," + array[index].awdid);
				DelayAction(20, delegate
				{
					GameDataManager.lguiNewKfActivityData.SendTitleMessage(3u, "rankact", (PlayerManager.characterInfo.camp == 1) ? 16 : 17);
				});
			}
			else if (CurrentDayType == 2)
			{
				array = SevenDayData3;
				GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetLvlAwd", "5," + (index + 1) + "," + array[index].awdid);
				DelayAction(20, delegate
				{
					GameDataManager.lguiNewKfActivityData.SendTitleMessage(2u, "awdact", 5);
				});
			}
		}
		else if (CurrentDay == 3)
		{
			if (CurrentDayType == 1)
			{
				array = SystemManager.database.getNewServerActiveDatasbyType(7);
				GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetRankAwdyb", "1," + array[index].awdid);
				DelayAction(20, delegate
				{
					GameDataManager.lguiNewKfActivityData.SendTitleMessage(3u, "ybract", 1);
				});
			}
			else if (CurrentDayType == 2)
			{
				array = SystemManager.database.getNewServerActiveDatasbyType(8);
				GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetRankAwd", "3," + array[index].awdid);
				DelayAction(20, delegate
				{
					GameDataManager.lguiNewKfActivityData.SendTitleMessage(3u, "rankact", 3);
				});
			}
		}
		else if (CurrentDay == 4)
		{
			array = SevenDayData4;
			GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetLvlAwd", "6," + (index + 1) + "," + array[index].awdid);
			DelayAction(20, delegate
			{
				GameDataManager.lguiNewKfActivityData.SendTitleMessage(2u, "awdact", 6);
			});
		}
		else if (CurrentDay == 5)
		{
			array = SevenDayData5;
			GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetLvlAwd", "7," + (index + 1) + "," + array[index].awdid);
			DelayAction(20, delegate
			{
				GameDataManager.lguiNewKfActivityData.SendTitleMessage(2u, "awdact", 7);
			});
		}
		else if (CurrentDay == 6)
		{
			array = SevenDayData6;
			GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetRankAwd", "4," + array[index].awdid);
			DelayAction(20, delegate
			{
				GameDataManager.lguiNewKfActivityData.SendTitleMessage(3u, "rankact", 4);
			});
		}
		// Builds the reward list as comma-separated id,count pairs: item1 101 x2 plus item2 202 x5
		// gives "101,2,202,5". Items with id 0 are skipped.
		if (array != null)
		{
			string text_str = string.Empty;
			if (array[index].itemId1 != 0)
			{
				text_str = array[index].itemId1 + "," + array[index].itemId1Cnt;
			}
			if (array[index].itemId2 != 0)
			{
				text_str = text_str + "," + array[index].itemId2 + "," + array[index].itemId2Cnt;
			}
			if (array[index].itemId3 != 0)
			{
				text_str = text_str + "," + array[index].itemId3 + "," + array[index].itemId3Cnt;
			}
			GameDataManager.lguiNewKfActivityData._setItemStr(text_str);
		}
		// Moves the scroll view back to the top after every claim.
		ContentScrollView.SetDragAmount(0f, 0f, false);
	}

	/// <summary>
	/// Shared layout for a table of up to eight rows. It sets the sub-tab red dots from the pair of
	/// SevenDayTipsTable entries that index belongs to, shows up to three item icons per row, and
	/// hides rows beyond data.Length. Index is the 1-based table number from 1 to 11; tables 9 to
	/// 11 have no sub-tab dots.
	/// </summary>
	private void InitDay(NewServerActiveData[] data, int index)
	{
		int num = data.Length;
		MyRank.text = string.Empty;
		if (index == 1 || index == 2)
		{
			LeftTitleBtnRed.SetActive(SevenDayTipsTable[0] > 0);
			RightTitleBtnRed.SetActive(SevenDayTipsTable[1] > 0);
		}
		else if (index == 3 || index == 4)
		{
			LeftTitleBtnRed.SetActive(SevenDayTipsTable[2] > 0);
			RightTitleBtnRed.SetActive(SevenDayTipsTable[3] > 0);
		}
		else if (index == 5 || index == 6)
		{
			LeftTitleBtnRed.SetActive(SevenDayTipsTable[4] > 0);
			RightTitleBtnRed.SetActive(SevenDayTipsTable[5] > 0);
		}
		else if (index == 7 || index == 8)
		{
			LeftTitleBtnRed.SetActive(SevenDayTipsTable[6] > 0);
			RightTitleBtnRed.SetActive(SevenDayTipsTable[7] > 0);
		}
		else
		{
			LeftTitleBtnRed.SetActive(false);
			RightTitleBtnRed.SetActive(false);
		}
		for (int i = 0; i < 8; i++)
		{
			if (i < num)
			{
				ContentObj[i].SetActive(true);
				// Each row name is reset every time, so the "_" prefix that InitDay1_1 adds does
				// not build up across redraws.
				ContentObj[i].name = "0" + i;
				if (data[i].itemId1 != 0)
				{
					ContentItem1[i].gameObject.SetActive(true);
					ContentItem1[i].SetValue(data[i].itemId1);
					// The count badge is set only for counts above 1.
					if (data[i].itemId1Cnt > 1)
					{
						ContentItem1[i].ShowSpecialNum(data[i].itemId1Cnt.ToString());
					}
				}
				else
				{
					ContentItem1[i].gameObject.SetActive(false);
				}
				if (data[i].itemId2 != 0)
				{
					ContentItem2[i].gameObject.SetActive(true);
					ContentItem2[i].SetValue(data[i].itemId2);
					if (data[i].itemId2Cnt > 1)
					{
						ContentItem2[i].ShowSpecialNum(data[i].itemId2Cnt.ToString());
					}
				}
				else
				{
					ContentItem2[i].gameObject.SetActive(false);
				}
				if (data[i].itemId3 != 0)
				{
					ContentItem3[i].gameObject.SetActive(true);
					ContentItem3[i].SetValue(data[i].itemId3);
					if (data[i].itemId3Cnt > 1)
					{
						ContentItem3[i].ShowSpecialNum(data[i].itemId3Cnt.ToString());
					}
				}
				else
				{
					ContentItem3[i].gameObject.SetActive(false);
				}
				// Each row's inner grid is laid out before the outer grid so the outer grid
				// measures the final row sizes.
				ContentGrid[i].Reposition();
			}
			else
			{
				ContentObj[i].SetActive(false);
			}
		}
		ContentScrollGrid.Reposition();
		// Storing the table number and refreshing right away shows its time text without waiting
		// for the next one-second tick.
		CurrentDayIndex = index;
		RefreshActiveTime();
	}

	/// <summary>
	/// Draws replies for the day 0 tables and ignores them when another day is selected. The go-to
	/// buttons are hidden first and shown again only for the right sub-tab.
	/// </summary>
	public void InitDayContent(List<first_mode> msg)
	{
		for (int i = 0; i < GotoPos.Length; i++)
		{
			GotoPos[i].SetActive(false);
		}
		if (CurrentDay == 0)
		{
			if (CurrentDayType == 1)
			{
				InitDay1_1(msg);
			}
			else if (CurrentDayType == 2)
			{
				InitDay1_2(msg);
				for (int j = 0; j < GotoPos.Length; j++)
				{
					GotoPos[j].SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Draws replies for the day 1 tables, the day 2 left table, the day 3 right table and the day
	/// 6 table; for any other selection it only hides the go-to buttons.
	/// </summary>
	public void InitDayContent1(third_mode msg)
	{
		for (int i = 0; i < GotoPos.Length; i++)
		{
			GotoPos[i].SetActive(false);
		}
		if (CurrentDay == 1)
		{
			if (CurrentDayType == 1)
			{
				InitDay2_1(msg);
			}
			else if (CurrentDayType == 2)
			{
				InitDay2_2(msg);
			}
		}
		else if (CurrentDay == 2)
		{
			if (CurrentDayType == 1)
			{
				InitDay3_1(msg);
			}
		}
		else if (CurrentDay == 3)
		{
			if (CurrentDayType == 2)
			{
				InitDay4_2(msg);
			}
		}
		else if (CurrentDay == 6)
		{
			InitDay7_1(msg);
		}
	}

	/// <summary>
	/// Draws the int-array replies for the day 2 right table and the day 4 and day 5 tables. The
	/// array holds a status and a 1-based row, as the drawing methods read it.
	/// </summary>
	public void InitDayContent2(int[] msg)
	{
		for (int i = 0; i < GotoPos.Length; i++)
		{
			GotoPos[i].SetActive(false);
		}
		if (CurrentDay == 2)
		{
			if (CurrentDayType == 2)
			{
				InitDay3_2(msg);
			}
		}
		else if (CurrentDay == 4)
		{
			InitDay5_1(msg);
		}
		else if (CurrentDay == 5)
		{
			InitDay6_1(msg);
		}
	}

	/// <summary>
	/// Draws table 1. msg is read in step with the rows, so it must hold at least as many entries
	/// as SevenDayData1. A claimed row shows the claimed label and is disabled; otherwise the
	/// button follows canGet, and a claimable row's object name gets a "_" prefix.
	/// </summary>
	public void InitDay1_1(List<first_mode> msg)
	{
		LoadTextrue(SevenTexture, "qmcjydl");
		SevenTextureLabel.text = string.Empty;
		NewServerActiveData[] array = SevenDayData1;
		InitDay(array, 1);
		int num = array.Length;
		for (int i = 0; i < 8; i++)
		{
			if (i < num)
			{
				ContentObj[i].SetActive(true);
				ContentBg[i].spriteName = "长条拉伸底板";
				ContentBgLine[i].spriteName = "渐变线3";
				string[] array2 = msg[i].left_cnt_str.split("/");
				string text = string.Empty;
				// A count string without a slash gets the table maximum appended: "3" with maxply
				// 10 becomes "3/10", while "3/10" is kept as it is.
				text = ((array2.Length <= 1) ? (msg[i].left_cnt_str + "/" + array[i].maxply) : msg[i].left_cnt_str);
				ContentTitle[i].text = array[i].titleName + "\n[2c7400]( " + text + ")";
				if (msg[i].selfgot)
				{
					ContentGetBtn[i].isEnabled = false;
					ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
					// continue skips the rename below, so claimed rows keep the plain name InitDay
					// gave them.
					continue;
				}
				ContentGetBtn[i].isEnabled = msg[i].canGet;
				ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
				if (msg[i].canGet)
				{
					ContentObj[i].name = "_" + ContentObj[i].name;
				}
			}
			else
			{
				ContentObj[i].SetActive(false);
			}
		}
		ContentScrollGrid.enabled = true;
	}

	/// <summary>
	/// Draws table 2. Each title holds an NGUI url link "autokillmon_map_x_y" built from the row's
	/// location, around the localized monster name.
	/// </summary>
	private void InitDay1_2(List<first_mode> msg)
	{
		LoadTextrue(SevenTexture, "sgyzz");
		SevenTextureLabel.text = string.Empty;
		NewServerActiveData[] array = SevenDayData2;
		int num = array.Length;
		InitDay(array, 2);
		for (int i = 0; i < 8; i++)
		{
			if (i < num)
			{
				ContentObj[i].SetActive(true);
				ContentBg[i].spriteName = "长条拉伸底板";
				ContentBgLine[i].spriteName = "渐变线3";
				string text = SystemManager.database.GetLanguagePark("monName", array[i].monid + string.Empty);
				string[] array2 = msg[i].mon_cnt_str.split("/");
				string text2 = msg[i].mon_cnt_str;
				// When both halves of "done/needed" are present the string gets one colour tag if
				// done is at least needed and the other tag if not: "12/10" takes the [2c7400] tag
				// and "5/10" takes [ff0000].
				if (array2.Length > 1 && !array2[0].IsNullOrEmpty() && !array2[1].IsNullOrEmpty())
				{
					text2 = ((int.Parse(array2[0]) >= int.Parse(array2[1])) ? ("[2c7400]" + text2) : ("[ff0000]" + text2));
				}
				ContentTitle[i].text = array[i].titleName + " [ff0000][u][url=autokillmon_" + array[i].mapid + "_" + array[i].x + "_" + array[i].y + "]" + text + "[/url][/u][-] " + text2;
				if (msg[i].selfgot)
				{
					ContentGetBtn[i].isEnabled = false;
					ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
				}
				else
				{
					ContentGetBtn[i].isEnabled = msg[i].canGet;
					ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
				}
			}
			else
			{
				ContentObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Draws table 3. Row 0 shows the top entry's name, using the localized "none" text when the
	/// list is empty or the name is "0". Rows 0 to 2 take their state from finAwdState by row, and
	/// every later row shares encAwdState[0].
	/// </summary>
	public void InitDay2_1(third_mode msg)
	{
		LoadTextrue(SevenTexture, "cjydl");
		SevenTextureLabel.text = string.Empty;
		NewServerActiveData[] newServerActiveDatasbyType = SystemManager.database.getNewServerActiveDatasbyType(3);
		int num = newServerActiveDatasbyType.Length;
		InitDay(newServerActiveDatasbyType, 3);
		for (int i = 0; i < 8; i++)
		{
			if (i < num)
			{
				ContentObj[i].SetActive(true);
				ContentTitle[i].text = newServerActiveDatasbyType[i].titleName;
				if (i == 0)
				{
					string text = SystemManager.database.GetLanguagePark("tranlive", "none");
					if (msg.top.Count > 0)
					{
						top top2 = msg.top[0];
						if (top2.name != "0")
						{
							text = msg.top[0].name;
						}
					}
					ContentBg[i].spriteName = "长条拉伸底板紫红";
					ContentBgLine[i].spriteName = "渐变线1";
					ContentTitle[i].text = newServerActiveDatasbyType[i].titleName + "\n[2c7400]" + text;
				}
				else
				{
					ContentBg[i].spriteName = "长条拉伸底板";
					ContentBgLine[i].spriteName = "渐变线3";
				}
				// Each state gives three outcomes: not finished leaves the button disabled with
				// the claim label, finished and claimable enables it, and finished but not
				// claimable disables it with the claimed label.
				if (i < 3)
				{
					if (msg.finAwdState[i].isFin)
					{
						if (msg.finAwdState[i].isCanGet)
						{
							ContentGetBtn[i].isEnabled = true;
							ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
						}
						else
						{
							ContentGetBtn[i].isEnabled = false;
							ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
						}
					}
					else
					{
						ContentGetBtn[i].isEnabled = false;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
				}
				else if (msg.encAwdState[0].isFin)
				{
					if (msg.encAwdState[0].isCanGet)
					{
						ContentGetBtn[i].isEnabled = true;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
					else
					{
						ContentGetBtn[i].isEnabled = false;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
					}
				}
				else
				{
					ContentGetBtn[i].isEnabled = false;
					ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
				}
			}
			else
			{
				ContentObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Draws table 4. Only row 0 uses finAwdState and every other row shares encAwdState[0]; a
	/// claim is offered only while fget is 0 or less, otherwise the row shows as claimed.
	/// </summary>
	private void InitDay2_2(third_mode msg)
	{
		LoadTextrue(SevenTexture, "wlxz");
		SevenTextureLabel.text = string.Empty;
		NewServerActiveData[] newServerActiveDatasbyType = SystemManager.database.getNewServerActiveDatasbyType(4);
		int num = newServerActiveDatasbyType.Length;
		InitDay(newServerActiveDatasbyType, 4);
		for (int i = 0; i < 8; i++)
		{
			if (i < num)
			{
				ContentObj[i].SetActive(true);
				ContentTitle[i].text = newServerActiveDatasbyType[i].titleName;
				if (i == 0)
				{
					string text = SystemManager.database.GetLanguagePark("tranlive", "none");
					if (msg.top.Count > 0)
					{
						top top2 = msg.top[0];
						if (top2.name != "0")
						{
							text = msg.top[0].name;
						}
					}
					ContentBg[i].spriteName = "长条拉伸底板紫红";
					ContentBgLine[i].spriteName = "渐变线1";
					ContentTitle[i].text = newServerActiveDatasbyType[i].titleName + "\n[2c7400]" + text;
				}
				else
				{
					ContentBg[i].spriteName = "长条拉伸底板";
					ContentBgLine[i].spriteName = "渐变线3";
				}
				if (i < 1)
				{
					if (msg.finAwdState[i].isFin)
					{
						if (msg.finAwdState[i].isCanGet && msg.fget <= 0)
						{
							ContentGetBtn[i].isEnabled = true;
							ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
						}
						else
						{
							ContentGetBtn[i].isEnabled = false;
							ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
						}
					}
					else
					{
						ContentGetBtn[i].isEnabled = false;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
				}
				else if (msg.encAwdState[0].isFin)
				{
					if (msg.encAwdState[0].isCanGet && msg.fget <= 0)
					{
						ContentGetBtn[i].isEnabled = true;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
					else
					{
						ContentGetBtn[i].isEnabled = false;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
					}
				}
				else
				{
					ContentGetBtn[i].isEnabled = false;
					ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
				}
			}
			else
			{
				ContentObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Draws table 5. Row 0 reads finAwdState[0] and row i reads encAwdState[i-1], so unlike tables
	/// 3 and 4 every later row has its own state.
	/// </summary>
	private void InitDay3_1(third_mode msg)
	{
		LoadTextrue(SevenTexture, "wcmpzdz");
		SevenTextureLabel.text = string.Empty;
		NewServerActiveData[] newServerActiveDatasbyType = SystemManager.database.getNewServerActiveDatasbyType(5);
		int num = newServerActiveDatasbyType.Length;
		InitDay(newServerActiveDatasbyType, 5);
		for (int i = 0; i < 8; i++)
		{
			if (i < num)
			{
				ContentObj[i].SetActive(true);
				ContentTitle[i].text = newServerActiveDatasbyType[i].titleName;
				if (i == 0)
				{
					ContentBg[i].spriteName = "长条拉伸底板紫红";
					ContentBgLine[i].spriteName = "渐变线1";
					string text = SystemManager.database.GetLanguagePark("tranlive", "none");
					if (msg.top.Count > 0)
					{
						top top2 = msg.top[0];
						if (top2.name != "0")
						{
							text = msg.top[0].name;
						}
					}
					ContentTitle[i].text = newServerActiveDatasbyType[i].titleName + "\n[2c7400]" + text;
				}
				else
				{
					ContentBg[i].spriteName = "长条拉伸底板";
					ContentBgLine[i].spriteName = "渐变线3";
				}
				if (i < 1)
				{
					if (msg.finAwdState[0].isFin)
					{
						if (msg.finAwdState[0].isCanGet)
						{
							ContentGetBtn[i].isEnabled = true;
							ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
						}
						else
						{
							ContentGetBtn[i].isEnabled = false;
							ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
						}
					}
					else
					{
						ContentGetBtn[i].isEnabled = false;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
				}
				else if (msg.encAwdState[i - 1].isFin)
				{
					if (msg.encAwdState[i - 1].isCanGet)
					{
						ContentGetBtn[i].isEnabled = true;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
					else
					{
						ContentGetBtn[i].isEnabled = false;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
					}
				}
				else
				{
					ContentGetBtn[i].isEnabled = false;
					ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
				}
			}
			else
			{
				ContentObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Draws table 6. Every row starts disabled; only the row whose 1-based number equals msg[1]
	/// changes. With msg[0] 2 it shows the claimed label and with msg[0] 1 it is enabled, so {1, 3}
	/// enables the third row.
	/// </summary>
	private void InitDay3_2(int[] msg)
	{
		LoadTextrue(SevenTexture, "ycjctg");
		SevenTextureLabel.text = string.Empty;
		NewServerActiveData[] array = SevenDayData3;
		InitDay(array, 6);
		int num = array.Length;
		for (int i = 0; i < 8; i++)
		{
			if (i < num)
			{
				ContentObj[i].SetActive(true);
				ContentBg[i].spriteName = "长条拉伸底板";
				ContentBgLine[i].spriteName = "渐变线3";
				ContentTitle[i].text = array[i].titleName;
				ContentGetBtn[i].isEnabled = false;
				ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
				if (msg[1] == i + 1)
				{
					if (msg[0] == 2)
					{
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
					}
					else if (msg[0] == 1)
					{
						ContentGetBtn[i].isEnabled = true;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
				}
			}
			else
			{
				ContentObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Draws table 7 from its own message type. MyRank shows the player's position when self_idx is
	/// above 0, or the out-of-rank text. Row 0 shows the first ranked name without the "0" check
	/// the other tables use, and the shared lower rows also need gotawd to be false.
	/// </summary>
	public void InitDay4_1(ybract msg)
	{
		LoadTextrue(SevenTexture, "czydl");
		SevenTextureLabel.text = string.Empty;
		NewServerActiveData[] newServerActiveDatasbyType = SystemManager.database.getNewServerActiveDatasbyType(7);
		int num = newServerActiveDatasbyType.Length;
		InitDay(newServerActiveDatasbyType, 7);
		MyRank.text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_scriptWarInfo_1") + ((msg.self_idx > 0) ? ("[ffff00]" + msg.self_idx) : ("[ff0000]" + SystemManager.database.GetLanguagePark("crosswar", "outOfRank")));
		for (int i = 0; i < 8; i++)
		{
			if (i < num)
			{
				ContentObj[i].SetActive(true);
				ContentTitle[i].text = newServerActiveDatasbyType[i].titleName;
				if (i == 0)
				{
					ContentBg[i].spriteName = "长条拉伸底板紫红";
					ContentBgLine[i].spriteName = "渐变线1";
					string text = SystemManager.database.GetLanguagePark("tranlive", "none");
					if (msg._rnkary.Count > 0)
					{
						text = msg._rnkary[0].name;
					}
					ContentTitle[i].text = newServerActiveDatasbyType[i].titleName + "\n[2c7400]" + text;
				}
				else
				{
					ContentBg[i].spriteName = "长条拉伸底板";
					ContentBgLine[i].spriteName = "渐变线3";
				}
				if (i < 3)
				{
					if (msg.finAwdState[i].isFin)
					{
						if (msg.finAwdState[i].isCanGet)
						{
							ContentGetBtn[i].isEnabled = true;
							ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
						}
						else
						{
							ContentGetBtn[i].isEnabled = false;
							ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
						}
					}
					else
					{
						ContentGetBtn[i].isEnabled = false;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
				}
				else if (msg.encAwdState[0].isFin)
				{
					if (msg.encAwdState[0].isCanGet && !msg.gotawd)
					{
						ContentGetBtn[i].isEnabled = true;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
					else
					{
						ContentGetBtn[i].isEnabled = false;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
					}
				}
				else
				{
					ContentGetBtn[i].isEnabled = false;
					ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
				}
			}
			else
			{
				ContentObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Draws table 8 with the same rules as InitDay2_1: rows 0 to 2 follow finAwdState and the rest
	/// share encAwdState[0].
	/// </summary>
	private void InitDay4_2(third_mode msg)
	{
		LoadTextrue(SevenTexture, "zxslz");
		SevenTextureLabel.text = string.Empty;
		NewServerActiveData[] newServerActiveDatasbyType = SystemManager.database.getNewServerActiveDatasbyType(8);
		int num = newServerActiveDatasbyType.Length;
		InitDay(newServerActiveDatasbyType, 8);
		for (int i = 0; i < 8; i++)
		{
			if (i < num)
			{
				ContentObj[i].SetActive(true);
				ContentTitle[i].text = newServerActiveDatasbyType[i].titleName;
				if (i == 0)
				{
					string text = SystemManager.database.GetLanguagePark("tranlive", "none");
					if (msg.top.Count > 0)
					{
						top top2 = msg.top[0];
						if (top2.name != "0")
						{
							text = msg.top[0].name;
						}
					}
					ContentBg[i].spriteName = "长条拉伸底板紫红";
					ContentBgLine[i].spriteName = "渐变线1";
					ContentTitle[i].text = newServerActiveDatasbyType[i].titleName + "\n[2c7400]" + text;
				}
				else
				{
					ContentBg[i].spriteName = "长条拉伸底板";
					ContentBgLine[i].spriteName = "渐变线3";
				}
				if (i < 3)
				{
					if (msg.finAwdState[i].isFin)
					{
						if (msg.finAwdState[i].isCanGet)
						{
							ContentGetBtn[i].isEnabled = true;
							ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
						}
						else
						{
							ContentGetBtn[i].isEnabled = false;
							ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
						}
					}
					else
					{
						ContentGetBtn[i].isEnabled = false;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
				}
				else if (msg.encAwdState[0].isFin)
				{
					if (msg.encAwdState[0].isCanGet)
					{
						ContentGetBtn[i].isEnabled = true;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
					else
					{
						ContentGetBtn[i].isEnabled = false;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
					}
				}
				else
				{
					ContentGetBtn[i].isEnabled = false;
					ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
				}
			}
			else
			{
				ContentObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Draws table 9 from SevenDayData4 with the status and row rule of InitDay3_2.
	/// </summary>
	private void InitDay5_1(int[] msg)
	{
		LoadTextrue(SevenTexture, "lssdr");
		SevenTextureLabel.text = string.Empty;
		NewServerActiveData[] array = SevenDayData4;
		int num = array.Length;
		InitDay(array, 9);
		for (int i = 0; i < 8; i++)
		{
			if (i < num)
			{
				ContentObj[i].SetActive(true);
				ContentTitle[i].text = array[i].titleName;
				if (i == 0)
				{
					ContentBg[i].spriteName = "长条拉伸底板紫红";
					ContentBgLine[i].spriteName = "渐变线1";
				}
				else
				{
					ContentBg[i].spriteName = "长条拉伸底板";
					ContentBgLine[i].spriteName = "渐变线3";
				}
				ContentGetBtn[i].isEnabled = false;
				ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
				if (msg[1] == i + 1)
				{
					if (msg[0] == 2)
					{
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
					}
					else if (msg[0] == 1)
					{
						ContentGetBtn[i].isEnabled = true;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
				}
			}
			else
			{
				ContentObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Draws table 10 from SevenDayData5 with the status and row rule of InitDay3_2.
	/// </summary>
	private void InitDay6_1(int[] msg)
	{
		LoadTextrue(SevenTexture, "wxdr");
		SevenTextureLabel.text = string.Empty;
		NewServerActiveData[] array = SevenDayData5;
		int num = array.Length;
		InitDay(array, 10);
		for (int i = 0; i < 8; i++)
		{
			if (i < num)
			{
				ContentObj[i].SetActive(true);
				ContentTitle[i].text = array[i].titleName;
				if (i == 0)
				{
					ContentBg[i].spriteName = "长条拉伸底板紫红";
					ContentBgLine[i].spriteName = "渐变线1";
				}
				else
				{
					ContentBg[i].spriteName = "长条拉伸底板";
					ContentBgLine[i].spriteName = "渐变线3";
				}
				ContentGetBtn[i].isEnabled = false;
				ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
				if (msg[1] == i + 1)
				{
					if (msg[0] == 2)
					{
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
					}
					else if (msg[0] == 1)
					{
						ContentGetBtn[i].isEnabled = true;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
				}
			}
			else
			{
				ContentObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Draws table 11. Rows 0 to 2 follow finAwdState and later rows share encAwdState[0], and as
	/// in InitDay2_2 any claim also needs fget to be 0 or less.
	/// </summary>
	private void InitDay7_1(third_mode msg)
	{
		LoadTextrue(SevenTexture, "fsdr");
		SevenTextureLabel.text = string.Empty;
		NewServerActiveData[] array = SevenDayData6;
		int num = array.Length;
		InitDay(array, 11);
		for (int i = 0; i < 8; i++)
		{
			if (i < num)
			{
				ContentObj[i].SetActive(true);
				ContentTitle[i].text = array[i].titleName;
				if (i == 0)
				{
					string text = SystemManager.database.GetLanguagePark("tranlive", "none");
					if (msg.top.Count > 0)
					{
						top top2 = msg.top[0];
						if (top2.name != "0")
						{
							text = msg.top[0].name;
						}
					}
					ContentTitle[i].text = array[i].titleName + "\n[2c7400]" + text;
					ContentBg[i].spriteName = "长条拉伸底板紫红";
					ContentBgLine[i].spriteName = "渐变线1";
				}
				else
				{
					ContentBg[i].spriteName = "长条拉伸底板";
					ContentBgLine[i].spriteName = "渐变线3";
				}
				if (i < 3)
				{
					if (msg.finAwdState[i].isFin)
					{
						if (msg.finAwdState[i].isCanGet && msg.fget <= 0)
						{
							ContentGetBtn[i].isEnabled = true;
							ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
						}
						else
						{
							ContentGetBtn[i].isEnabled = false;
							ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
						}
					}
					else
					{
						ContentGetBtn[i].isEnabled = false;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
				}
				else if (msg.encAwdState[0].isFin)
				{
					if (msg.encAwdState[0].isCanGet && msg.fget <= 0)
					{
						ContentGetBtn[i].isEnabled = true;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
					}
					else
					{
						ContentGetBtn[i].isEnabled = false;
						ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
					}
				}
				else
				{
					ContentGetBtn[i].isEnabled = false;
					ContentGetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
				}
			}
			else
			{
				ContentObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Public entry to switch the charge-back page; it does not change the top tab.
	/// </summary>
	public void setIndex(int index)
	{
		ChargeBackClick(index);
	}

	/// <summary>
	/// Shows page index and hides the others. The selection frame is reparented under the chosen
	/// button so it moves with it. Pages 1 to 5 request their data with "onRadio" codes that do not
	/// follow page order: page 1 sends 0, page 2 sends 1, page 3 sends 4, page 4 sends 2 and page 5
	/// sends 3.
	/// </summary>
	private void ChargeBackClick(int index)
	{
		for (int i = 0; i < ChargeBackLeftButton.Length; i++)
		{
			if (i == index)
			{
				ChargeBackLeftButton[i].spriteName = "选中红色标签";
				ChargeBackLeftButtonFrame.parent = ChargeBackLeftButton[i].transform;
				ChargeBackLeftButtonFrame.localPosition = new Vector3(0f, 3f, 0f);
				ChargeBackContent[i].SetActive(true);
			}
			else
			{
				ChargeBackLeftButton[i].spriteName = "未选中黄色标签";
				ChargeBackContent[i].SetActive(false);
			}
		}
		if (index == 0)
		{
			// Page 0 opens on the gift box returned by GetGiftBoxStatus(1), and Content1Click then
			// requests that box.
			int giftBoxStatus = GameDataManager.lguiNewKfActivityData.GetGiftBoxStatus(1);
			Content1Click(giftBoxStatus);
		}
		else if (index == 1)
		{
			GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 0);
		}
		else if (index == 2)
		{
			GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 1);
			// The first-open flags cleared here take effect only at the next SetRedTips call.
			firstOpenDay = false;
		}
		else if (index == 3)
		{
			InitContent4();
			firstOpenLevel = false;
			GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 4);
		}
		else if (index == 4)
		{
			GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 2);
		}
		else if (index == 5)
		{
			GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 3);
			firstOpenWeek = false;
			InitContent6();
		}
		SmallType = index;
	}

	/// <summary>
	/// Selects gift box index (1 to 4), stores its 0-based number in _awdInfoIdx before sending the
	/// request, and dims the other three buttons to 0.7 alpha. Any other index sends the request
	/// but leaves every button's alpha unchanged.
	/// </summary>
	private void Content1Click(int index)
	{
		CurrentGiftIndex = index;
		GameDataManager.lguiNewKfActivityData._awdInfoIdx = (uint)(index - 1);
		GameDataManager.lguiNewKfActivityData.SendTitleMessage(9u, "shoppingact", 1);
		if (index == 1)
		{
			ChargeBackContent1_Btn1.alpha = 1f;
			ChargeBackContent1_Btn2.alpha = 0.7f;
			ChargeBackContent1_Btn3.alpha = 0.7f;
			ChargeBackContent1_Btn4.alpha = 0.7f;
		}
		else if (index == 2)
		{
			ChargeBackContent1_Btn1.alpha = 0.7f;
			ChargeBackContent1_Btn2.alpha = 1f;
			ChargeBackContent1_Btn3.alpha = 0.7f;
			ChargeBackContent1_Btn4.alpha = 0.7f;
		}
		else if (index == 3)
		{
			ChargeBackContent1_Btn1.alpha = 0.7f;
			ChargeBackContent1_Btn2.alpha = 0.7f;
			ChargeBackContent1_Btn3.alpha = 1f;
			ChargeBackContent1_Btn4.alpha = 0.7f;
		}
		else if (index == 4)
		{
			ChargeBackContent1_Btn1.alpha = 0.7f;
			ChargeBackContent1_Btn2.alpha = 0.7f;
			ChargeBackContent1_Btn3.alpha = 0.7f;
			ChargeBackContent1_Btn4.alpha = 1f;
		}
	}

	/// <summary>
	/// Draws the chosen gift box. arr is a flat list of id,count pairs, so [501, 2, 502, 1] fills
	/// two slots and a trailing odd value is ignored. The buy button is enabled only when status is
	/// 1; any other status shows the bought label.
	/// </summary>
	public void InitContent1(List<int> arr, int status)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		Content1_Index = CurrentGiftIndex;
		if (CurrentGiftIndex == 0)
		{
			return;
		}
		LoadTextrue(ChargeBackContent1_Texture, "thlb");
		LoadTextrue(ChargeBackContent1_TextureDown, "thlb_" + CurrentGiftIndex);
		for (int i = 0; i < ChargeBackContent1_Item.Length; i++)
		{
			if (i < arr.Count / 2)
			{
				ChargeBackContent1_Item[i].gameObject.SetActive(true);
				ChargeBackContent1_Item[i].SetValue(arr[i * 2]);
				ChargeBackContent1_Item[i].ShowSpecialNum(arr[i * 2 + 1].ToString());
			}
			else
			{
				ChargeBackContent1_Item[i].gameObject.SetActive(false);
			}
		}
		ChargeBackContent1_Button.isEnabled = status == 1;
		ChargeBackContent1_ButtonLabel.text = ((status != 1) ? SystemManager.database.GetLanguagePark("kfact_actname", "ybract_buyed") : SystemManager.database.GetLanguagePark("kfact_actname", "ybract_buy"));
	}

	/// <summary>
	/// Shows a red dot on each gift box whose status is 1, and the page-1 dot if any of them is.
	/// SetRedTips rewrites the same page dot from ChargeTipsTable[1], so whichever runs last
	/// decides.
	/// </summary>
	public void SetRedGift(int status1, int status2, int status3, int status4)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		ChargeBackContent1_Btn1red.SetActive(status1 == 1);
		ChargeBackContent1_Btn2red.SetActive(status2 == 1);
		ChargeBackContent1_Btn3red.SetActive(status3 == 1);
		ChargeBackContent1_Btn4red.SetActive(status4 == 1);
		bool flag = status1 == 1 || status2 == 1 || status3 == 1 || status4 == 1;
		ChargeBackLeftButtonRed[1].SetActive(flag);
	}

	/// <summary>
	/// Sends the 0-based number of the box drawn by InitContent1: box 3 sends "2".
	/// </summary>
	private void BuyContent1Click()
	{
		GameDataManager.lguiNewKfActivityData._onEvtBack("buyShopAct", Content1_Index - 1 + string.Empty);
	}

	/// <summary>
	/// Draws up to six rows, each with up to four reward columns from awd. When cards is non-empty
	/// its count is shown as a times label. The claim button is enabled for any st other than 0.
	/// </summary>
	public void InitContent2(List<msg_cards> arr)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		LoadTextrue(ChargeBackContent2_Texture, "dbcz");
		Content2Msg = arr;
		for (int i = 0; i < 6; i++)
		{
			if (i < arr.Count)
			{
				ChargeBackContent2_Obj[i].SetActive(true);
				ChargeBackContent2_Title[i].text = "[C7BA9C]" + SystemManager.database.GetLanguagePark("chargeBack", "page_0") + "\n[2c7400]" + arr[i].num;
				for (int j = 0; j < 4; j++)
				{
					if (j < arr[i].awd.Count)
					{
						ChargeBackContent2_Item[j][i].gameObject.SetActive(true);
						ChargeBackContent2_Item[j][i].SetValue((int)arr[i].awd[j].id);
						ChargeBackContent2_Item[j][i].ShowSpecialNum(arr[i].awd[j].cnt.ToString());
					}
					else
					{
						ChargeBackContent2_Item[j][i].gameObject.SetActive(false);
					}
				}
				ChargeBackContent2_GetTimes[i].gameObject.SetActive(false);
				if (arr[i].cards != null && arr[i].cards.Count > 0)
				{
					ChargeBackContent2_GetTimes[i].gameObject.SetActive(true);
					ChargeBackContent2_GetTimes[i].text = arr[i].cards.Count + SystemManager.database.GetLanguagePark("kfact_actname", "times");
				}
				ChargeBackContent2_GetBtn[i].isEnabled = arr[i].st != 0;
				ChargeBackContent2_GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
			}
			else
			{
				ChargeBackContent2_Obj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Ignores clicks when no list has arrived or index is outside it. Otherwise it claims the
	/// row's tp and asks for page 1 again after a delay.
	/// </summary>
	private void Content2GetBtnClick(int index)
	{
		if (Content2Msg != null && index >= 0 && index < Content2Msg.Count)
		{
			GameDataManager.lguiNewKfActivityData.evtCallBack("get", (int)Content2Msg[index].tp);
			DelayAction(20, delegate
			{
				GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 0);
			});
		}
	}

	/// <summary>
	/// Reads only the first entry of arr. st 0 shows the go button instead of the claim button, st
	/// 1 enables the claim, and any other st shows a disabled claimed button. A null or empty list
	/// leaves the page as it was.
	/// </summary>
	public void InitContent3(List<msg_cards> arr)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		LoadTextrue(ChargeBackContent3_Texture, "mrlc");
		if (arr != null && arr.Count > 0)
		{
			ContentMsg = arr;
			for (int i = 0; i < ChargeBackContent3_Item.Length; i++)
			{
				if (i < arr[0].awd.Count)
				{
					ChargeBackContent3_Item[i].gameObject.SetActive(true);
					ChargeBackContent3_Item[i].SetValue((int)arr[0].awd[i].id);
					ChargeBackContent3_Item[i].ShowSpecialNum(arr[0].awd[i].cnt.ToString());
				}
				else
				{
					ChargeBackContent3_Item[i].gameObject.SetActive(false);
				}
			}
			ChargeBackContent3_GoBtn.SetActive(arr[0].st == 0);
			ChargeBackContent3_GetBtn.gameObject.SetActive(arr[0].st != 0);
			ChargeBackContent3_GetBtn.isEnabled = arr[0].st == 1;
			if (arr[0].st == 1)
			{
				ChargeBackContent3_GetBtnLabel.text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
			}
			else
			{
				ChargeBackContent3_GetBtnLabel.text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
			}
		}
	}

	/// <summary>
	/// Claims entry 0 of ContentMsg and asks for page 2 again after a delay.
	/// </summary>
	private void Content3GetClick()
	{
		if (ContentMsg != null)
		{
			GameDataManager.lguiNewKfActivityData.evtCallBack("get", (int)ContentMsg[0].tp);
			DelayAction(20, delegate
			{
				GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 1);
			});
		}
	}

	/// <summary>
	/// Shows or hides the effect object according to show.
	/// </summary>
	public void SetEffectFalse(bool show)
	{
		ChargeBackContent3_TurnedEffect.SetActive(show);
	}

	public void InitContent4()
	{
		LoadTextrue(ChargeBackContent4_Texture, "sjtz");
		LoadTextrue(ChargeBackContent4_TextureRight, "ljtz");
	}

	/// <summary>
	/// These update methods, like most Init methods, do nothing while the panel object is inactive.
	/// </summary>
	public void InitContent4Msg1(string invest, string canInvest)
	{
		if (base.gameObject.activeSelf)
		{
			ChargeBackContent4_HaveGiveLabel.text = invest;
			ChargeBackContent4_CanGiveLabel.text = canInvest;
		}
	}

	public void InitContent4Msg2(bool status)
	{
		if (base.gameObject.activeSelf)
		{
			ChargeBackContent4_GiveBtn.isEnabled = status;
		}
	}

	/// <summary>
	/// Fills the amount popup from the bottom up: the last value goes in slot 3, the one before it
	/// in slot 2, and so on. [100, 200] puts "200" in slot 3 and "100" in slot 2, hides slots 0 and
	/// 1 and sets the background height to 134. Counts other than 1 to 4 leave the height as it
	/// was.
	/// </summary>
	public void InitContent4Msg3(List<int> numarr)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		for (int i = 0; i < 4; i++)
		{
			ChargeBackContent4_PopWindow_Item[i].SetActive(false);
		}
		int num = 3;
		int count = numarr.Count;
		switch (count)
		{
		case 4:
			ChargeBackContent4_PopWindow_Bg.height = 226;
			break;
		case 3:
			ChargeBackContent4_PopWindow_Bg.height = 177;
			break;
		case 2:
			ChargeBackContent4_PopWindow_Bg.height = 134;
			break;
		case 1:
			ChargeBackContent4_PopWindow_Bg.height = 120;
			break;
		}
		while (count > 0)
		{
			ChargeBackContent4_PopWindow_Item[num].SetActive(true);
			ChargeBackContent4_PopWindow_Label[num].text = string.Empty + numarr[count - 1];
			count--;
			num--;
		}
	}

	/// <summary>
	/// Thirteen fixed level and percentage pairs, matched by position with the rows in
	/// InitContent4Msg4: the first row uses level 45 and rate 30.
	/// </summary>
	private List<InvestMent> GetLevelInvestment()
	{
		int[] array = new int[13]
		{
			45, 50, 55, 60, 65, 70, 75, 80, 85, 90,
			100, 105, 110
		};
		int[] array2 = new int[13]
		{
			30, 40, 50, 50, 50, 50, 70, 70, 100, 100,
			130, 130, 130
		};
		List<InvestMent> list = new List<InvestMent>();
		for (int i = 0; i < array.Length; i++)
		{
			InvestMent investMent = new InvestMent();
			investMent.level = array[i];
			investMent.rate = array2[i];
			list.Add(investMent);
		}
		return list;
	}

	/// <summary>
	/// Builds one row per info entry, paired by position with GetLevelInvestment. Before any
	/// investment (inverstnum 0) the amount shown is rate × 100, so 30 shows 3000; after it, the
	/// server value bndyb is shown.
	/// </summary>
	public void InitContent4Msg4(List<msg_noretbndyb> infos, uint inverstnum)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		uint level = PlayerManager.characterInfo.level;
		List<InvestMent> levelInvestment = GetLevelInvestment();
		List<infosData> list = new List<infosData>();
		for (int i = 0; i < infos.Count; i++)
		{
			list.Add(new infosData());
			list[i].level = infos[i].level;
			list[i].bndyb = ((inverstnum != 0) ? ((int)infos[i].bndyb) : (levelInvestment[i].rate * 100));
			list[i].earn = 1;
			// Status codes: 3 when the player is below the row level or nothing is invested; 2
			// when bndyb equals inverstnum × rate / 100 with integer division (999 × 30 / 100 =
			// 299); 1 when bndyb is nonzero but different; 4 when bndyb is 0.
			if (level < infos[i].level || inverstnum <= 0)
			{
				list[i].earn = 3;
			}
			else if (infos[i].bndyb != 0 && (long)infos[i].bndyb == (long)inverstnum * levelInvestment[i].rate / 100)
			{
				list[i].earn = 2;
			}
			else if (infos[i].bndyb != 0 && (long)infos[i].bndyb != (long)inverstnum * levelInvestment[i].rate / 100)
			{
				list[i].earn = 1;
			}
			else
			{
				list[i].earn = 4;
			}
		}
		// Sorting by code then level puts statuses 1 and 2, the claimable ones, at the top, with
		// locked rows and rows showing the claimed label below them.
		list.Sort((infosData a, infosData b) => (a.earn != b.earn) ? a.earn.CompareTo(b.earn) : a.level.CompareTo(b.level));
		for (int j = 0; j < 15; j++)
		{
			if (j < list.Count)
			{
				ChargeBackContent4_ItemObj[j].SetActive(true);
				ChargeBackContent4_ItemTitle[j].text = string.Empty + list[j].level + SystemManager.database.GetLanguagePark("common", "level");
				ChargeBackContent4_ItemMoney[j].text = string.Empty + list[j].bndyb;
				ChargeBackContent4_ItemGetBtn[j].isEnabled = list[j].earn == 1 || list[j].earn == 2;
				// Status 4 shows the claimed label, status 1 the addYb text, and statuses 2 and 3
				// the claim label; only 1 and 2 enable the button.
				ChargeBackContent4_ItemLabel[j].text = ((list[j].earn == 4) ? SystemManager.database.GetLanguagePark("awd_sub", "login_award_1") : ((list[j].earn == 1) ? SystemManager.database.GetLanguagePark("growthfund", "addYb") : SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd")));
			}
			else
			{
				ChargeBackContent4_ItemObj[j].SetActive(false);
			}
		}
	}

	public void GiveBtnClcik(bool isShow)
	{
		ChargeBackContent4_PopWindow.SetActive(isShow);
	}

	/// <summary>
	/// Sends the amount parsed from the popup label written by InitContent4Msg3, then closes the
	/// popup.
	/// </summary>
	public void GiveBtnClcikIndex(int index)
	{
		GameDataManager.lguiNewKfActivityData.evtCallBack("askInvestYb", int.Parse(ChargeBackContent4_PopWindow_Label[index].text));
		GiveBtnClcik(false);
	}

	/// <summary>
	/// Rows are reordered by the sort, so the level is read back from the row's title text rather
	/// than from the button index.
	/// </summary>
	private void Content4GetClick(int index)
	{
		int count = Split(ChargeBackContent4_ItemTitle[index].text);
		GameDataManager.lguiNewKfActivityData.evtCallBack("getUplvlYb", count);
	}

	/// <summary>
	/// Joins every digit run in the string into one number: "1a2b3" gives 123, "60 level" gives 60,
	/// and a string with no digits gives 0.
	/// </summary>
	private int Split(string szFullString)
	{
		Regex regex = new Regex("\\d+");
		MatchCollection matchCollection = regex.Matches(szFullString);
		if (matchCollection.Count > 0)
		{
			string text = string.Empty;
			for (int i = 0; i < matchCollection.Count; i++)
			{
				text += matchCollection[i].Value;
			}
			return int.Parse(text);
		}
		return 0;
	}

	/// <summary>
	/// Draws up to ten rows, showing only the first award of each. Rows past the list or with no
	/// awards are hidden. st 1 enables the claim, st -1 shows the claimed label, and any other st
	/// shows a disabled claim label. An empty list hides every row and leaves ContentMsg unchanged.
	/// </summary>
	public void InitContent5(List<msg_cards> arr)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		LoadTextrue(ChargeBackContent5_Texture, "kflc");
		if (arr == null || arr.Count <= 0)
		{
			for (int i = 0; i < ChargeBackContent5_ItemObj.Length; i++)
			{
				ChargeBackContent5_ItemObj[i].SetActive(false);
			}
			return;
		}
		ContentMsg = arr;
		for (int j = 0; j < 10; j++)
		{
			if (j < arr.Count && arr[j].awd.Count != 0)
			{
				ChargeBackContent5_ItemObj[j].SetActive(true);
				ChargeBackContent5_ItemTitle[j].text = SystemManager.database.GetLanguagePark("kfact_actname", "ybract_5") + "\n[2c7400]" + arr[j].num;
				ChargeBackContent5_Item[j].SetValue((int)arr[j].awd[0].id);
				ChargeBackContent5_ItemGetBtn[j].isEnabled = arr[j].st == 1;
				ChargeBackContent5_ItemGetBtnLabel[j].text = ((arr[j].st != -1) ? SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd") : SystemManager.database.GetLanguagePark("awd_sub", "login_award_1"));
			}
			else
			{
				ChargeBackContent5_ItemObj[j].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Claims the row's tp from ContentMsg, so it depends on InitContent5 having stored its list
	/// there last, then asks for page 4 again after a delay.
	/// </summary>
	private void Content5GetClick(int index)
	{
		GameDataManager.lguiNewKfActivityData.evtCallBack("get", (int)ContentMsg[index].tp);
		DelayAction(20, delegate
		{
			GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 2);
		});
	}

	private List<int> GetWeekInvestment()
	{
		List<int> result = LoadConfigManager.svrGeneralConfig.Get_weekinvest();
		return result;
	}

	/// <summary>
	/// Sets the seven day captions from keys login_awdday1 to login_awdday7 and their amounts from
	/// the config list, which must hold at least seven values.
	/// </summary>
	public void InitContent6()
	{
		LoadTextrue(ChargeBackContent6_Texture, "zktz");
		List<int> weekInvestment = GetWeekInvestment();
		for (int i = 0; i < 7; i++)
		{
			ChargeBackContent6_ItemTitle[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_awdday" + (i + 1));
			ChargeBackContent6_ItemMoney[i].text = string.Empty + weekInvestment[i];
		}
	}

	/// <summary>
	/// status 1 enables the day's claim button, status 0 shows the claimed label, and any other
	/// value shows a disabled claim label.
	/// </summary>
	public void InitContent6Msg(int index, int status)
	{
		if (base.gameObject.activeSelf)
		{
			ChargeBackContent6_ItemGetBtn[index].isEnabled = status == 1;
			ChargeBackContent6_ItemGetBtnLabel[index].text = ((status == 0) ? SystemManager.database.GetLanguagePark("awd_sub", "login_award_1") : SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd"));
		}
	}

	/// <summary>
	/// The give button and the tips label are shown one at a time, never both.
	/// </summary>
	public void InitContent6Msg1(bool status)
	{
		if (base.gameObject.activeSelf)
		{
			ChargeBackContent6_GiveBtn.SetActive(status);
			ChargeBackContent6_Tips.gameObject.SetActive(!status);
		}
	}

	/// <summary>
	/// Shows the current day out of seven: day 3 shows the localized text followed by "3/7".
	/// </summary>
	public void InitContent6Msg2(int day)
	{
		if (base.gameObject.activeSelf)
		{
			ChargeBackContent6_Tips.text = SystemManager.database.GetLanguagePark("kfact_actname", "ybract_current") + day + "/7";
		}
	}

	public void Content6Give()
	{
		GameDataManager.lguiNewKfActivityData.evtCallBack("buyWeek", 1);
	}

	/// <summary>
	/// Every day row sends the same "getWeekAwd" request with 1, whatever row was clicked, then
	/// asks for page 5 again after a delay.
	/// </summary>
	private void Content6GetClick(int index)
	{
		GameDataManager.lguiNewKfActivityData.evtCallBack("getWeekAwd", 1);
		DelayAction(20, delegate
		{
			GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 3);
		});
	}

	/// <summary>
	/// Recomputes every activity and charge-back red dot from the two tables. The activities tab
	/// dot is on if any of the eleven counts is positive, and the charge-back tab dot if any page
	/// count is. The first-open rules run after the page loop so they can turn dots on over a zero
	/// count. FirstChargeRed is not touched here.
	/// </summary>
	public void SetRedTips()
	{
		OpenServerRed.SetActive(false);
		ChargeBackRed.SetActive(false);
		for (int i = 0; i < SevenDayTipsTable.Length; i++)
		{
			if (SevenDayTipsTable[i] > 0)
			{
				OpenServerRed.SetActive(true);
			}
		}
		if (SevenDayTipsTable[0] > 0 || SevenDayTipsTable[1] > 0)
		{
			LeftButtonRed[0].SetActive(true);
		}
		else
		{
			LeftButtonRed[0].SetActive(false);
		}
		if (SevenDayTipsTable[2] > 0 || SevenDayTipsTable[3] > 0)
		{
			LeftButtonRed[1].SetActive(true);
		}
		else
		{
			LeftButtonRed[1].SetActive(false);
		}
		if (SevenDayTipsTable[4] > 0 || SevenDayTipsTable[5] > 0)
		{
			LeftButtonRed[2].SetActive(true);
		}
		else
		{
			LeftButtonRed[2].SetActive(false);
		}
		if (SevenDayTipsTable[6] > 0 || SevenDayTipsTable[7] > 0)
		{
			LeftButtonRed[3].SetActive(true);
		}
		else
		{
			LeftButtonRed[3].SetActive(false);
		}
		if (SevenDayTipsTable[8] > 0)
		{
			LeftButtonRed[4].SetActive(true);
		}
		else
		{
			LeftButtonRed[4].SetActive(false);
		}
		if (SevenDayTipsTable[9] > 0)
		{
			LeftButtonRed[5].SetActive(true);
		}
		else
		{
			LeftButtonRed[5].SetActive(false);
		}
		if (SevenDayTipsTable[10] > 0)
		{
			LeftButtonRed[6].SetActive(true);
		}
		else
		{
			LeftButtonRed[6].SetActive(false);
		}
		for (int j = 0; j < ChargeTipsTable.Length; j++)
		{
			if (ChargeTipsTable[j] > 0)
			{
				ChargeBackRed.SetActive(true);
				ChargeBackLeftButtonRed[j].SetActive(true);
			}
			else
			{
				ChargeBackLeftButtonRed[j].SetActive(false);
			}
		}
		if (firstOpenWeek)
		{
			ChargeBackLeftButtonRed[5].SetActive(true);
		}
		// The level-investment dot is forced only while the player's ybpt is above 0.
		if (firstOpenLevel && PlayerManager.characterInfo.ybpt > 0)
		{
			ChargeBackLeftButtonRed[3].SetActive(true);
		}
		if (firstOpenDay)
		{
			ChargeBackLeftButtonRed[2].SetActive(true);
		}
	}

	/// <summary>
	/// index is a charge-back page number, 0 to 5. Every red dot is recomputed, not only that
	/// page's.
	/// </summary>
	public void SetChargeTips(int index, int value)
	{
		ChargeTipsTable[index] = value;
		SetRedTips();
	}

	/// <summary>
	/// Reloads the time windows on each enable and starts RefreshActiveTime now and then every
	/// second; OnDisable calls CancelInvoke, so enabling again does not start a second timer.
	/// </summary>
	private void ResoveMessage()
	{
		CurrentTitleStatus = GameDataManager.lguiNewKfActivityData._fomatKfActConf();
		InvokeRepeating("RefreshActiveTime", 0f, 1f);
	}

	/// <summary>
	/// Writes the time line for the table on screen. Before the start it shows the start and end
	/// times, while running it shows act_over minus server time (start 1000, end 5000 and server
	/// 3000 pass 2000), and after the end it shows the ended text.
	/// </summary>
	private void RefreshActiveTime()
	{
		if (CurrentDayIndex != -1 && CurrentDayIndex - 1 < CurrentTitleStatus.Count && CurrentTitleStatus != null && CurrentTitleStatus[CurrentDayIndex - 1] != null)
		{
			string text = string.Empty;
			long serverTime = GameDataManager.lguiNewKfActivityData.getServerTime();
			if (serverTime < CurrentTitleStatus[CurrentDayIndex - 1].act_start)
			{
				text = "[DBF0FD]" + SystemManager.database.GetLanguagePark("ui_text", "mdlg_script_activity_0") + "[ffff00]" + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)CurrentTitleStatus[CurrentDayIndex - 1].act_start, true) + " // " + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)CurrentTitleStatus[CurrentDayIndex - 1].act_over, true);
			}
			else if (serverTime >= CurrentTitleStatus[CurrentDayIndex - 1].act_start && serverTime < CurrentTitleStatus[CurrentDayIndex - 1].act_over)
			{
				text = "[00ff00] " + SystemManager.database.GetLanguagePark("ui_text", "mdlg_kfactivity_10_new") + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)(CurrentTitleStatus[CurrentDayIndex - 1].act_over - serverTime), false);
			}
			else if (serverTime >= CurrentTitleStatus[CurrentDayIndex - 1].act_over)
			{
				text = "[DBF0FD]" + SystemManager.database.GetLanguagePark("ui_text", "mdlg_script_activity_0") + "[ff0000]" + SystemManager.database.GetLanguagePark("lottery", "lucky_over");
			}
			SevenTextureLabel.text = text;
		}
	}

	/// <summary>
	/// Hides the charge and activities entries until the player reaches the OpenLevel from page
	/// entries (6, 1) and (6, 2). The first-charge tab is hidden once its reward has been taken and
	/// is not shown again here.
	/// </summary>
	private void CheckToggleShow()
	{
		OpenSystemPageData openSystemPageDataById = SystemManager.database.getOpenSystemPageDataById(6, 1);
		if (PlayerManager.characterInfo.level < openSystemPageDataById.OpenLevel)
		{
			Charge.SetActive(false);
		}
		else
		{
			Charge.SetActive(true);
		}
		openSystemPageDataById = SystemManager.database.getOpenSystemPageDataById(6, 2);
		if (PlayerManager.characterInfo.level < openSystemPageDataById.OpenLevel)
		{
			New.SetActive(false);
		}
		else
		{
			New.SetActive(true);
		}
		if (GameDataManager.cardData.IsFirstChargeGet())
		{
			FirstCharge.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stops the one-second timer before base.OnDisable, unloads the backgrounds and every texture
	/// recorded by LoadTextrue, and clears the one-shot sub-tab choice.
	/// </summary>
	protected override void OnDisable()
	{
		CancelInvoke();
		base.OnDisable();
		LuaHelper.UnloadObject("uibg2", false);
		LuaHelper.UnloadObject("newserver_sc", false);
		for (int i = 0; i < TextureTable.Count; i++)
		{
			LuaHelper.UnloadObject(TextureTable[i], false);
		}
		labelType = 0;
	}

	/// <summary>
	/// Sets the tab the next OnEnable opens. type2 is 1-based: SetCurrentType(1, 3, 2) opens the
	/// third activity button on its right sub-tab, and SetCurrentType(2, 1) opens charge-back page
	/// 0.
	/// </summary>
	public void SetCurrentType(int type1, int type2, int type3 = 0)
	{
		BigType = type1;
		if (type1 == 1)
		{
			NSType = type2 - 1;
		}
		else if (type1 == 2)
		{
			SmallType = type2 - 1;
		}
		labelType = type3;
	}

	/// <summary>
	/// Type 3 selects the first-charge tab, and only after base.ShowPad has run.
	/// </summary>
	public override void ShowPad(bool isShow, int type)
	{
		base.ShowPad(isShow,type);
		if (type == 3)
		{
			SetCurrentType(3, 1);
		}
	}

	public void Closed()
	{
		ShowPad(false);
	}

	/// <summary>
	/// Registers a callback that reopens the charge-back tab, then opens the shop on toggle 2 and
	/// plays the click sound.
	/// </summary>
	public void GotoCharge()
	{
		PadBase.needCallBack = true;
		PadBase.callback = delegate
		{
			FirstTitleClick(2);
		};
		GUIManager.PadShop.SetCurrentToggle(2);
		GUIManager.PadShop.ShowPad(true);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}

	/// <summary>
	/// Same callback as GotoCharge, but the shop is opened with type 4 and no toggle is set.
	/// </summary>
	public void GotoBShop()
	{
		PadBase.needCallBack = true;
		PadBase.callback = delegate
		{
			FirstTitleClick(2);
		};
		GUIManager.PadShop.ShowPad(true, 4);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
	}

	public void OpenGetAwdSucess()
	{
	}

	/// <summary>
	/// Registers the same charge-back callback, then opens the taiji pad.
	/// </summary>
	public void GotoTaiji()
	{
		PadBase.needCallBack = true;
		PadBase.callback = delegate
		{
			FirstTitleClick(2);
		};
		GUIManager.taijiPan.ShowPad(true);
	}

	/// <summary>
	/// The first-charge rewards differ by the player's camp, carr and sex.
	/// </summary>
	protected List<Variant> getFirstChargeAwdItems()
	{
		RoleInfo characterInfo = PlayerManager.characterInfo;
		return LoadConfigManager.clientGeneralConfig.GetFirstChargeAwdItems(characterInfo.camp, characterInfo.carr, characterInfo.sex);
	}

	/// <summary>
	/// Start runs after the first OnEnable, so the SevenDayData tables are still empty arrays
	/// during that first enable.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		opFstCharge();
		SevenDayData1 = SystemManager.database.getNewServerActiveDatasbyType(1);
		SevenDayData2 = SystemManager.database.getNewServerActiveDatasbyType(2);
		SevenDayData3 = SystemManager.database.getNewServerActiveDatasbyType(6);
		SevenDayData4 = SystemManager.database.getNewServerActiveDatasbyType(9);
		SevenDayData5 = SystemManager.database.getNewServerActiveDatasbyType(10);
		SevenDayData6 = SystemManager.database.getNewServerActiveDatasbyType(11);
	}

	/// <summary>
	/// The first call creates the item slots, Count - 2 of them spaced 93 apart and centered, then
	/// fills them. A player in camp 0 skips creation and _isfst stays true. Later calls only refill
	/// the slots.
	/// </summary>
	private void opFstCharge()
	{
		if (_isfst)
		{
			if (PlayerManager.characterInfo.camp == 0)
			{
				return;
			}
			if (ShowItems.childCount >= 0)
			{
				List<Variant> firstChargeAwdItems = getFirstChargeAwdItems();
				FirstGifts = GuiBagItemTools.instance.CreateGuiBagItems(ShowItems, firstChargeAwdItems.Count - 2, 93f, BagItemDiret.horizontal, BagItemStartingPoint.center);
				SetItems(firstChargeAwdItems);
			}
			_isfst = false;
		}
		else
		{
			List<Variant> firstChargeAwdItems2 = getFirstChargeAwdItems();
			SetItems(firstChargeAwdItems2);
		}
	}

	/// <summary>
	/// Fills the first four slots from each item's "tpid" value. A null or empty list leaves the
	/// slots as they were.
	/// </summary>
	private void SetItems(List<Variant> items)
	{
		if (items != null && items.Count > 0)
		{
			for (int i = 0; i < 4; i++)
			{
				FirstGifts[i].SetValue((int)items[i]["tpid"]);
			}
		}
	}

	/// <summary>
	/// With a positive getTcyb value it sends the get-gift event. Otherwise it clears any cached
	/// pad and callback, sets a callback that shows this pad again, and opens the shop panel on
	/// toggle 2.
	/// </summary>
	public void OnClickGetGift()
	{
		if (GameDataManager.cardData.getTcyb() > 0)
		{
			GameDataManager.cardData.eventFstChargeCB("getgift");
			return;
		}
		PadBase.cachePb = null;
		PadBase.callback = null;
		PadBase.needCallBack = true;
		PadBase.callback = delegate
		{
			ShowPad(true);
		};
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
		GUIManager.PadShop.SetCurrentToggle(2);
		GUIManager.OpenWindow(open_window_type.ShopPanel);
	}

	/// <summary>
	/// Replaces the object's onClick handler with one that plays the click sound and then runs
	/// action, so a second AddClick on the same object drops the first handler. When no listener is
	/// returned it logs an error and attaches nothing.
	/// </summary>
	public static void AddClick(GameObject go, Action action)
	{
		UIEventListener uIEventListener = UIEventListener.Get(go);
		if (uIEventListener == null)
		{
			Debug.LogError("there is no UIEventListener on " + go.name);
			return;
		}
		uIEventListener.onClick = delegate
		{
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
			if (action != null)
			{
				action();
			}
		};
	}

	/// <summary>
	/// Loads the texture through a callback and, if the target widget still exists, records the
	/// name for OnDisable to unload before assigning it. A name is recorded on every load, so the
	/// same name can be listed more than once.
	/// </summary>
	private void LoadTextrue(UITexture tex, string texName)
	{
		LuaHelper.LoadTexture(texName, delegate(Texture2D tex1)
		{
			if (tex != null)
			{
				TextureTable.Add(texName);
				tex.mainTexture = tex1;
			}
		});
	}
}
