/*
 * Drives a paged leaderboard panel. A left toggle picks a board and a second toggle group filters
 * by career; each choice resets to page 1 and sends a request through GameDataManager. On the
 * first show, the column-to-formatter delegates and the board registrations are built. The
 * registration order of rank types must match the indices that InitPanelByName assigns. Server
 * replies arrive through refreshRank, which fills up to ten RankChildCtr rows with the per-column
 * formatters and builds the player's own row from local character data; dragging the scroll view
 * past fixed offsets and releasing steps the page up or down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Cross;
using System.Linq;
using NetSocket.Request;
using LuaInterface;
using RedDot;

public class pad_rank : PadBase
{
	/// <summary>
	/// Language group for most header texts; every strLang key below is looked up inside this group
	/// unless a call names another group.
	/// </summary>
	public const string LANG_CONF_GROUP_NAME = "rank_panel";
	public const string strLangRankTitleKey = "rankTitle";
	public const string strLangNoRankKey = "noRank";
	public const string strLangStrongerKey = "stronger";
	public const string strLangRankTitleIndexKey = "rankTitleIndex";
	public const string strLangRankTitlePlayerNameKey = "rankTitlePlayerName";
	public const string strLangRankTitleCarrNameKey = "rankTitleCarrName";
	public const string strLangRankTitleCampNameKey = "rankTitleCampName";
	public const string strLangRankTitleClanKey = "rankTitleClan";
	public const string strLangRankTitleLevelKey = "rankTitleLevel";
	public const string strLangRankTitleWealthKey = "rankTitleWealth";
	public const string strLangRankTitleAchieveKey = "rankTitleAchieve";
	public const string strLangRankTitleNobilityKey = "rankTitleNobility";
	public const string strLangRankTitlePetKey = "rankTitlePet";
	public const string strLangRankTitleRideKey = "rankTitleRide";
	public const string strLangRankTitleWingKey = "rankTitleWing";
	public const string strLangRankTitleFightKey = "rankTitleFight";
	public const string strLangRankTitleForgeKey = "rankTitleForge";
	public const string strLangRankTitleChallengeKey = "rankTitleChallenge";
    public const string strLangRankTitleCloakKey = "rankTitleCloak";
    public const string strLangRankTitleShield = "rankTitleShield";
    public const string strLangRankTitleWeekArena = "rankTitleWeekArena";
	/// <summary>
	/// Column attribute names: each is a key of _objAllAttrToFuncMap and an entry in the attrNames
	/// arrays given to get_rank_reg_data, so a name used in a registration but missing from the map
	/// is silently skipped when rows are built.
	/// </summary>
	public const string strRankTitleNameIndex = "index";
	public const string strRankTitleNamePlayerName = "name";
	public const string strRankTitleNameCarr = "carr";
	public const string strRankTitleNameCamp = "camp";
	public const string strRankTitleNamePlayerLvl = "playerLvl";
    public const string strRankTitleNameCloakcbp= "cloakcbp";
	public const string strRankTitleNameRide = "ride";
	public const string strRankTitleNameWing = "wing";
	public const string strRankTitleNameNobility = "nobility";
	public const string strRankTitleNameClan = "clan";
	public const string strRankTitleNameWealth = "wealth";
	public const string strRankTitleNameAchieve = "achieve";
	public const string strRankTitleNamePet = "pet";
	public const string strRankTitleNameChallenge = "challenge";
	public const string strRankTitleNameFight = "fight";
	public const string strRankTitleNameForge = "forge";
	public const string strRankTitleNameShield = "shield";
    public const string strRankTitleNameWeekArena = "weekarena";
    public const string strRankTitleNameMarry = "marry";
	/// <summary>
	/// Rows per page. It is also the width of each request range, the number of RankChildCtr rows
	/// refreshRank2 walks, and the bound the paging handlers compare the page number against.
	/// </summary>
	public const uint uintRankItemsCountPerPage = 10;
    protected const uint _uintRankItemRankValueFontColorDefault = 0xEAEAAE;
    /// <summary>主背景</summary>
	public UITexture MainBg;
	public ToolCloakInfoTips ToolCloakInfoTip;
	public UILabel[] contentLabel;
	public RankChildCtr[] rankChild;
	public UIToggle BigToggle;
	public UIToggle SmallToggle;
	public UIScrollView ContentScroll;
	public Transform ContentScrollTrs;
	/// <summary>
	/// Count of rows actually filled by the last refreshRank2 call; the paging handlers refuse to
	/// move forward unless it reached 10, i.e. a full page.
	/// </summary>
	protected int CurrentPageCount = 0;
	
	public UILabel MyRank;
	public UILabel RankValue;
	public UILabel Tips;//右下角的简介
	public TitleShow _titleShow;
	
	public UIToggle TogglePvp;
    public UIToggle ToggleCross;
    public UIToggle[] CurrentToggles;
	NetSocket.Request.s2c_get_rank_info_res _rankData;// 排行榜信息
	/// <summary>
	/// Index into _arrRankTypes, not a rank type id. Values 5 and 8 send requests to other
	/// services, 2 passes career level to rows, and 6 leaves the own-rank label untouched.
	/// </summary>
	public uint _uintCurSelectedRankTypeIndex = 0;
	
	/// <summary>
	/// Career filter set by the group 309 toggles; 0 requests the unfiltered board, 1 to 4 are
	/// passed to get_rank_info_with_carr.
	/// </summary>
	private int _currCarrIndex = 0;
	protected uint StartIndex = 1;
	protected uint EndIndex = 10;
	
	// 当前请求的排行榜请求类型的页数
	protected uint _uintCurRankItemPageNum = 0;
	// 总排行榜请求类型的页数 = uintTotalRankItemsCount / uintRankItemsCountPerPage + 1
	protected uint _uintTotalRankItemPageNum = 0;
	// 当前水平滚动选项的页数
	protected uint _uintCurRankTypePageNum = 0;
	// 总水平选项对应的页数 = _arrRankTypes / iRankItemTypesCountPerPage + 1
	protected uint _uintTotalRankTypePageNum = 0;
	
	/// <summary>
	/// Rank type ids in registration order, each at most once; the position of a type here is what
	/// _uintCurSelectedRankTypeIndex selects.
	/// </summary>
	protected List<uint> _arrRankTypes = new List<uint>();
	protected bool _bIsRankItemsCreated = false;
	
	protected uint _uintCurSelectedRankItemIndex = 0;
	protected uint _uintDefaultSelectedRankItemIndex = 0;
	
	protected uint _uintDefaultSelectedRankTypeIndex = 0;
	
	/// <summary>
	/// Column attribute name to its rank_title, which holds a header builder and a per-row cell
	/// builder.
	/// </summary>
	protected Dictionary<string, rank_title> _objAllAttrToFuncMap = new Dictionary<string, rank_title>();
	/// <summary>
	/// Registration per rank type: its column list, its mode and which column is fed the rank value
	/// (rnkv).
	/// </summary>
	protected Dictionary<uint, rank_reg_data> _objAllRankRegData = new Dictionary<uint, rank_reg_data>();
	
	private Variant _mountData = null;
	
	private UIPanel CurrentPanel;
	/// <summary>
	/// Name of the selected left toggle; it must equal a toggle GameObject's name for ChangeToggle
	/// to select it and must be one of the names InitPanelByName knows to change the board.
	/// </summary>
	private string currentPage = "All";
	public bool _isFirstOpen = true;
	public UILabel PageUpLabel;
	public UILabel PageDownLabel;
	public float clipOffsetY = 0f;
	
	private bool _radioChange = true;
	private int charactorShowTypeCloak = 38;
	private int charactorShowTypeMedal = 33;
	/// <summary>
	/// Holds the reply last passed to refreshRank2, which row cell builders read from; it is
	/// replaced by null when an empty reply clears the rows.
	/// </summary>
	protected NetSocket.Request.s2c_get_rank_info_res _objTempRankData = new NetSocket.Request.s2c_get_rank_info_res();
	protected bool _bIsRankPanelFirstOpen = true;
	
	//================================================
	
	protected override void Start()
	{
		// Header labels for the columns every board shares. Label 4 is left for InitPanelByName
		// because its text depends on the selected board.
		contentLabel[0].text = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleIndexKey);
		contentLabel[1].text = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitlePlayerNameKey);
		contentLabel[2].text = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleCampNameKey);
		contentLabel[3].text = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleCarrNameKey);
		contentLabel[5].text = SystemManager.database.GetLanguagePark("ui_text","mdlg_market_18");
        contentLabel[6].text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_rank_3");
        contentLabel[7].text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_rank_4");
        contentLabel[8].text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_rank_5");
        contentLabel[9].text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_rank_6");
        contentLabel[10].text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_rank_7");
		// The clip-move handler is attached only when the panel reference is still unset, so it is
		// subscribed once for this component.
		if(CurrentPanel==null)
		{
			CurrentPanel = gameObject.GetComponent<UIPanel>();
			CurrentPanel.onClipMove+=OnClipMove;
		}
		Tips.text = SystemManager.database.GetLanguagePark("campawd", "rank_tips");
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		// The background texture loads asynchronously and is assigned only when a texture came
		// back; OnDisable unloads the same asset name.
		LuaHelper.LoadTexture("uibg2", (Texture2D tex) =>
		{
			if (tex != null)
				MainBg.mainTexture = tex;
		});
		StartIndex = 1;
		EndIndex = uintRankItemsCountPerPage;
		CheckToggleShow();
	}

	void CheckToggleShow()
	{
		for (int i = 0; i < CurrentToggles.Length;i++)
		{
			// Toggle i is governed by open-system entry (10, i+1), so the order of CurrentToggles
			// must follow that config. A toggle without a config entry keeps whatever active state
			// it already had.
			OpenSystemPageData openData = SystemManager.database.getOpenSystemPageDataById(10, i+1);
			if(openData!=null)
			{
				if((long)PlayerManager.characterInfo.level < openData.OpenLevel)
				{
					CurrentToggles[i].gameObject.SetActive(false);
				}
				else
				{
					CurrentToggles[i].gameObject.SetActive(true);
				}
			}

		}
	}
	protected override void OnDisable()
	{
		base.OnDisable();
		// Resetting the page name and career filter makes the next ShowPad start on the All board
		// with no career filter.
		currentPage = "All";
		_currCarrIndex = 0;
		LuaHelper.UnloadObject("uibg2", false);
	}
	
	/// <summary>获取当前选中的水平滚动项的索引</summary>
	public uint GetCurSelectedRankTypeIndex()
	{
		return _uintCurSelectedRankTypeIndex;
	}
	
	//================================================
	
	public void ClosePad()
	{
		this.ShowPad(false);
	}
	
	public void SetCurToggle(string type)
	{
		currentPage = type;
	}
	
	public string GetCurToggle() {
		return currentPage;
	}
	
	/// <summary>
	/// Selects whichever of three toggles has a name equal to currentPage; any other page name
	/// leaves all toggles as they are.
	/// </summary>
	public void ChangeToggle() {
				
		if (TogglePvp.name == currentPage)
		{
			TogglePvp.Set(true);	
		}
        else if (ToggleCross.name == currentPage) 
        {
            ToggleCross.Set(true);
        }
		else if (BigToggle.name == currentPage)
		{
			BigToggle.Set(true);	
		}
		
	}
	
	public void LeftOptionValueChanged() {
		// Handles both selection and deselection within group 308. Reselecting the page already
		// shown only plays the sound and does not requery.
		if (UIToggle.current.value && UIToggle.current.group == 308) {
			
			if (currentPage != UIToggle.current.name) {			
				currentPage = UIToggle.current.name;
				InitPanelByName(currentPage);
			}
			// The selected toggle hides its own sprite; deselecting shows it again, so exactly the
			// toggles not selected keep their background.
			UIToggle.current.GetComponent<UISprite>().enabled = false;
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
		} else {
			UIToggle.current.GetComponent<UISprite>().enabled = true;
		}
	}
	
	void InitPanelByName(string name) {
		// Each board name maps to a fixed index into _arrRankTypes, matching _regRankType order:
		// All 0 (type 30), Cloak 1 (38), Level 2 (10), WuXun 3 (33), Nine 4 (25), Pvp 5 (2), Marry
		// 6 (32), AdCover 7 (39), CrossService 8 (3). An unknown name keeps the previous index and
		// header but still requeries.
		if (name == "All") {
			contentLabel[4].text = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleFightKey);
			contentLabel[5].text = SystemManager.database.GetLanguagePark("ui_text","mdlg_market_18");
			_uintCurSelectedRankTypeIndex = 0;
		} else if (name == "Cloak") {
			_uintCurSelectedRankTypeIndex = 1;
            contentLabel[4].text = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleCloakKey);
            contentLabel[5].text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_market_18");
		} else if (name == "Level") {
			_uintCurSelectedRankTypeIndex = 2;
			contentLabel[4].text = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, "10");
			contentLabel[5].text = SystemManager.database.GetLanguagePark("ui_text","mdlg_market_18");
		} else if (name == "WuXun") {
			_uintCurSelectedRankTypeIndex = 3;
			contentLabel[4].text = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, "33");
			contentLabel[5].text = SystemManager.database.GetLanguagePark("ui_text","mdlg_market_18");
		} else if (name == "Nine")
        {
			_uintCurSelectedRankTypeIndex = 4;
			contentLabel[4].text = SystemManager.database.GetLanguagePark("uitips",strRankTitleNameChallenge);
			contentLabel[5].text = SystemManager.database.GetLanguagePark("ui_text","mdlg_market_18");
        }
		else if (name == "Marry")
		{
			_uintCurSelectedRankTypeIndex = 6;
			contentLabel[4].text = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, "10");
			contentLabel[5].text = SystemManager.database.GetLanguagePark("ui_text","mdlg_market_18");
		}else if (name == "Pvp") {
			_uintCurSelectedRankTypeIndex = 5;
			contentLabel[4].text = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, "rankTitlePower");
			contentLabel[5].text = SystemManager.database.GetLanguagePark("ui_text","mdlg_market_18");
		}
        else if (name == "AdCover")
        {
            _uintCurSelectedRankTypeIndex = 7;
            contentLabel[4].text = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, "39");
            contentLabel[5].text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_market_18");
        }
        else if (name == "CrossService")
        {
            _uintCurSelectedRankTypeIndex = 8;
            contentLabel[4].text = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, "3");
            contentLabel[5].text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_market_18");
        }
		// Switching boards always goes back to page 1 before requesting, so a page number from
		// another board never carries over.
		_uintCurRankItemPageNum = 1;
		_queryRankInfo();
	}
	
	//================================================
	
	public void SelectOptionChanged() {
		// Only a toggle in group 309 turning on reacts; an unrecognised name keeps the previous
		// career filter but still resets to page 1 and requeries.
		if (UIToggle.current.value && UIToggle.current.group == 309) {
			if (UIToggle.current.name == "All") {
				_currCarrIndex = 0;
			} else if (UIToggle.current.name == "Knife") {
				_currCarrIndex = 1;
			} else if (UIToggle.current.name == "Sword") {
				_currCarrIndex = 2;
			} else if (UIToggle.current.name == "Gun") {
				_currCarrIndex = 3;
			} else if (UIToggle.current.name == "Doctor") {
				_currCarrIndex = 4;
			}
			_uintCurRankItemPageNum = 1;
			_queryRankInfo();
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
		}
	}
		
	//================================================
	
	public override void ShowPad(bool isShow)
	{
		// Showing the pad rebuilds the board from currentPage each time; hiding only passes
		// through to the base class.
		base.ShowPad(isShow);
		
		if (isShow)
		{
			// The formatter map and type registrations are built once, before InitPanelByName,
			// because _queryRankInfo returns early while _arrRankTypes is still empty.
			if(_isFirstOpen)
			{
				_isFirstOpen = false;
				_initRegFuncConf();
				_addRankTypeToRankTypeArr();
			}
			if (currentPage != string.Empty) {
				InitPanelByName(currentPage);
			}
			// SmallToggle is forced on at every show, then the left toggle matching currentPage is
			// selected.
			SmallToggle.Set(true);
			ChangeToggle();
			funcRankPanelOnOpen();
				
		}
	}
	
	//================================================
	
	public uint uintDefaultSelectedRankItemIndex
	{
		get
		{
			return _uintDefaultSelectedRankItemIndex;
		}
	}
	
	public uint uintDefaultSelectedRankTypeIndex
	{
		get
		{
			return _uintDefaultSelectedRankTypeIndex;
		}
	}
	
	//================================================
	
	protected void _regNewRankType(rank_reg_data objRegData)
	{
		// Rejects type 0 and an empty column list; nothing is recorded for a rejected
		// registration.
		if (objRegData.type == 0) {
			return;
		}
		
		uint uiType = objRegData.type;
		
		if (objRegData.attrNames.Length == 0) {
			return;
		}
		
		string[] arrNames = objRegData.attrNames;
		if (arrNames == null)
		{
			return;
		}
		
		// A mode above the -9999999 sentinel is kept as given. Otherwise it is derived from the
		// column count and written back into the registration, and a negative result drops the
		// type.
		int iMode = -9999999;
		if (objRegData.mode > -9999999)	{
			iMode = objRegData.mode;
		} else {
			iMode = iGetModeByTitleArr(arrNames);
			if (iMode < 0)
			{
				return;
			}
			objRegData.mode = iMode;
		}
		
		if ( iMode < 0 )
		{
			return;
		}
		
		// A rnkvIndex of 0 means "use the last column". With the five columns every registration
		// passes, rnkvIndex becomes 4, so only the fifth cell builder receives the rank-value
		// flag.
		if ( objRegData.rnkvIndex == 0 )
		{
			objRegData.rnkvIndex = (uint)(arrNames.Length - 1);
		}
		
		// Registering the same type again replaces its data but keeps its original position in
		// _arrRankTypes, so board indices stay stable.
		_objAllRankRegData[uiType] = objRegData;
		
		if (_arrRankTypes.IndexOf(uiType) == -1)
		{
			_arrRankTypes.Add(uiType);
		}
	}
	
	//================================================
	protected int iGetModeByTitleArr(string[] arr)
	{
		// Five columns give mode 2, six give mode 1, and any other count gives -1, which makes
		// _regNewRankType skip the type.
		int iResult = -1;
		int iCount = arr.Length;
		switch (iCount)
		{
		case 5:
			iResult = 2;
			break;
		case 6:
			iResult = 1;
			break;
		}
		return iResult;
	}
	
	//================================================
	
	protected void _addRankTypeToRankTypeArr()
	{		
		_regRankType();
	}
	//================================================
	protected void _regRankType()
	{
		//蠢萌2图攻防
		_regNewRankType(get_rank_reg_data(30, new string[] { strRankTitleNameIndex, strRankTitleNamePlayerName, strRankTitleNameCamp, strRankTitleNameCarr, strRankTitleNameFight }));
        //时装排行
        _regNewRankType(get_rank_reg_data(38, new string[] { strRankTitleNameIndex, strRankTitleNamePlayerName, strRankTitleNameCamp, strRankTitleNameCarr, strRankTitleNameCloakcbp }));
		//等级排行
		_regNewRankType(get_rank_reg_data(10, new string[] { strRankTitleNameIndex, strRankTitleNamePlayerName, strRankTitleNameCamp, strRankTitleNameCarr, strRankTitleNamePlayerLvl }));
		//爵位
		_regNewRankType(get_rank_reg_data(33, new string[] { strRankTitleNameIndex, strRankTitleNamePlayerName, strRankTitleNameCamp, strRankTitleNameCarr, strRankTitleNameNobility }));
		//排位赛
		_regNewRankType(get_rank_reg_data(25, new string[] { strRankTitleNameIndex, strRankTitleNamePlayerName, strRankTitleNameCamp, strRankTitleNameCarr, strRankTitleNameChallenge }));
        //战力排行(战力er)
        _regNewRankType(get_rank_reg_data(2, new string[] { strRankTitleNameIndex, strRankTitleNamePlayerName, strRankTitleNameCamp, strRankTitleNameCarr, strRankTitleNameFight }));
        //情侣排行
        _regNewRankType(get_rank_reg_data(32, new string[] { strRankTitleNameIndex, strRankTitleNamePlayerName, strRankTitleNameCamp, strRankTitleNameCarr, strRankTitleNameMarry }));
        //领主护盾
        _regNewRankType(get_rank_reg_data(39, new string[] { strRankTitleNameIndex, strRankTitleNamePlayerName, strRankTitleNameCamp, strRankTitleNameCarr, strRankTitleNameShield }));

        // Registered ninth, so type 3 sits at index 8, the index CrossService selects and
        // _queryRankInfo sends to GetWeekArenaList. Inserting or removing a registration above
        // shifts every later index and breaks the mapping in InitPanelByName.
        _regNewRankType(get_rank_reg_data(3, new string[] { strRankTitleNameIndex, strRankTitleNamePlayerName, strRankTitleNameCamp, strRankTitleNameCarr, strRankTitleNameWeekArena }));

	}
	//================================================
	protected rank_reg_data get_rank_reg_data(uint type, string[] attrNames)
	{
		// Only type and attrNames are set; mode and rnkvIndex keep the rank_reg_data defaults and
		// are resolved by _regNewRankType.
		rank_reg_data res = new rank_reg_data();
		res.type = type;
		res.attrNames = attrNames;
		return res;
	}

	
	//================================================
	protected void _initRegFuncConf()
	{
		// Must run before any rows are built: refreshRank2 and refreshMyInfo skip any column whose
		// name is not in this map. Each entry pairs a header builder with a cell builder called as
		// (reply, row, isRankValueColumn).
		_regAttrToFuncMap(strRankTitleNameIndex, new _titleIndexDataObj(_objGetRankTitleIndexDataObj), new _rankIndexDataObj(_objGetRankIndexDataObj));
		_regAttrToFuncMap(strRankTitleNamePlayerName, new _titleIndexDataObj(_objGetRankTitlePlayerNameDataObj), new _rankIndexDataObj(_objGetRankPlayerNameDataObj));
		_regAttrToFuncMap(strRankTitleNameCarr, new _titleIndexDataObj(_objGetRankTitleCarrDataObj), new _rankIndexDataObj(_objGetRankCarrDataObj));
		_regAttrToFuncMap(strRankTitleNameCamp, new _titleIndexDataObj(_objGetRankTitleCampDataObj), new _rankIndexDataObj(_objGetCampDataObj));
		_regAttrToFuncMap(strRankTitleNamePlayerLvl, new _titleIndexDataObj(_objGetRankTitleLevelDataObj), new _rankIndexDataObj(_objGetRankLevelDataObj));
        _regAttrToFuncMap(strRankTitleNameCloakcbp, new _titleIndexDataObj(_objGetRankTitleCloakDataObj), new _rankIndexDataObj(_objGetRankCloakDataObj));
		_regAttrToFuncMap(strRankTitleNameRide, new _titleIndexDataObj(_objGetRankTitleRideDataObj), new _rankIndexDataObj(_objGetRankRideDataObj));
		_regAttrToFuncMap(strRankTitleNameWing, new _titleIndexDataObj(_objGetRankTitleWingDataObj), new _rankIndexDataObj(_objGetRankWingDataObj));
		_regAttrToFuncMap(strRankTitleNameNobility, new _titleIndexDataObj(_objGetRankTitleNobilityDataObj), new _rankIndexDataObj(_objGetRankNobilityDataObj));
		_regAttrToFuncMap(strRankTitleNameClan, new _titleIndexDataObj(_objGetRankTitleClanDataObj), new _rankIndexDataObj(_objGetRankClanDataObj));
		_regAttrToFuncMap(strRankTitleNameWealth, new _titleIndexDataObj(_objGetRankTitleWealthDataObj), new _rankIndexDataObj(_objGetRankWealthDataObj));
		_regAttrToFuncMap(strRankTitleNameAchieve, new _titleIndexDataObj(_objGetRankTitleAchieveDataObj), new _rankIndexDataObj(_objGetRankAchieveDataObj));
		_regAttrToFuncMap(strRankTitleNamePet, new _titleIndexDataObj(_objGetRankTitlePetDataObj), new _rankIndexDataObj(_objGetRankPetDataObj));
		_regAttrToFuncMap(strRankTitleNameChallenge, new _titleIndexDataObj(_objGetRankTitleChallengeDataObj), new _rankIndexDataObj(_objGetRankChallengeDataObj));
		_regAttrToFuncMap(strRankTitleNameFight, new _titleIndexDataObj(_objGetRankTitleFightDataObj), new _rankIndexDataObj(_objGetRankFightDataObj));
		_regAttrToFuncMap(strRankTitleNameForge, new _titleIndexDataObj(_objGetRankTitleForgeDataObj), new _rankIndexDataObj(_objGetRankForgeDataObj));
        _regAttrToFuncMap(strRankTitleNameShield, new _titleIndexDataObj(_objGetRankTitleShieldDataObj), new _rankIndexDataObj(_objGetRankShieldDataObj));
        _regAttrToFuncMap(strRankTitleNameWeekArena, new _titleIndexDataObj(_objGetRankTitleWeekArenaDataObj), new _rankIndexDataObj(_objGetRankWeekArenaDataObj));
        _regAttrToFuncMap(strRankTitleNameMarry, new _titleIndexDataObj(_objGetRankTitleMarryDataObj), new _rankIndexDataObj(_objGetRankMarryDataObj));
	}
	//================================================
	
	protected void _regAttrToFuncMap (string attrName, _titleIndexDataObj titleFunc, _rankIndexDataObj valueFunc)
	{
		rank_title objTitle = new rank_title();
		objTitle.attrName = attrName;
		objTitle.titleFuncAttr = titleFunc;
		objTitle.valueFuncAttr = valueFunc;
		// A later registration with the same attribute name replaces the earlier one.
		this._objAllAttrToFuncMap [attrName] = objTitle;
	}
	
	// 排行榜配置结束
	//================================================	
	private Variant _objGetRankTitleIndexDataObj()
	{
		// Header builders all read one language key and wrap the text via _objGetRankTitleDataObj
		// into a { text } Variant with no colour.
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleIndexKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	
	protected Variant _objGetRankTitlePlayerNameDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitlePlayerNameKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	
	protected Variant _objGetRankTitleCarrDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleCarrNameKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	
	
	protected Variant _objGetRankTitleCampDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleCampNameKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	
	protected Variant _objGetRankTitleClanDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleClanKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	
	protected Variant _objGetRankTitleLevelDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleLevelKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
    protected Variant _objGetRankTitleCloakDataObj()
    {
        string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleCloakKey);
        return _objGetRankTitleDataObj(strTitleName);
    }
	
	protected Variant _objGetRankTitleWealthDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleWealthKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	
	protected Variant _objGetRankTitleAchieveDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleAchieveKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	protected Variant _objGetRankTitleNobilityDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleNobilityKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	
	protected Variant _objGetRankTitlePetDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitlePetKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	
	protected Variant _objGetRankTitleRideDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleRideKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	
	protected Variant _objGetRankTitleWingDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleWingKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	
	protected Variant _objGetRankTitleChallengeDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleChallengeKey);
		return _objGetRankTitleDataObj(strTitleName);
	}

	protected Variant _objGetRankTitleFightDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleFightKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	
	protected Variant _objGetRankTitleForgeDataObj ()
	{
		string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleForgeKey);
		return _objGetRankTitleDataObj(strTitleName);
	}
	
	protected Variant _objGetRankTitleDataObj(string strTitleName)
	{
		return _objMakeRankTextDataObj(strTitleName);
	}
    protected Variant _objGetRankTitleShieldDataObj()
    {
        string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleShield);
        return _objGetRankTitleDataObj(strTitleName);
    }
    protected Variant _objGetRankTitleWeekArenaDataObj()
    {
        string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangRankTitleWeekArena);
        return _objGetRankTitleDataObj(strTitleName);
    }
    protected Variant _objGetRankTitleMarryDataObj()
    {
        // This header uses the column name itself as its language key in the rank_panel group.
        string strTitleName = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strRankTitleNameMarry);
        return _objGetRankTitleDataObj(strTitleName);
    }
	
	// 显示名次的方法
	protected Variant _objGetRankIndexDataObj(s2c_get_rank_info_res objRankData, int iIndex, 
	                                                 bool bIsRnkv = false)
	{
		// Yields null when the row is missing or when used as the rank-value column. Otherwise the
		// shown rank is begin_idx + row + 1: begin_idx 20 and row 3 show 24.
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			if (!bIsRnkv) {
				int iRealRankIndex = _iGetRankIndexByStartAndIndex( (int)objRankData.begin_idx, iIndex);
				obj = _objMakeRankTextDataObj(iRealRankIndex.ToString());
			}
		}
		return obj;
	}
	
	protected Variant _objGetRankPlayerNameDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                                bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		// A missing row returns null early, so the cid assignment below only runs for an existing
		// row.
		if (objItem == null) {
			return null;
		}
		// The name is closed with the NGUI colour-end tag, and a non-empty url is prepended, so
		// the url text can open a style that the tag then ends.
		string name = objItem.name + "[-]";
        if (!string.IsNullOrEmpty(objItem.url))
	    {
		    name =  objItem.url + name;
	    }
		if (objItem != null)
		{
			if (!bIsRnkv) {
				obj = _objMakeRankTextDataObj(name, "");
			}
		}
		
		obj["cid"] = objItem.cid;//顺便将cid 放进去，用于点击名字触发事件的时候判断是否为mon
		return obj;
	}
	
	protected Variant _objGetRankCarrDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                          bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			// Career, career level and camp are read only when this is not the rank-value column;
			// the colour comes from the career config entry if it has a color key.
			int iCarr = -9999999;
			int iCarrlvl = -9999999;
			int iCamp = -9999999;
			if (!bIsRnkv) {
				iCarr = objItem.carr;
				iCarrlvl = objItem.carrlvl;
				iCamp = objItem.camp;
			}
			string carrName = string.Empty;
			string iColor = string.Empty;
			
			Variant obj2 = LoadConfigManager.clientGeneralConfig.getPlayerCarrStruct((uint)iCarr, (uint)iCarrlvl);
			// The career label key combines camp, career and career level, e.g. camp 1, career 2,
			// level 3 gives carr_1_2_3 in the carr language group.
			carrName = SystemManager.database.GetLanguagePark(pad_rank.strRankTitleNameCarr, "carr_" + iCamp + "_" + iCarr + "_" + iCarrlvl);
			if (obj2 != null) {
				if (obj2.ContainsKey("color")) {
					iColor = obj2["color"]._str;
				}
			}
			obj = _objMakeRankTextDataObj(carrName, iColor);
		}
		return obj;
	}
	
	protected Variant _objGetCampDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                      bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			// The camp cell shows the raw camp number as text, with no lookup.
			string iCamp = objItem.camp.ToString();
			
			obj = _objMakeRankTextDataObj(iCamp);
		}
		return obj;
	}
	
	protected Variant _objGetRankClanDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                         bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			int clanID = -9999999;
			
			if (clanID > 0) {
				
				obj = _objMakeRankTextDataObj(clanID.ToString(), "[00FF00]");
			} else {
				obj = _objMakeRankTextDataObj(clanID.ToString());
			}
		}
		return obj;
	}
	
	protected Variant _objGetRankLevelDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                           bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			// As the rank-value column this shows rnkv, otherwise the row's level; zero or less
			// gives an empty cell.
			int iLevel = -9999999;
			if (bIsRnkv) {
				iLevel = (int)objItem.rnkv;
			} else {
				iLevel = objItem.level;
			}
			
			if (iLevel > 0) {
				obj = _objMakeRankTextDataObj(iLevel.ToString());
			} else {
				obj = _objMakeRankTextDataObj(null);
			}
		}
		return obj;
	}

    protected Variant _objGetRankCloakDataObj(s2c_get_rank_info_res objRankData, int iIndex,
                                              bool bIsRnkv = false)
    {
        Variant obj = null;
        msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
        if (objItem != null)
        {
            // Only the rank-value column shows a number; any other use keeps the sentinel and
            // gives an empty cell. Zero is shown as 0.
            int iLevel = -9999999;
            if (bIsRnkv)
            {
                iLevel = (int)objItem.rnkv;
            }

            if (iLevel >= 0)
            {
                obj = _objMakeRankTextDataObj(iLevel.ToString());
            }
            else
            {
                obj = _objMakeRankTextDataObj(null);
            }
        }
        return obj;
    }

	
	
	protected Variant _objGetRankWealthDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                           bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			// Shows rnkv as the rank-value column and gold otherwise; zero is shown, negative
			// values give an empty cell.
			int wealth = -9999999;
			if (bIsRnkv) {
				wealth = (int)objItem.rnkv;
			} else {
				wealth = objItem.gold;
			}
			
			if (wealth >= 0) {
				obj = _objMakeRankTextDataObj(wealth.ToString());
			} else {
				obj = _objMakeRankTextDataObj(null);
			}
		}
		return obj;
	}
	
	protected Variant _objGetRankAchieveDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                            bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			// Only the rank-value column gets a value, and zero or less gives an empty cell.
			int iAchieveLevel = -9999999;
			if (bIsRnkv) {
				iAchieveLevel = (int)objItem.rnkv;
			}
			
			if (iAchieveLevel > 0) {
				obj = _objMakeRankTextDataObj(iAchieveLevel.ToString());
			} else {
				obj = _objMakeRankTextDataObj(null);
			}
		}
		return obj;
	}
	
	protected Variant _objGetRankNobilityDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                              bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			// The nobility level comes from rnkv in the rank-value column. A name and format
			// colour are taken from the level config only when the config is found and the level
			// is above 0; otherwise the none text from nobility_str is shown.
			int iNobilityID = -9999999;
			if (bIsRnkv) {
				iNobilityID = (int)objItem.rnkv;
			}
			
			Variant obj2 = UIUtility.GetNameByLvl((uint)iNobilityID, (uint)objItem.camp);
			string iNobilityName = string.Empty;
			string iColor = string.Empty;
			if (obj2 != null && iNobilityID > 0) {
				if (obj2.ContainsKey(strRankTitleNamePlayerName)) {
					iNobilityName = obj2[strRankTitleNamePlayerName]._str;
				}
				if (obj2.ContainsKey("fmt")) {
					iColor = obj2["fmt"]._str;
				}
			} else {
				iNobilityName = SystemManager.database.GetLanguagePark("nobility_str", "none");//爵位暂无
			}
			obj = _objMakeRankTextDataObj(iNobilityName);
			//用于在富文本的时候改字体颜色
			if(!string.IsNullOrEmpty(iColor))
			{
				// The colour is attached after building, so an empty fmt leaves the cell with no
				// fontcolor key.
				obj["fontcolor"] = iColor;
			}
		}
		return obj;
	}
	
	protected Variant _objGetRankPetDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                        bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			int iPetID = -9999999;
			if (bIsRnkv) {
				// This cell reads the template id tpid rather than rnkv and shows it as a number;
				// zero or less gives an empty cell.
				iPetID = objItem.tpid;
			}
			if (iPetID > 0) {
				obj = _objMakeRankTextDataObj(iPetID.ToString());
			} else {
				obj = _objMakeRankTextDataObj(null);
			}
		}
		return obj;
	}
	
	protected Variant _objGetRankRideDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                         bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			int iRideLevel = -9999999;
			if (bIsRnkv) {
				iRideLevel = (int)objItem.rnkv;
			}
			
			if (iRideLevel >= 0) {
				
				// The mount config is fetched once and cached in _mountData for every later row.
				if(_mountData==null) _mountData = LoadConfigManager.svrGeneralConfig.getMountCulSConf();
				string strRide = SystemManager.database.GetLanguagePark("mdlg_chainfo", "ridelvl");
				int iRideLine = iRideLevel / _mountData["qual_section"]._int;
				int iRideStar = iRideLevel % _mountData["qual_section"]._int;
				if (iRideLevel > 0 && iRideStar == 0) {
					if (iRideLine > 0) {
						iRideLine--;
					}
					iRideStar = _mountData["qual_section"]._int;
				}
				// The ridelvl format string receives the line then the star as its two arguments.
				strRide = DebugTrace.Printf(strRide, new string[]{iRideLine.ToString(), iRideStar.ToString()});
				
				obj = _objMakeRankTextDataObj(strRide);
			} else {
				obj = _objMakeRankTextDataObj(null);
			}
		}
		return obj;
	}
	
	protected Variant _objGetRankWingDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                         bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			int iWingID = -9999999;
			if (bIsRnkv) {
				// Uses tpid as an item id and shows that item's name from the itemname group; zero
				// or less gives an empty cell.
				iWingID = objItem.tpid;
			}
			if (iWingID > 0) {
				
				string strWing = SystemManager.database.GetLanguagePark("itemname", iWingID.ToString());
				
				obj = _objMakeRankTextDataObj(strWing);
			} else {
				obj = _objMakeRankTextDataObj(null);
			}
		}
		return obj;
	}
	
    protected Variant _objGetRankShieldDataObj(s2c_get_rank_info_res objRankData, int iIndex,
                                               bool bIsRnkv = false)
    {
        Variant obj = null;
        msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
        if (objItem != null)
        {
            int iWarShieldLine = -9999999;
            if (bIsRnkv)
            {
                iWarShieldLine = (int)objItem.rnkv;
            }

            if (iWarShieldLine >= 0)
            {
                // rnkv is split into hundreds and remainder, and the two numbers are concatenated
                // into the key: rnkv 305 gives 3 and 5, so the key is shieldRank_35.
                uint multiple = objItem.rnkv / 100;
                uint modulo = objItem.rnkv - multiple * 100;
                obj = _objGetRankValueDataObj(SystemManager.database.GetLanguagePark(strRankTitleNameShield, "shieldRank_" + multiple + modulo));
            }
            else 
            {
                obj = _objGetRankValueDataObj(null);
            }
        }
        return obj;
    }

    protected Variant _objGetRankWeekArenaDataObj(s2c_get_rank_info_res objRankData, int iIndex,
                                              bool bIsRnkv = false)
    {
        Variant obj = null;
        msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
        if (objItem != null)
        {
            int iPoint = -9999999;
            if (bIsRnkv)
            {
                iPoint = (int)objItem.rnkv;
            }

            if (iPoint >= 0)
            {
                obj = _objGetRankValueDataObj(iPoint.ToString());
            }
            else
            {
                obj = _objGetRankValueDataObj(null);
            }
        }
        return obj;
    }

    protected Variant _objGetRankMarryDataObj(s2c_get_rank_info_res objRankData, int iIndex,
                                  bool bIsRnkv = false)
    {
        Variant obj = null;
        msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
        if (objItem != null)
        {
            // Starts at 0 rather than the sentinel, so outside the rank-value column the lookup
            // still runs with key marryRank_0; rnkv 3 looks up marryRank_3.
            int iPoint = 0;
            if (bIsRnkv)
            {
                iPoint = (int)objItem.rnkv;
            }
            if (iPoint >= 0)
            {
                obj = _objGetRankValueDataObj(SystemManager.database.GetLanguagePark(strRankTitleNameMarry, "marryRank_" + iPoint));
            }
            else
            {
                obj = _objGetRankValueDataObj(null);
            }
        }
        return obj;
    }

    /// <summary>
    /// Shared wrapper for rank-value texts; a null text becomes an empty cell.
    /// </summary>
    protected Variant _objGetRankValueDataObj(string strRankValue)
    {
        Variant obj = _objMakeRankTextDataObj(strRankValue);
        return obj;
    }
	
	protected Variant _objGetRankChallengeDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                              bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			int iFloorLevel = -9999999;
			if (bIsRnkv) {
				iFloorLevel = (int)objItem.rnkv;
			}
			
			if (iFloorLevel >= 0)
			{				
				// The tower config lookup only seeds floor2; for stages past the first, the floor
				// is recomputed from rnkv.
				Variant obj2 = LoadConfigManager.clientGeneralConfig.GetTowerLvlMis(iFloorLevel);
				string strFloor = SystemManager.database.GetLanguagePark("script_activity", "floor");
				int floor2 = 0;
				if (obj2 != null) {
					floor2 = obj2["id"]._int;
				}
				
				int ceng = -9999999;
				bool zheng = false;
				// rnkv minus 1000 is split into stages of 18 floors. rnkv 1040: 40 / 18 = 2
				// remainder 4, so stage 3, floor 4. rnkv 1036: remainder 0, so stage 2 and floor
				// 18.
				int temp1 = (int)(objItem.rnkv - 1000) / 18;
				if ((objItem.rnkv - 1000) % 18 != 0) {
					zheng = true;
				}
				if (temp1 < 1) {
					ceng = 1;
				} else if (!zheng) {
					ceng = temp1;
				} else if (zheng) {
					ceng = temp1 + 1;
				}
				if (ceng > 1) {
					floor2 = (int)(objItem.rnkv - 1000) % 18;
				}
				// In stage 1 the floor is rnkv minus 1000 (rnkv 1010 shows floor 10) unless the
				// config id was 0, which shows 18.
				if (floor2 == 0) {
					floor2 = 18;
				} else if (ceng == 1) {
					floor2 = (int)objItem.rnkv - 1000;
				}
				// The floor format string receives the stage then the floor as its two arguments.
				strFloor = DebugTrace.Printf(strFloor, new string[]{ceng.ToString(), floor2.ToString()});
				obj = _objMakeRankTextDataObj(strFloor);

			} else {
				obj = _objMakeRankTextDataObj(null);
			}
		}
		return obj;
	}
	
	protected Variant _objGetRankFightDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                          bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			// Only the rank-value column gets the value; zero is shown, the untouched sentinel
			// gives an empty cell.
			int iFight = -9999999;
			if (bIsRnkv) {
				iFight = (int)objItem.rnkv;
			}
			if (iFight >= 0) {
				obj = _objMakeRankTextDataObj(iFight.ToString());
			} else {
				obj = _objMakeRankTextDataObj(null);
			}
		}
		return obj;
	}
	
	protected Variant _objGetRankForgeDataObj (s2c_get_rank_info_res objRankData, int iIndex, 
	                                          bool bIsRnkv = false)
	{
		Variant obj = null;
		msg_rank_info objItem = _objGetRankItemDataByIndexAndRankData(objRankData, iIndex);
		if (objItem != null)
		{
			// Same rule as the fight cell: rnkv in the rank-value column, empty cell otherwise.
			int iForgeLevel = -9999999;
			if (bIsRnkv) {
				iForgeLevel = (int)objItem.rnkv;
			}
			
			if (iForgeLevel >= 0) {
				obj = _objMakeRankTextDataObj(iForgeLevel.ToString());
			} else {
				obj = _objMakeRankTextDataObj(null);
			}
		}
		return obj;
	}
	// 水平选项数据展示结束，下面是返回单个对象创建参数结构体
	//================================================
	protected int _iGetRankIndexByStartAndIndex(int iStart, int iIndex)
	{
		// Converts a zero-based row in a page to a one-based overall rank: start 0, row 0 gives 1;
		// a negative row gives -1.
		int iResult = -1;
		if (iIndex < 0) {
			return iResult;
		}
		iResult = iStart + iIndex + 1;
		return iResult;
	}
	
	//================================================
	protected msg_rank_info _objGetRankItemDataByIndexAndRankData(s2c_get_rank_info_res objRankData, int iIndex)
	{
		// A row past the end or a null list yields null, which every cell builder turns into a
		// null cell or an early return.
		msg_rank_info objResult = null;
		List<msg_rank_info> objRankList = objRankData.infos;
		if (objRankList != null 
		    && iIndex < objRankList.Count)
		{
			objResult = objRankList[iIndex];
		}
		return objResult;
	}
	
	//================================================
	protected Variant _objMakeRankTextDataObj(string strText, string iColor="")
	{
		// Every cell Variant has a text key, empty for null input, and a fontcolor key only when a
		// non-empty colour was given.
		Variant obj = new Variant();
		if (strText != null)
		{
			obj["text"] = strText;
		}
		else
		{
			obj["text"] = string.Empty;
		}
        if (!string.IsNullOrEmpty(iColor))
        {
            obj["fontcolor"] = iColor;
        }
		return obj;
	}
	
	//============================================================
	public void funcRankPanelOnOpen()
	{		
		// Called on every show after InitPanelByName, it resets both page counters to 1 and
		// restores the default row selection.
		_uintCurRankTypePageNum = 1;
		_uintCurRankItemPageNum = 1;
		_uintCurSelectedRankItemIndex = uintDefaultSelectedRankItemIndex;
		
		if (_bIsRankPanelFirstOpen) {
			string strTipText = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangNoRankKey);
			_bIsRankPanelFirstOpen = false;
		}
	}
	//================================================
	
	//================================================
	protected void _refreshRankPanelRankType()
	{
	}
	
	//================================================
	protected void _queryRankInfo()
	{		
		// Guards against requesting before registrations exist or for an index beyond the
		// registered types.
		if (_uintCurSelectedRankTypeIndex >= _arrRankTypes.Count)
		{
			return;	
		}
		
		// Index 5 requests the player's own entry and the page range from the ladder service
		// instead of the rank service; the replies go through that service's handlers.
		if (_uintCurSelectedRankTypeIndex == 5)
        {
            GameDataManager.rankData.GetOleraneSelfInfo();
            GameDataManager.rankData.GetOleraneInfo(_arrRankTypes[(int)_uintCurSelectedRankTypeIndex], _iGetRankCurBegin(), uintRankItemsCountPerPage + _iGetRankCurBegin());
		}
        else if (_uintCurSelectedRankTypeIndex == 8)
        {
            // Index 8 asks for weekly arena entries with an end of begin + 10, using the literal
            // 10 rather than the page size constant.
            GameDataManager.arenaData.GetWeekArenaList(0, (int)_iGetRankCurBegin(), 10 + (int)_iGetRankCurBegin());
        }
        else
        {
            // All other boards send the begin and end of the current page, with the career filter
            // only when one is chosen.
            if (_currCarrIndex != 0)
		    {
				GameDataManager.rankData.get_rank_info_with_carr(_arrRankTypes[(int)_uintCurSelectedRankTypeIndex], _iGetRankCurBegin(), uintRankItemsCountPerPage+_iGetRankCurBegin(), (uint)_currCarrIndex);	
		    }
		    else
		    {
				GameDataManager.rankData.get_rank_info_by_tp(_arrRankTypes[(int)_uintCurSelectedRankTypeIndex], _iGetRankCurBegin(), uintRankItemsCountPerPage+_iGetRankCurBegin());	
				
		    }
        }
		
	}
	
	//================================================
	protected uint _iGetRankCurBegin()
	{
		// Page 1 starts at 0 and page 3 at 20; a request then spans begin to begin + 10.
		return (_uintCurRankItemPageNum-1) * uintRankItemsCountPerPage;
	}
	
	//================================================
	public void refreshRank(s2c_get_rank_info_res  rankData)
	{
		// A null reply changes nothing and leaves the previous rows and stored reply in place.
		if (rankData == null)
			return;
		
		this._rankData = rankData;
		
		// A reply holding only the player's own entry is treated as the own-rank reply, not as a
		// page of the board.
		if (rankData.infos.Count == 1 && rankData.infos[0].cid == PlayerManager.characterInfo.cid) 
		{
			refreshMyInfo (rankData);
		} 
		else if (rankData.infos.Count >= 1) 
		{
			refreshRank2 (rankData);
			// Rows are refreshed first; own-rank handling only continues when the reply's type
			// matches the selected board.
			if (rankData.rnk_tp != _arrRankTypes[(int)_uintCurSelectedRankTypeIndex]) return;
			
			// The own row is rebuilt from local character data with the server's self index; 0
			// means the player is not ranked.
			if (rankData.self_idx > 0) 
			{
				refreshMyInfo (getSelfData (rankData.rnk_tp, (uint)rankData.self_idx));
			} else 
			{
				refreshMyInfo (getSelfData (rankData.rnk_tp, 0));
			}
			
		} 
		else 
		{
			// An empty reply is passed on as null, which blanks every row.
			refreshRank2(null);
		}
		
	}
	
	//================================================
	public void refreshMyInfo(s2c_get_rank_info_res data)
	{
		// Uses the same registration as the board rows, so the own row has the same columns and
		// rank-value column as the list.
		uint uiRankType = _arrRankTypes[(int)_uintCurSelectedRankTypeIndex];
		int iRnkvIndex = 0;
		if (!_objAllRankRegData.ContainsKey(uiRankType))
		{
			return;
		}
		rank_reg_data objRegData = _objAllRankRegData[uiRankType];
		if (objRegData.rnkvIndex > 0) {
			iRnkvIndex = (int)objRegData.rnkvIndex;
		} else {
			iRnkvIndex = -1;
		}
		int iMode = objRegData.mode;
		string[] arrTitle = objRegData.attrNames;
		Variant arrResult = new Variant();
		
		// With no data or self index 0 the result holds a single no-rank tip instead of cells.
		if (data == null || data.self_idx == 0)
		{
			string strTipText = SystemManager.database.GetLanguagePark(LANG_CONF_GROUP_NAME, strLangNoRankKey);
			Variant objTip = APP.createGroup(new object[]{"text", strTipText});
			arrResult.pushBack(objTip);
		}
		else
		{
			// Each registered column is built from row 0 of the reply, with the rank-value flag
			// only for the registered rank-value column.
			for (int i = 0; i != arrTitle.Length; ++i)
			{
				string strTitleAttrName = arrTitle[i];
				rank_title objRankTitle = null;
				if (this._objAllAttrToFuncMap.ContainsKey(strTitleAttrName))
				{
					objRankTitle = this._objAllAttrToFuncMap[strTitleAttrName];
				} else {
					continue;
				}
				
				_rankIndexDataObj rankValueFunc = objRankTitle.valueFuncAttr;
				if (rankValueFunc == null)
				{
					continue;
				}
				
				Variant objRankValue = null;
				if (i == iRnkvIndex)
				{
					objRankValue = rankValueFunc(data, 0, true);
				} else {
					objRankValue = rankValueFunc(data, 0, false);
				}
				
				arrResult.pushBack(objRankValue);
			}
		}
		
		if (_radioChange)
		{
			_radioChange = false;
		}
		
		// Board index 6 leaves the own-rank labels as they were; every other board shows -- when
		// unranked.
		if (_uintCurSelectedRankTypeIndex != 6)
		{
			if (data == null || data.self_idx <= 0)
			{
				MyRank.text = SystemManager.database.GetLanguagePark("kfact_actname", "myrnk") + " : --";
				RankValue.gameObject.SetActive(false);
			}
			else
			{
				MyRank.text = SystemManager.database.GetLanguagePark("kfact_actname", "myrnk") + " :";
				RankValue.gameObject.SetActive(true);
				// self_idx is already one-based here, so it is shown as is through the art-number
				// formatter.
				RankValue.text = UIUtility.transToArtword(data.self_idx.ToString(), "[y{0}]");
			}
		}
	}
	
	public void SetMyPvpRank(NetSocket.Request.s2c_olarena_ladder data)
	{
		if (data.self != null)
		{
			if (data.self.rank < 0)
			{
				MyRank.text = SystemManager.database.GetLanguagePark("kfact_actname", "myrnk") + " : 暂无排名";
				RankValue.gameObject.SetActive(false);
			}
			else
			{
				MyRank.text = SystemManager.database.GetLanguagePark("kfact_actname", "myrnk") + " : ";
				RankValue.gameObject.SetActive(true);
				// The ladder rank is zero-based, so rank 0 is shown as 1; a negative rank or
				// missing self entry shows the no-rank text.
				RankValue.text = UIUtility.transToArtword((data.self.rank + 1).ToString(), "[y{0}]");
			}
		}
		else
		{
			MyRank.text = SystemManager.database.GetLanguagePark("kfact_actname", "myrnk") + " : 暂无排名";
			RankValue.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Builds a one-entry reply for the player from local character data, with rnkv taken from the
	/// stat that board ranks: combat points for 30 and 2, level for 10, nobility for 33, cloak
	/// points for 38, shield line for 39. Other types give an empty list.
	/// </summary>
	protected NetSocket.Request.s2c_get_rank_info_res getSelfData(uint rnk_tp, uint myidx)
	{
		List<NetSocket.Request.msg_rank_info> lsInfo = new List<NetSocket.Request.msg_rank_info> ();
		msg_rank_info objMyInfo = null;
		RoleInfo objMyRoleInfo = PlayerManager.characterInfo;
		//	战力排位
		if (rnk_tp == 30) 
		{
			objMyInfo = new msg_rank_info ();
			objMyInfo.cid = (int)objMyRoleInfo.cid;
			objMyInfo.sex = (int)objMyRoleInfo.sex;
			objMyInfo.camp = (int)objMyRoleInfo.camp;
			objMyInfo.carr = objMyRoleInfo.carr;
			objMyInfo.carrlvl = objMyRoleInfo.carrlvl;
			objMyInfo.clanid = (int)objMyRoleInfo.clanid;
			objMyInfo.name = objMyRoleInfo.name;
			objMyInfo.vip = (int)objMyRoleInfo.vip;
			objMyInfo.rnkv = (uint)objMyRoleInfo.combpt;
			lsInfo.Add (objMyInfo);
		}
		// 	等级
        if (rnk_tp == 10)
		{
			objMyInfo = new msg_rank_info ();
			objMyInfo.cid = (int)objMyRoleInfo.cid;
			objMyInfo.sex = (int)objMyRoleInfo.sex;
			objMyInfo.camp = (int)objMyRoleInfo.camp;
			objMyInfo.carr = objMyRoleInfo.carr;
			objMyInfo.carrlvl = objMyRoleInfo.carrlvl;
			objMyInfo.clanid = (int)objMyRoleInfo.clanid;
			objMyInfo.name = objMyRoleInfo.name;
			objMyInfo.vip = (int)objMyRoleInfo.vip;
			objMyInfo.rnkv = objMyRoleInfo.level;
			lsInfo.Add (objMyInfo);
		}
		//	爵位
		if (rnk_tp == 33) 
		{
			objMyInfo = new msg_rank_info ();
			objMyInfo.cid = (int)objMyRoleInfo.cid;
			objMyInfo.sex = (int)objMyRoleInfo.sex;
			objMyInfo.camp = (int)objMyRoleInfo.camp;
			objMyInfo.carr = objMyRoleInfo.carr;
			objMyInfo.carrlvl = objMyRoleInfo.carrlvl;
			objMyInfo.clanid = (int)objMyRoleInfo.clanid;
			objMyInfo.name = objMyRoleInfo.name;
			objMyInfo.vip = (int)objMyRoleInfo.vip;
			objMyInfo.rnkv =objMyRoleInfo.noblv;
			lsInfo.Add (objMyInfo);
		}
		//	闯塔
		if (rnk_tp == 25) 
		{
			// The tower board uses the id of the first mission line, or 0 when there is none.
			NetSocket.Request.s2c_get_lvlmis_res tower = GameDataManager.levelData.get_lvlmis_data ();
			int lvl = 0;
			if (tower.misline != null && tower.misline.Count > 0)
				lvl =(int) tower.misline [0].lmisid;
			objMyInfo = new msg_rank_info ();
			objMyInfo.cid = (int)objMyRoleInfo.cid;
			objMyInfo.sex = (int)objMyRoleInfo.sex;
			objMyInfo.camp = (int)objMyRoleInfo.camp;
			objMyInfo.carr = objMyRoleInfo.carr;
			objMyInfo.carrlvl = objMyRoleInfo.carrlvl;
			objMyInfo.clanid = (int)objMyRoleInfo.clanid;
			objMyInfo.name = objMyRoleInfo.name;
			objMyInfo.vip = (int)objMyRoleInfo.vip;
			objMyInfo.rnkv = (uint)lvl;
			lsInfo.Add (objMyInfo);
		}
        // 时装排行
        if (rnk_tp == 38)
        {
            objMyInfo = new msg_rank_info();
            objMyInfo.cid = (int)objMyRoleInfo.cid;
            objMyInfo.sex = (int)objMyRoleInfo.sex;
            objMyInfo.camp = (int)objMyRoleInfo.camp;
            objMyInfo.carr = objMyRoleInfo.carr;
            objMyInfo.carrlvl = objMyRoleInfo.carrlvl;
            objMyInfo.clanid = (int)objMyRoleInfo.clanid;
            objMyInfo.name = objMyRoleInfo.name;
            objMyInfo.vip = (int)objMyRoleInfo.vip;
            objMyInfo.rnkv = (uint)objMyRoleInfo.eqp_cloak_bpt;
            lsInfo.Add(objMyInfo);
        }

		// 蠢萌2攻防战力
		if (rnk_tp ==2) 
		{
			objMyInfo = new msg_rank_info ();
			objMyInfo.cid = (int)objMyRoleInfo.cid;
			objMyInfo.sex = (int)objMyRoleInfo.sex;
			objMyInfo.camp = (int)objMyRoleInfo.camp;
			objMyInfo.carr = objMyRoleInfo.carr;
			objMyInfo.carrlvl = objMyRoleInfo.carrlvl;
			objMyInfo.clanid = (int)objMyRoleInfo.clanid;
			objMyInfo.name = objMyRoleInfo.name;
			objMyInfo.vip = (int)objMyRoleInfo.vip;
			objMyInfo.rnkv = (uint)objMyRoleInfo.combpt;
			lsInfo.Add (objMyInfo);
		}
        //领主护盾积分(时数+分)
        if (rnk_tp == 39)
        {
            objMyInfo = new msg_rank_info();
            objMyInfo.cid = (int)objMyRoleInfo.cid;
            objMyInfo.sex = (int)objMyRoleInfo.sex;
            objMyInfo.camp = (int)objMyRoleInfo.camp;
            objMyInfo.carr = objMyRoleInfo.carr;
            objMyInfo.carrlvl = objMyRoleInfo.carrlvl;
            objMyInfo.clanid = (int)objMyRoleInfo.clanid;
            objMyInfo.name = objMyRoleInfo.name;
            objMyInfo.vip = (int)objMyRoleInfo.vip;
            objMyInfo.rnkv = objMyRoleInfo.pro_shield.line;
            lsInfo.Add(objMyInfo);
        }
		NetSocket.Request.s2c_get_rank_info_res objData = new NetSocket.Request.s2c_get_rank_info_res ();
		objData.infos = lsInfo;
        objData.self_idx = (int)myidx;
        // begin_idx is one below self_idx so the index cell shows self_idx: myidx 5 gives
        // begin_idx 4 and rank 4 + 0 + 1 = 5.
        objData.begin_idx = myidx - 1;
        return objData;
	}
	
    /// <summary>
    /// 是否积分赛排行榜上的mon,注意 函数没有优化
    /// </summary>
    /// <param name="cid"></param>
    /// <returns></returns>
    public bool IsThisRankInfoMon(int cid)
    {
        // Answers from the map refreshRank2 fills for board index 5; a cid not on the current page
        // reads as false.
        if (pvpRankMonInfo.ContainsKey(cid) && pvpRankMonInfo[cid])
            return true;
        return false;
    }

    Dictionary<int, bool> pvpRankMonInfo = new Dictionary<int, bool>();
	//================================================
	public void refreshRank2(s2c_get_rank_info_res rankData)
	{
		// The reply is stored first so the cell builders read from it; null blanks all rows.
		_objTempRankData = rankData;
		if (_objTempRankData == null)
		{
			for (int i = 0; i < rankChild.Length; i++)
            {
                rankChild[i].InitChildMessage(null, true, false, 0);
            }

			return;
		}
		
		uint uiBeginIndex = _objTempRankData.begin_idx;
		uint rankType = _objTempRankData.rnk_tp;
		uint uiRequestRankType = _arrRankTypes[(int)_uintCurSelectedRankTypeIndex];
		
		// A reply for a type other than the selected board is ignored, so a late reply from a
		// previous board does not overwrite the rows.
		if (rankType == uiRequestRankType && rankType != 0)
		{
			rank_reg_data objRegData = this._objAllRankRegData[rankType];
			if (objRegData == null) {
				return;
			}
			int iMode = objRegData.mode;
			string[] arrTitle = objRegData.attrNames;
			
			int iRnkvIndex = -9999999;
			if (objRegData.rnkvIndex > 0) {
				iRnkvIndex = (int)objRegData.rnkvIndex;
			} else {
				iRnkvIndex = -1;
			}
			List<msg_rank_info> objRankList = _objTempRankData.infos;
			
			// An empty page undoes the page step: the page number goes back by one and the rows
			// shown stay as they were.
			if (objRankList == null || objRankList.Count == 0)
            {
				if (_uintCurRankItemPageNum != 1)
				{
					_uintCurRankItemPageNum = _uintCurRankItemPageNum - 1;
				}
				return;
			}

            // For the ladder board the isMon flag of each listed cid is rebuilt from this page
            // only.
            if (_uintCurSelectedRankTypeIndex == 5)
            {
                pvpRankMonInfo.Clear();
                for (int i = 0; i < objRankList.Count; i++)
                    pvpRankMonInfo[objRankList[i].cid] = objRankList[i].isMon;
            }

            // The scroll view returns to its top and the filled-row count restarts before rows are
            // filled.
            ContentScroll.SetDragAmount(0, 0, false);
            CurrentPageCount = 0;
			// Always walks ten rows: rows with data get cells and rows beyond the reply are
			// blanked.
			for (int j = 0; j != uintRankItemsCountPerPage; ++j)
			{
				
				if (j < objRankList.Count)
				{
					msg_rank_info objItem = objRankList[j];
				
					Variant arrResult = new Variant();
					
					for (int i = 0; i != arrTitle.Length; ++i)
					{
						string strTitleAttrName = arrTitle[i];
						rank_title objRankTitle = null;
						if (this._objAllAttrToFuncMap.ContainsKey(strTitleAttrName))
						{
							objRankTitle = this._objAllAttrToFuncMap[strTitleAttrName];
						} else {
							continue;
						}
						
						_rankIndexDataObj rankValueFunc = objRankTitle.valueFuncAttr;
						if (rankValueFunc == null)
						{
							continue;
						}
						
						Variant objRankValue = null;
						if (i == iRnkvIndex)
						{
							objRankValue = rankValueFunc(_objTempRankData, j, true);
						} else {
							objRankValue = rankValueFunc(_objTempRankData, j);
						}
						
						arrResult.pushBack(objRankValue);
					}
					CurrentPageCount += 1;
                    // Only the level board passes the row's career level to the row; others pass
                    // 0.
                    if (_uintCurSelectedRankTypeIndex == 2)
                    {
                        rankChild[j].InitChildMessage(arrResult, true, false, objItem.carrlvl);
                    }
                    else
                    {
                        rankChild[j].InitChildMessage(arrResult, true, false, 0);
                    }
					
				} else {
					rankChild[j].InitChildMessage(null,true,false,0);
				}
			}
		}		
	}
	//玩家可拖动滑块翻页
	public void OnDragItem(GameObject go, Vector2 delta)
	{
		// Updates the page hint labels while dragging; the actual page change happens on release
		// in OnPressedChild.
		RefreshMail();
	}

	private void OnClipMove(UIPanel panel)
	{
		// Records the panel's vertical clip offset on every clip movement.
		clipOffsetY = panel.clipOffset.y;
	}
	public void RefreshMail()
	{
		// Hint thresholds (-20 and 320) are reached slightly before the release thresholds (-28
		// and 330). Above the top, the label says whether an earlier page exists; below the
		// bottom, it only changes on full pages.
		float localY = ContentScrollTrs.localPosition.y;
		if(localY<-20)
		{
			if (_uintCurRankItemPageNum > 1)
			{
				PageUpLabel.text = SystemManager.database.GetLanguagePark("lan_panel", "rank1");
				PageDownLabel.text = "";
			}
			else
			{
				PageUpLabel.text = SystemManager.database.GetLanguagePark("lan_panel", "rank2");
				PageDownLabel.text = "";
			}
		}
		else if(localY>320)
		{
			if(CurrentPageCount<10)
			{
				return;
			}
			// The page number is compared against the page size, so the hint switches once page 10
			// is reached.
			if (_uintCurRankItemPageNum < uintRankItemsCountPerPage)
			{
				PageUpLabel.text = "";
				PageDownLabel.text = SystemManager.database.GetLanguagePark("lan_panel", "rank3");
				
			}
			else
			{
				PageUpLabel.text = "";
				PageDownLabel.text = SystemManager.database.GetLanguagePark("lan_panel", "rank4");
			}
		}
		else
		{
			HidePageLabel();
		}
	}
	/// <summary>
	/// Acts only on release: dragged past -28 it goes back a page if possible, past 330 it goes
	/// forward when the page was full and the page number is below 10.
	/// </summary>
	public void OnPressedChild(GameObject go, bool pressed)
	{
		if(!pressed)
		{
			float localY = ContentScrollTrs.localPosition.y;
			if(localY<-28)
			{
				if (_uintCurRankItemPageNum > 1)
				{
					_uintCurRankItemPageNum--;
					_queryRankInfo();
				}
			}
			else if(localY>330)
			{
				if(CurrentPageCount<10)
				{
					return;
				}
				// Forward paging stops at page 10 because the bound is uintRankItemsCountPerPage;
				// an empty next page is undone by refreshRank2.
				if (_uintCurRankItemPageNum < uintRankItemsCountPerPage)
				{
					_uintCurRankItemPageNum++;
					_queryRankInfo();
				}
			}
			// Labels are cleared on every release, whether or not the page changed.
			HidePageLabel();
		}

	}
	public void HidePageLabel()
	{
		PageUpLabel.text = "";
		PageDownLabel.text = "";
	}
}
