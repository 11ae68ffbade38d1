/*
 * Drives the marriage pad: unmarried players get the proposal view, married players get a four-tab
 * view (mate, level dungeon, eyeToeye sweetness, divorce). All of it is filled from
 * GameDataManager.marryData and LoadConfigManager tables and handed to child views such as
 * _toMarry, _toLVL, _toHeart, _logPage and _getMarryPage. ShowPad leads to OpenMayyOption, which
 * picks OpenMarryInfo or openProposalPlane, and refleshRadio then rebuilds only the active tab.
 * The fields shared across methods are _marryInfoData (the cached marriage response most refreshes
 * depend on), _curRadio (the active tab) and _curLvlConf (the chosen dungeon row). Button
 * cooldowns are stored in PlayerPrefs as server-second deadlines keyed by the character id.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;
using NetSocket.Request;
using NetSocket;
using Cross;

#endregion

public class Pad_Marry : PadBase
{
    private List<object> _logArr = new List<object>();
    private bool _isFirstOpen = true;
    protected string _sendMsg = string.Empty;
    private bool _maySend = true;

    /// <summary>
    /// Stays true until reflshLogInfo receives non-null data; marryInfoOpenCallBack loads the log
    /// only while it is true.
    /// </summary>
    private bool _firstOpenMarryInfo = true;
    /// <summary>
    /// The mate's name, filled only by Set3dChaShow when the remote player query answers; whisper
    /// and GetMarryName read it and get an empty string until then.
    /// </summary>
    private string MarryName = string.Empty;
    /// <summary>
    /// Holds the same seven attribute keys, in the same order, that ReflushSweetlvl seeds into its
    /// current and next attribute dictionaries.
    /// </summary>
    private string[] _attarr = new string[]
        {"atk_in_add", "def_in_add", "hp_in_add", "atk_rate_in_add", "miss_rate_in_add", "extra_add_all_atk_val", "extra_sub_all_atk_val"};

    /// <summary>
    /// The four GameObject pages are the tab bodies switched by LeftOptionValueChanged, and the
    /// four toggles are the tab buttons that OnDisable resets.
    /// </summary>
    public UITexture MainBg;
    public GameObject ToMarryPage;
    public GameObject ToLVLPage;
    public GameObject ToEyetoEyePage;
    public GameObject ToDivorcePage;
    public UIToggle marrytog;
    public UIToggle lvltog;
    public UIToggle eyetog;
    public UIToggle dismarrytog;

    /// <summary>
    /// Child views that receive the data and strings this class computes; most refresh methods call
    /// straight into them.
    /// </summary>
    public GetMarry _getMarryPage;
    public AskMarry _askMarryPage;
    public GameObject MarriedBg;
    public ToMarry _toMarry;
    public ToLVL _toLVL;
    public ToDivorce _toDivorce;
    public ToHeart _toHeart;
    public SendFlowers _sendFlowers;
    public MarryLogPage _logPage;

    public Pad_Marry()
    {
        
    }
    /// <summary>
    /// Hides every tab body, closes the log, and turns the mate toggle back on, so the next opening
    /// starts on the mate tab.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        ToMarryPage.SetActive(false);
        ToLVLPage.SetActive(false);
        ToEyetoEyePage.SetActive(false);
        ToDivorcePage.SetActive(false);
        _logPage.Close();
        marrytog.Set(true);
        lvltog.Set(false);
        eyetog.Set(false);
        dismarrytog.Set(false);
        // Releases the background texture that OnEnable requested under the same name.
        LuaHelper.UnloadObject("marrybg");
    }

    private bool _changeopen;
    private bool _isopen;
    private string _curDivtype;
    /// <summary>
    /// The friend chosen in the "proposal" event; openpanle copies its fcid into _cid.
    /// </summary>
    private msg_buddy seletedFriend;
    private int _resttm;

    protected override void OnEnable()
    {
        base.OnEnable();
        // The texture arrives through a callback; a null texture leaves the previous MainBg
        // texture in place.
        LuaHelper.LoadTexture("marrybg", (Texture2D tex) => {
            if (tex != null)
                MainBg.mainTexture = tex;
        });
    }

    /// <summary>
    /// Runs from a UIToggle change event. Only the toggle being switched on in group 301 is
    /// handled, so the off event of the previously selected toggle is ignored. The toggle name
    /// selects one page to show and sets _curRadio to 0 (mate), 1 (lvl), 2 (eyeToeye) or 3
    /// (divorce).
    /// </summary>
    public void LeftOptionValueChanged()
    {
        if (UIToggle.current.value && UIToggle.current.group == 301)
        {
            if (UIToggle.current.name == "mate")
            {
                ToMarryPage.SetActive(true);
                ToLVLPage.SetActive(false);
                ToEyetoEyePage.SetActive(false);
                ToDivorcePage.SetActive(false);
                _curRadio = 0;
            }
            else if (UIToggle.current.name == "lvl")
            {
                ToMarryPage.SetActive(false);
                ToLVLPage.SetActive(true);
                ToEyetoEyePage.SetActive(false);
                ToDivorcePage.SetActive(false);
                _curRadio = 1;
            }
            else if (UIToggle.current.name == "eyeToeye")
            {
                ToMarryPage.SetActive(false);
                ToLVLPage.SetActive(false);
                ToEyetoEyePage.SetActive(true);
                ToDivorcePage.SetActive(false);
                _curRadio = 2;
            }
            else if (UIToggle.current.name == "divorce")
            {
                ToMarryPage.SetActive(false);
                ToLVLPage.SetActive(false);
                ToEyetoEyePage.SetActive(false);
                ToDivorcePage.SetActive(true);
                _curRadio = 3;
            }
            // This runs for any matching toggle. An unrecognised name leaves _curRadio at its old
            // value, and that tab is refreshed again.
            refleshRadio(_curRadio);
        }
    }
    
    /// <summary>
    /// Index 1 routes by marriage state through OpenMayyOption. Index 2 shows only the
    /// incoming-proposal page (_askMarryPage) and hides every other view. Any other index shows the
    /// pad without touching its child views.
    /// </summary>
    public override void ShowPad(bool isShow, int index = 1)
    {
        base.ShowPad(isShow);
        if (isShow)
        {
            if (index == 1)
            {
                OpenMayyOption();
            }
            else if (index == 2)
            {
                _askMarryPage.gameObject.SetActive(true);
                _getMarryPage.gameObject.SetActive(false);
                ToMarryPage.SetActive(false);
                ToLVLPage.SetActive(false);
                ToEyetoEyePage.SetActive(false);
                ToDivorcePage.SetActive(false);
                MarriedBg.SetActive(false);
            }
        }
    }

    private void setlogInfo(List<msg_marry_dlglog> obj)
    {
        for (int i = 0; i < obj.Count; i++)
        {
            Debug.LogError(obj.Count);
        }
    }

    #region red point
    /// <summary>
    /// The checks short-circuit in order. When _marryInfoData is still null, GetMayyRed fetches it
    /// and returns false, so GetLeftTime then runs with the fetched data instead of taking its own
    /// null path.
    /// </summary>
    public override bool CheckRedPoint()
    {
        if (GetMayyRed() || GetSweetRed() || GetLeftTime())
            return true;
        return false;
    }
    /// <summary>
    /// Red when the next level's upgrade can be paid for. marrylvlconf is a list where row i
    /// describes level i+1. If a row exists at index lvl, the next level is used; otherwise the
    /// current level is used. Example: lvl 3 with 10 rows gives index 4 and reads row 3. The check
    /// needs the bag count of the first cost item to reach its cnt and pt to reach the row's pt. A
    /// row without cost gives false.
    /// </summary>
    private bool GetMayyRed()
    {
        // The first call with no cached data only caches it, so the red dot can show from the next
        // check onward.
        if (_marryInfoData == null)
        {
            _marryInfoData = GameDataManager.marryData.getMarryData();
            return false;
        }
        int Marrylvl = _marryInfoData.lvl;
        int marrylvlindex;
        if (marrylvlconf.Count != Marrylvl && marrylvlconf[Marrylvl] != null)
        {
            marrylvlindex = Marrylvl + 1;
        }
        else
        {
            marrylvlindex = Marrylvl;
        }
        Variant curlvlconf = marrylvlconf[marrylvlindex - 1];
        int minlvlchk = curlvlconf["attchk"][0]["min"];
        if (curlvlconf.ContainsKey("cost") && curlvlconf["cost"][0]["itm"] != null)
        {
            int itmcnt = getBagItemCount(curlvlconf["cost"][0]["itm"][0]["id"]);
            int itmneed = curlvlconf["cost"][0]["itm"][0]["cnt"];
            if (itmcnt >= itmneed)
            {
                if (_marryInfoData.pt >= marrylvlconf[marrylvlindex - 1]["pt"])
                {
                    return true;
                }
                else
                    return false;
            }

        }
        return false;       
    }
    /// <summary>
    /// Red when the sweetness points reach the pt of the next sweet level row. At the top level
    /// next falls to 0, and the result then depends on whether the config has a row keyed 0.
    /// </summary>
    private bool GetSweetRed()
    {
        s2c_marry_res data = GameDataManager.marryData.GetSweetData();
        if (data == null)
            return false;
        int lvlgrade = LoadConfigManager.clientGeneralConfig.GetCommonConf("cursweetlvl");
        int nowsweetlvl = data.swlvl;
        int next;
        if (sweetlvlconf.ContainsKey(nowsweetlvl + 1))
        {
            next = nowsweetlvl + 1;
        }
        else
        {
            next = 0;
        }
        if (sweetlvlconf.ContainsKey(next) && data.swpt >= sweetlvlconf[next]["pt"])
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Chooses the marriage dungeon row from the higher of the two partners' levels and is red
    /// while free entries remain. It also stores that row in _curLvlConf, which reflshMissionCnt,
    /// clkVipBuy and the "entermarrylvl" button read later.
    /// </summary>
    private bool GetLeftTime()
    {
        if (_marryInfoData == null)
        {
            _marryInfoData = GameDataManager.marryData.getMarryData();
            return false;
        }
        int Marrylvl = _marryInfoData.lvl;
        int matelvl = GameDataManager.marryData.getMatelvl();  //对方的夫婦等級
        // Example: own level 2 and mate level 5 give 5.
        int wifelvl = Marrylvl <= matelvl ? matelvl : Marrylvl;
        _curLvlConf = LoadConfigManager.clientGeneralConfig.GetCurlvlconf(wifelvl);
        Variant missionCntInfo = GameDataManager.playerEnterData.GetLevelCntInfo(_curLvlConf["ltpid"], _curLvlConf["diff"]);
        if (missionCntInfo["free_cnt"] > 0)
        {
            return true;
        }
        return false;
    }
    #endregion
    

    /// <summary>
    /// Called by refleshRadio(0) so the mate page is visible before refreshMarryPlane fills it.
    /// </summary>
    public void UIinit()
    {
        ToMarryPage.SetActive(true);
    }

    protected void _getRemoveRideEquips(object equips)
    {
    }
    #region marryInfo ui function
    public void setLoversInfo(Variant husbandData, Variant wifeData)
    {
    }//设置情侣信息

    public void setChangeRingBox(Variant obj)
    {
    }
    public void setboxitem(object arr)
    {
    }//设置盒子右测的图片

    public void changelogState()
    {
    }    //记录显示当前的状态

    public void setlogInfo(List<object> arr)
    {
    }
    public void setMarryStone(Variant obj)
    {
    }

    public void setcurDivtype(string str)
    {
    }

    #endregion
    public void initDivorce()
    {
    }
    private uint _cid;
    private int _marryid;
    /// <summary>
    /// Hides both proposal pages first. A positive marryid sends the player to the married view,
    /// fetching cached marriage data only when none is held yet. Otherwise the proposal view opens.
    /// </summary>
    public void OpenMayyOption()
    {
        _askMarryPage.gameObject.SetActive(false);
        _getMarryPage.gameObject.SetActive(false);
        if(PlayerManager.characterInfo.marryid > 0)
        {
            // Fetching only on null keeps data already pushed through RefreshMarryInfoData from
            // being replaced.
            if (_marryInfoData == null)
            {
                _marryInfoData = GameDataManager.marryData.getMarryData();
            }
            OpenMarryInfo(0);
        }
        else
        {
            openProposalPlane();    
        }
    }

    /// <summary>
    /// The last marriage response, set lazily from marryData or by RefreshMarryInfoData. Most view
    /// refreshes return early while it is null.
    /// </summary>
    private NetSocket.Request.s2c_marry_res _marryInfoData;
    #region propasalpanel
    /// <summary>
    /// Hides every married-state view, then openCallback shows the ring selector page.
    /// </summary>
    public void openProposalPlane()
    {
        MarriedBg.SetActive(false);
        ToMarryPage.SetActive(false);
        ToLVLPage.SetActive(false);
        ToEyetoEyePage.SetActive(false);
        ToDivorcePage.SetActive(false);
        openCallback();
    }
    #endregion

    /// <summary>
    /// Does nothing while the pad is inactive in the hierarchy. Otherwise it hides the tab bodies
    /// and married background before hiding the pad; ShowPad(false) only reaches the base call.
    /// </summary>
    public void CloseUI()
    {
        if (gameObject.activeInHierarchy)
        {
            ToMarryPage.SetActive(false);
            ToLVLPage.SetActive(false);
            ToEyetoEyePage.SetActive(false);
            ToDivorcePage.SetActive(false);
            MarriedBg.SetActive(false);
            this.ShowPad(false);
        }
    }
    /// <summary>
    /// setRingTile is last because it activates _getMarryPage and fills the ring list after the
    /// apply button state is set.
    /// </summary>
    private void openCallback()
    {
        init();
        SetApplyMarryBtnState();
        setRingTile();
    }

    private void init()
    {
        string tips = SystemManager.database.GetLanguagePark("marry", "freeProposal");//免费申请
        string help = SystemManager.database.GetLanguagePark("marry", "help");//求婚帮助
    }
    #region marry attribute
    /// <summary>
    /// Index of the active tab (0 mate, 1 lvl, 2 eyeToeye, 3 divorce). RefreshMarryInfoData and
    /// reflshMissiontime refresh only when it matches their tab.
    /// </summary>
    private int _curRadio;
    #endregion

    //脑电波显示文 
    private void ShowDialogEff()
    {
        if (GUIManager.MarryPanel.gameObject.activeInHierarchy)
        {
            return;
        }
    }

    /// <summary>
    /// Returns a fixed 54, which setFriendComBoxInfo uses as the minimum friend level.
    /// </summary>
    public int GerMarryLevel()
    {       
        return 54;
    }
    /// <summary>
    /// Builds the proposal candidate list from buddies who have level 54 or more, share the
    /// player's camp and have online of at least 1. Duplicates by name are dropped, keeping the
    /// first entry. The filtered list is passed on even when it is empty.
    /// </summary>
    public void setFriendComBoxInfo(bool openflag = false)
    {
        List<msg_buddy> data;
        List<msg_buddy> arr = new List<msg_buddy>();
        RoleInfo characterInfo = PlayerManager.characterInfo;
        data = new List<msg_buddy>();
        arr = GameDataManager.buddyData.getBuddyList((uint)BuddyType.buddy);
        for (int i = 0; i < arr.Count; i++)
        {
            msg_buddy buddyInfo = arr[i];
            if ((long)buddyInfo.lvl >= GerMarryLevel() && buddyInfo.camp == characterInfo.camp && buddyInfo.online >= 1)
            {
                if (data.Count > 0)
                {
                    bool exists = false;
                    for (int j = 0; j < data.Count; j++)
                    {
                        if (data[j].name == buddyInfo.name)
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                    {
                        data.Add(buddyInfo);
                    }
                }
                else
                {
                    data.Add(buddyInfo);
                }

            }

        }
        _getMarryPage.reflushFriendComBox(data);
    }

    public void SetApplyMarryBtnState()
    {
        // The stored value is a deadline in server seconds under the key cid + "sendMarryTm". A
        // missing key reads as 0, so the deadline counts as passed.
        int millstime = PlayerPrefs.GetInt(PlayerManager.characterInfo.cid + "sendMarryTm");

        // The button is enabled only when the deadline has passed and the player is unmarried.
        // Example: a proposal sent at second 1000 stores 1010, so the button stays off until
        // second 1010.
        if ((int)(Connection.cur_server_tm / 1000L) >= millstime)
        {
            if (PlayerManager.characterInfo.marryid > 0)
            {
                _getMarryPage.SetMarryBtn(false);
            }
            else
            {
                _getMarryPage.SetMarryBtn(true);
            }           
        }
        else
        {
            _getMarryPage.SetMarryBtn(false);
        }
    }

    /// <summary>
    /// Returns the id of the first needitm entry, in config order, that the bag holds at least one
    /// of. Returns 0 when no such item is held or the config has no needitm. The id sort in
    /// setRingTile changes only the displayed list, not this order.
    /// </summary>
    public int selectBetterRing()
    {
        Variant marryeqp = LoadConfigManager.svrGeneralConfig.GetMarryseek();

        if (marryeqp.ContainsKey("needitm"))
        {
            for (int idx = 0; idx < marryeqp["needitm"].Count; idx++)
            {
                Variant itm = marryeqp["needitm"][idx];
                int itmcnt = 0;
                itmcnt = PlayerManager.bagPacks.GetItemCount(itm["id"]);
                if (itmcnt > 0)
                {
                    return itm["id"];
                }
            }
        }
        return 0;
    }

    #region marryInfo
    /// <summary>
    /// 设置戒指UI栏
    /// </summary>
    public void setRingTile()
    {
        // The page is activated and opened before the config checks, so it shows even when the
        // ring config is missing.
        _getMarryPage.gameObject.SetActive(true);
        _getMarryPage.OpenMarryPage();
        Variant conf = LoadConfigManager.svrGeneralConfig.GetMarryseek();
        if (conf == null)
            return;
        if (!conf.ContainsKey("needitm"))
            return;

        List<Variant> _lstItemList = new List<Variant>();
        for (int i = 0; i < conf["needitm"].Count; i++)
        {
            Variant item = conf["needitm"][i];
            _lstItemList.Add(item);
        }

        if (_lstItemList != null && _lstItemList.Count > 0)
        {
            for (int i = 0; i < _lstItemList.Count; i++)
            {
                // Each ring entry gets its item config attached under "conf" when one exists, then
                // the list is sorted by id for display.
                Variant ringconf = LoadConfigManager.svrItemConfig.get_item_conf(_lstItemList[i]["id"]);
                if (ringconf != null)
                {
                    _lstItemList[i]["conf"] = ringconf;
                }
            }

            //做个排序
            insertSort(_lstItemList);
            _getMarryPage.showRingTile(_lstItemList);
        }
    }

    /// <summary>
    /// In-place insertion sort by ascending "id"; equal ids keep their order. Each element at i+1
    /// is swapped left until the one before it is not larger. Example [3,1,2]: the first pass gives
    /// [1,3,2] and the second gives [1,2,3]. Lists with fewer than two entries are left untouched.
    /// </summary>
    public void insertSort(List<Variant> arr)
    {
        for (int i = 0; i < arr.Count - 1; i++)
        {
            for (int j = i; j >= 0; j--)
            {
                if (arr[j + 1]["id"] < arr[j]["id"])
                {
                    Variant temp = arr[j];
                    arr[j] = arr[j + 1];
                    arr[j + 1] = temp;
                }
                else
                {
                    break;
                }
            }
        }
    }

    public void OpenAskMarryPage(NetSocket.Request.s2c_marry_res msg)
    {
        _askMarryPage.Open(msg);
    }

    /// <summary>
    /// Handles string events raised by the proposal pages. "proposal" needs a msg_buddy in data: a
    /// null data shows a warning, and any other type throws on the cast. "Agree" and "Refuse" need
    /// the s2c_marry_res being answered and send ReplyMarry with its cid and id.
    /// </summary>
    public void _onEvtBack(string type, object data = null)
    {
        string tip;
        int wifelvl;
        switch (type)
        {
            case "proposal": //发起申请
                if (data == null)
                {
                    tip = SystemManager.database.GetLanguagePark("marry", "waring");
                    UIToolTipManager.Instance.ShowPopTipMessage(tip, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                }
                else
                {
                    seletedFriend = (msg_buddy)data;
                    // _setdata clears _marryid and starts the remote query before the confirm
                    // dialog opens, so openRecharge can see the friend's marriage id if the query
                    // answers first.
                    _setdata(seletedFriend.fcid);
                    openpanle(seletedFriend);
                }
                break;
            case "freePropsal": //免费申请
                _openSendMsgPanel();
                break;
            case "opentips":
                string _tip = SystemManager.database.GetLanguagePark("scriptenter", "nofriend");
                UIToolTipManager.Instance.ShowPopTipMessage(_tip, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                break;
            case "close":
                CloseUI();
                break;
            case "_onclose":

                break;
            case "buy":
                if (data != null)
                {
                    wifelvl = 1;
                }
                break;
			case "Agree":
			{
                    GameDataManager.marryData.ReplyMarry(((NetSocket.Request.s2c_marry_res)data).cid, true, (uint)((NetSocket.Request.s2c_marry_res)data).id, 1);
                    // Only an accepted proposal closes the pad, and only while the marry panel is
                    // active.
                    if (GUIManager.MarryPanel.gameObject.activeInHierarchy)
                        CloseUI();
                }
				break;
			case "Refuse":
                {
                    GameDataManager.marryData.ReplyMarry(((NetSocket.Request.s2c_marry_res)data).cid, false, (uint)((NetSocket.Request.s2c_marry_res)data).id, 1);
                }
                break;  
        }
    }

    /// <summary>
    /// marryTm is now plus marrycd, so the remaining time equals marrycd whenever that value is
    /// positive. Example: marrycd 30 gives 30 seconds. SetApplyMarryBtnState runs here only when
    /// marrycd is zero or negative.
    /// </summary>
    private void timeProcess(float tm)
    {
        //还未有发送申请的，就激活按钮
        Variant conf = LoadConfigManager.svrGeneralConfig.GetMarryseek();
        if (!conf.ContainsKey("marrycd"))
            return;
        int downtm = conf["marrycd"];
        int sumTm = (int)(Connection.cur_server_tm / 1000);
        int marryTm = sumTm + conf["marrycd"];        
        string msg = SystemManager.database.GetLanguagePark("marry", "downtimename");
        string strTime = string.Empty;
        if (marryTm > sumTm)
        {  
            int second = marryTm - sumTm;
            strTime = UIUtility.get_time((uint)second, true, true);
        }
        else
        {
            SetApplyMarryBtnState();
        }
        
    }

    /// <summary>
    /// Builds the confirm text from the friend's name, the sex string keyed sex_&lt;sex&gt;, the
    /// level, and the career string keyed carr_&lt;camp&gt;_&lt;carr&gt;_&lt;carrlvl&gt;.
    /// </summary>
    public void openpanle(msg_buddy data)
    {
        _cid = data.fcid;
        string tip = SystemManager.database.GetLanguagePark("marry", "proposalInfo");
        string sex = SystemManager.database.GetLanguagePark("marry", "sex_" + data.sex);
        string carr = SystemManager.database.GetLanguagePark("viewPlayerInfo", "carr");
        carr = DebugTrace.Printf(carr, SystemManager.database.GetLanguagePark("carr", "carr_" + data.camp + "_" + data.carr + "_" + data.carrlvl));
        tip = DebugTrace.Printf(tip, data.name.ToString(), sex, data.lvl.ToString(), carr);
        // The lambda reads the _cid field when OK is pressed, so a later openpanle call before
        // confirmation changes the target.
        UIToolTipManager.Instance.ShowDialogTip(tip, () => { openRecharge(_cid); }, null, true, "确 定", "取 消");
    }

    /// <summary>
    /// Order of checks: a ring must be owned, then _marryid must not be set. _marryid is the
    /// chosen friend's, filled by Showinfo from a remote player query (0 until it answers).
    /// </summary>
    private void openRecharge(uint cid)
    {
        int ringtpid = selectBetterRing();
        if(ringtpid == 0)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("ServerErrorCode", "-1733"), PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }
        if (_marryid > 0)
        {
            string failMsg = SystemManager.database.GetLanguagePark("marry", "ismarry");
            UIToolTipManager.Instance.ShowPopTipMessage(failMsg, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }
        GameDataManager.marryData.ApplyMarry(cid, (uint)ringtpid, 1);

        // The cooldown deadline is written right after the request, without waiting for a reply,
        // and lasts 10 server seconds; SetApplyMarryBtnState then turns the apply button off.
        int millstime = (int)(Connection.cur_server_tm / 1000L) + 10;
        PlayerPrefs.SetInt(PlayerManager.characterInfo.cid + "sendMarryTm", millstime);
        SetApplyMarryBtnState();
        UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("marry", "grouppropose"), PopTipMsgType.SYSMSG_TYPE_MIDMSG);
    }

    public void MarrySucess()
    {
        string tip = SystemManager.database.GetLanguagePark("marry", "mdlg_Agree");
    }

    public void DefeteMarry()
    {
        string tip = SystemManager.database.GetLanguagePark("marry", "mdlg_Refuse");
    }

    /// <summary>
    /// _marryid is reset before the asynchronous query so a previously selected friend's value
    /// cannot block this proposal.
    /// </summary>
    private void _setdata(uint fcid)
    {
        _marryid = 0;
        RemotePlayerManager.Instance.GetPlayerInfoByCid(fcid, Showinfo);
    }
    /// <summary>
    /// The cid argument is not compared, so the last answer to arrive sets _marryid.
    /// </summary>
    public void Showinfo(uint cid, NetSocket.Request.s2c_query_ply_info_res data)
    {
        _marryid = data.marryid;
    }
    #endregion

    #region divorce

    public void CloseDivorceForce()
    {
    }
    #endregion

    #region 消息处理

    public void sendProposalMsg(Variant data)
    {

    }

    private void sendMarryProcess(float tm)
    {
    }
    #endregion

    #region openFriendsInfo
    #region openFriendInputPanel
    protected void _openSendMsgPanel()
    {
    }
    #endregion
    #endregion

    #region menu selector
    /// <summary>
    /// 刷新相关Radio信息
    /// </summary>
    /// <param name="radio"></param>
    public void refleshRadio(int radio)
    {
        _curRadio = radio;
        switch (radio)
        {
            case 0:
                UIinit();
                refreshMarryPlane();
                break;
            case 1:
                reflshlvlmissInfo();
                break;
            case 2:
                {
                    s2c_marry_res data = GameDataManager.marryData.GetSweetData();
                    if (data != null)
                        ReflushSweetlvl(data);
                }                
                break;
            case 3:
                initDivorce();
                break;
        }
    }
    #endregion

   

   

    public void refreshMarryPlane()
    {
        // Returns early while no marriage data is held or the marry panel is inactive.
        if (_marryInfoData == null || !GUIManager.MarryPanel.gameObject.activeInHierarchy)
        {
            return;
        }
        //情侣信息
        if(_marryInfoData.mate != null)
        {
            // The mate's appearance comes from an asynchronous query; Set3dChaShow fills the 3D
            // view when it answers.
            RemotePlayerManager.Instance.GetPlayerInfoByCid(_marryInfoData.mate.cid, Set3dChaShow);
        }
        nowFintingScore();
        setMarryStone();

        List<msg_marry_marryeqp> _rings = GameDataManager.marryData.marryeqp;
        // With no equipped ring the whole panel closes. The score and stone lines above have
        // already run by then.
        if (_rings == null || _rings.Count <= 0)
        {
            GUIManager.MarryPanel.CloseUI();
            return;
        }
        SetRingShow((int)_rings[0].tpid);
        _toMarry.ReflshMarryLvl(_marryInfoData);
    }
    #region MarryinfoData get and set
    /// <summary>
    /// The data is stored every time, but the view is rebuilt only when the panel is visible and
    /// the mate tab is active. The next open uses the stored data otherwise.
    /// </summary>
    public void RefreshMarryInfoData(NetSocket.Request.s2c_marry_res data)
    {
        _marryInfoData = data;
        
        if(GUIManager.MarryPanel.gameObject.activeInHierarchy && _curRadio == 0)
        {
            OpenMarryInfo(0);
            // setInteractInfo runs again here after OpenMarryInfo has already run it through
            // marryInfoOpenCallBack.
            setInteractInfo();
        }
    }
    #endregion

    #region marryinfoOpenCallback
    /// <summary>
    /// Asks the server for marriage dungeon info only when more than 60 seconds have passed since
    /// the previous call. The timestamp updates on every call, so frequent opens keep pushing the
    /// window out. Example: opens at 100, 150 and 200 fetch only at 100 (100-0 &gt; 60, then 50 and
    /// 50).
    /// </summary>
    public void OpenMarryInfo(int radio = 0)
    {
        int sumtm = (int)(Connection.cur_server_tm / 1000);
        if (sumtm - _chekOpenTime > 60)
        {
            GameDataManager.marryData.GetMarrylevelInfo();
        }
        _chekOpenTime = sumtm;
        marryInfoOpenCallBack(radio);
    }

    #endregion

    public void CloseMarry()
    {
        CloseUI();
    }
    /// <summary>
    /// Server second of the last OpenMarryInfo call; starts at 0, so the first call always fetches.
    /// </summary>
    private int _chekOpenTime;
    private float _lastlogoff;
    /// <summary>
    /// Shows the married background and loads the log only on the first open that has data. The
    /// interaction buttons are then filled before the requested tab is rebuilt.
    /// </summary>
    private void marryInfoOpenCallBack(int radio)
    {
        MarriedBg.SetActive(true);
        if (_firstOpenMarryInfo)
        {
            reflshLogInfo(_marryInfoData);
        }
        
        setInteractInfo();
        refleshRadio(radio);//默认选定情侣
    }
    private void Set3dChaShow(uint cid, s2c_query_ply_info_res data)
    {
        // Ignores answers for any cid other than the current mate's, such as replies to an older
        // query.
        if (cid == _marryInfoData.mate.cid)
        {
            RoleInfo palyerinfo = PlayerManager.characterInfo;
            charaInfo playerdata = new charaInfo();
            playerdata.sex = palyerinfo.sex;
            playerdata.carr = palyerinfo.carr;
            // Cloth ids for both characters come from GetEduTpid with the equipped edu item's id
            // and line.
            playerdata.clothid = LoadConfigManager.clientGeneralConfig.GetEduTpid(palyerinfo.edu_equip.id, palyerinfo.edu_equip.line);
            playerdata.weapoinid = (int)palyerinfo.edu_weapon.id;
            playerdata.Name = PlayerManager.characterInfo.name;
            
            charaInfo palyermateData = new charaInfo();
            palyermateData.sex = data.sex;
            palyermateData.carr = (int)data.carr;
            palyermateData.clothid = LoadConfigManager.clientGeneralConfig.GetEduTpid(data.edu_equip.id, data.edu_equip.line);
            palyermateData.weapoinid = (int)data.edu_weapon.id;
            palyermateData.Name= data.name;
            MarryName= data.name;
            _toMarry.Set3DChaShow(playerdata,palyermateData);
            if (_lastlogoff == 0)
            { }
        }
    }

    /// <summary>
    /// Returns an empty string when unmarried. When married it can still be empty until
    /// Set3dChaShow has run.
    /// </summary>
    public string GetMarryName()
    {
        if (PlayerManager.characterInfo.marryid > 0)
        {
            return MarryName;
        }
        return string.Empty;
    }


    /// <summary>
    /// Handles button events from the mate page; "entermarrylvl" and "change" do not need
    /// _marryInfoData, while whisper, team and log return when it is null.
    /// </summary>
    public void marryInfoEventCallBack(string msg, UnityEngine.Object data = null)
    {
        List<Variant> logPanelArr = new List<Variant>();
        int wifelvl = 1;
        switch (msg)
        {
            case "btn_lovers_trans":
                #region
                if (_istrans)
                {
                    // Teleport uses a 60 second cooldown per character in PlayerPrefs. The new
                    // deadline is written only when the press goes through.
                    int millstime = PlayerPrefs.GetInt(PlayerManager.characterInfo.cid + "trans");
                    int conumsTime = (int)(Connection.cur_server_tm / 1000L);
                    if (conumsTime >= millstime)
                    {
                        PlayerPrefs.SetInt(PlayerManager.characterInfo.cid + "trans", conumsTime + 60);
                        transToLovers();
                    }

                    else
                    {
                        string tip = SystemManager.database.GetLanguagePark("marry", "moretrans");
                        UIToolTipManager.Instance.ShowPopTipMessage(tip, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                    }

                }
                #endregion
                break;
            case "btn_lovers_whisper":
                #region
                {
                    if (_marryInfoData == null)
                        break;
                    GUIManager.chattingroomPanel.ShowPad(true);
                    // Prefills the chat input with a slash followed by the mate's name; the name
                    // is empty if the mate query has not answered.
                    GUIManager.chattingroomPanel.UIInputText.value = "/" + MarryName + string.Empty;
                    UIToolTipManager.Instance.SetToolTipsHide();
                }
                
                #endregion
                break;
            case "btn_lovers_team":
                #region
                {
                    if (_marryInfoData == null)
                        break;
                    UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "MarryTeam"), PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                }
                
                #endregion
                break;
            case "btn_lovers_logs":
                #region
                {
                    if (_marryInfoData == null)
                        break;
                    // An empty dialogue log shows a tip instead of opening the log page.
                    if (_marryInfoData.dlglog.Count <= 0)
                    {
                        UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "NoLog"), PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                        break;
                    }
                    _logPage.OpenLog();
                }
                
                #endregion
                break;
            case "entermarrylvl":
                // Enters the dungeon row stored in _curLvlConf by GetLeftTime or
                // reflshlvlmissInfo.
                GameDataManager.levelData.enter_scritp(_curLvlConf["ltpid"], 0, _curLvlConf["diff"]);
                break;
            case "change":
                #region
                // The ring id comes from the clicked GameObject's name; Convert.ToUInt32 throws
                // FormatException on a non-numeric name.
                GameDataManager.marryData.ChangeRing(Convert.ToUInt32(((GameObject)data).name));
                #endregion
                break;
        }
    }

    #region 升级
    /// <summary>
    /// Validates an upgrade before requesting it. The next-level row is found as in GetMayyRed, and
    /// when no next row exists the max-level tip is shown. Then the bag must hold the cost item
    /// count and pt must reach the row's pt. Example: lvl 2 reads row 2 (level 3).
    /// </summary>
    public void isUpdata()
    {
        int Marrylvl = _marryInfoData.lvl;
        int marrylvlindex;
        if (marrylvlconf.Count != Marrylvl && marrylvlconf[Marrylvl] != null)
        {
            marrylvlindex = Marrylvl + 1;
        }
        else
        {
            marrylvlindex = Marrylvl;
        }
        if(marrylvlindex == Marrylvl)
        {
            string errormsg = SystemManager.database.GetLanguagePark("marry", "hightlvl");
            UIToolTipManager.Instance.ShowPopTipMessage(errormsg, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }

        if (marrylvlconf[marrylvlindex - 1].ContainsKey("cost"))
        {
            // Reads the first item of the first cost entry of the next-level row.
            int itmid = marrylvlconf[marrylvlindex - 1]["cost"][0]["itm"][0]["id"];
            int itmcnt = getBagItemCount(itmid);
            if (itmcnt < marrylvlconf[marrylvlindex - 1]["cost"][0]["itm"][0]["cnt"])
            {
                string failMsg = SystemManager.database.GetLanguagePark("marry", "stonenoengh");
                UIToolTipManager.Instance.ShowPopTipMessage(failMsg, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                return;
            }
        }
        if (_marryInfoData.pt >= marrylvlconf[marrylvlindex - 1]["pt"])
        {
            GameDataManager.marryData.UpLoversLvl();
        }
        else
        {
            string failMsg = SystemManager.database.GetLanguagePark("marry", "Fated");
            UIToolTipManager.Instance.ShowPopTipMessage(failMsg, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }
        
    }
    #endregion

    /// <summary>
    /// Interaction entries with cost and tip text, kept across calls. Entries are appended only
    /// while it holds 3 or fewer, so it grows to at most four and later calls do not replace them.
    /// </summary>
    private List<Variant> _interactArr;

    /// <summary>
    /// Builds one cost line per configured interaction. The daily count is looked up in dlg_cnts by
    /// dlgid, and an entry with no record counts 0. state is true once that count reaches dalycnt.
    /// </summary>
    private void setInteractInfo()
    {
        if (_marryInfoData == null)
            return;
        List<Variant> _lstItemList = LoadConfigManager.svrGeneralConfig.GetMarrydlg()._arr;
        if(_interactArr == null)
        {
            _interactArr = new List<Variant>();
        }
        List<Variant> arrData = new List<Variant>();
        List<msg_marry_dlg_cnts> arr = new List<msg_marry_dlg_cnts>();
        if (_marryInfoData != null)
        {
             arr = _marryInfoData.dlg_cnts;
        }
        
        for(int i = 0;i<_lstItemList.Count;i++)
        {
            Variant item = _lstItemList[i];
            if(item == null)
            {
                continue;
            }
           
            Variant temp = new Variant();
            int cnt = 0;
            int dalycnt = item["dalycnt"];
            temp["id"] = item["id"];
            for (int j = 0; j < arr.Count; j++)
            {
                msg_marry_dlg_cnts info = arr[j];
                if (info.dlgid == item["id"])
                {
                    cnt = (int)info.cnt;
                    break;
                }
            }
            //否则则为灰色0
            bool iscol = cnt >= dalycnt;
            string str;
            string str1 = string.Empty;
            int needitamcnt = 0;
            // The first positive price among gold, bndyb and yb is used. With none, the format
            // string is empty and the cost is 0.
            if(item.ContainsKey("gold") && item["gold"] > 0)
            {
                str1 = SystemManager.database.GetLanguagePark("ui_text","Interact_costgold"); 
                needitamcnt = item["gold"];
            }else if (item.ContainsKey("bndyb") && item["bndyb"] > 0)
            {
                str1 = SystemManager.database.GetLanguagePark("ui_text", "Interact_costbndyb");
                needitamcnt = item["bndyb"];
            }
            else if (item.ContainsKey("yb") && item["yb"] > 0)
            {
                str1 = SystemManager.database.GetLanguagePark("ui_text", "Interact_costyb");
                if (cnt == 0)
                {
                    needitamcnt = item["yb"];
                }
                else if (item.ContainsKey("addyb"))
                {
                    // The yb price rises with each use today. Example: yb 10, addyb 5 and 2 uses
                    // give 20.
                    needitamcnt = item["yb"] + cnt * item["addyb"];
                }
                else
                {
                    needitamcnt = item["yb"];
                }
                       
                // Called for each yb-priced entry, so the last one in config order is the value
                // _toMarry keeps.
                _toMarry.setCurYb(needitamcnt);           
            }
            str = DebugTrace.Printf(str1, needitamcnt.ToString());
           
            arrData.Add(APP.createGroup("desc", str,"state",iscol));

            // Cost and tip text is stored only while the cap allows, so the first build's prices
            // stay in _interactArr.
            if (_interactArr.Count <= 3)
            {
                temp["costDesc"] = str;
                str1 = SystemManager.database.GetLanguagePark("ui_text", "Interact_showtips_" + item["id"]._str);
                str = DebugTrace.Printf(str1, item["addpt"]._str, needitamcnt.ToString(), item["dalycnt"]._str);
                temp["tips"] = str;
                _interactArr.Add(temp);
            }
        }
        _toMarry.SetInteractInfo(arrData, _interactArr);
    }

    /// <summary>
    /// Does nothing unless the mate page is active. It dereferences _marryInfoData, so marriage
    /// data must be loaded, and it passes the mate's iswife flag with the ring id.
    /// </summary>
    public void SetRingShow(int tpid)
    {
        if (!ToMarryPage.activeInHierarchy)
        {
            return;
        }
        string ringstr = SystemManager.database.GetLanguagePark("itemname", tpid.ToString());
        if(_marryInfoData.mate != null)
        {
            _toMarry.SetRingShow(_marryInfoData.mate.iswife, tpid);
        }
    }
    #region 日志箱子
    public void setBoxItemShow()
    {
    }
    #region openBox




    #endregion
    #endregion

 
    #region 传送 to lovers
    /// <summary>
    /// Refuses inside a level. The 60 second cooldown has already been written by the caller, so a
    /// refused press still starts the wait.
    /// </summary>
    private void transToLovers()
    {
        if(GameDataManager.levelData.in_level)
        {
            string mistips = SystemManager.database.GetLanguagePark("mission_manager", "t_cantTrans");
            UIToolTipManager.Instance.ShowPopTipMessage(mistips, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }
        // The player's AI manager is stopped before the teleport request is sent.
        PlayController.Instance.components.aiMgr.stop();
        GameDataManager.marryData.TransToLovers();
    }
    
    private void transProcess(int tm)
    {

    }
    #endregion

    #region marry LogInfo


    /// <summary>
    /// True until the first log load while the panel is visible; that load sorts entries by time.
    /// </summary>
    private bool _isfirstopenlog = true;
    /// <summary>
    /// Log entries handed to _logPage; each entry has its mate field set before it is added.
    /// </summary>
    private List<msg_marry_dlglog> _logCache = new List<msg_marry_dlglog>();
    /// <summary>
    /// 刷新关爱日志信息
    /// </summary> 
    public void reflshLogInfo(NetSocket.Request.s2c_marry_res logObj)
    {
        if (logObj == null)
        {
            return;
        }

        _firstOpenMarryInfo = false;

        if (GUIManager.MarryPanel.gameObject.activeInHierarchy)
        {
            if (_isfirstopenlog)
            {
                _isfirstopenlog = false;
                for (int idx = 0; idx < logObj.dlglog.Count; idx++)
                {
                    msg_marry_dlglog info = logObj.dlglog[idx];
                    info.mate = logObj.mate;
                    _logCache.Add(info);
                }
                _logCache.Sort((small, big) => small.tm.CompareTo(big.tm));
                _logPage.SetLog(_logCache);
                
            }
            else
            {
                _logCache = new List<msg_marry_dlglog>();
                for (int idx = 0; idx < logObj.dlglog.Count; idx++)
                {
                    msg_marry_dlglog info = logObj.dlglog[idx];

                    info.mate = _marryInfoData.mate;                   
                    _logCache.Add(info);
                }
                _logPage.SetLog(_logCache);
            }
        }
    }
    #endregion

    #region marry leftInfo

    private string[] lvlbackarr = new string[]{
        "NewNScaleUI/Main/Panel/ToMarryInfoPanel/MateInfo/BgCen/zzwh/zzwh1",
        "NewNScaleUI/Main/Panel/ToMarryInfoPanel/MateInfo/BgCen/zzwh/zzwh2",
        "NewNScaleUI/Main/Panel/ToMarryInfoPanel/MateInfo/BgCen/zzwh/zzwh3",
        "NewNScaleUI/Main/Panel/ToMarryInfoPanel/MateInfo/BgCen/zzwh/zzwh4",
        "NewNScaleUI/Main/Panel/ToMarryInfoPanel/MateInfo/BgCen/zzwh/zzwh5",
        "NewNScaleUI/Main/Panel/ToMarryInfoPanel/MateInfo/BgCen/zzwh/zzwh6",
        "NewNScaleUI/Main/Panel/ToMarryInfoPanel/MateInfo/BgCen/zzwh/zzwh7",
        };

    /// <summary>
    /// Score is the combat points of the current level's attributes plus the first equipped ring's
    /// attributes. nowneedpt comes from the next row, or from the current row at max level.
    /// nextFintingScore then fills the next-level panel.
    /// </summary>
    public void nowFintingScore()
    {
        int toalscore = 0;
        if(_marryInfoData == null)
        {
            return;
        }
        int Marrylvl = _marryInfoData.lvl;
        int marrylvlindex;
        // The next row exists when the list holds more than Marrylvl rows. Current stats use row
        // Marrylvl-1, so lvl must be at least 1.
        if (marrylvlconf.Count > Marrylvl && marrylvlconf[Marrylvl] != null)
        {
            marrylvlindex = Marrylvl + 1;
        }
        else
        {
            marrylvlindex = Marrylvl;
        }

        // Example: lvl 3 reads row 2 for the current attributes.
        Dictionary<string, int> attcur = UIUtility.getAttData(marrylvlconf[Marrylvl - 1]["att"][0]);
        toalscore += UIUtility.GetAttToCombpt(attcur, null);

        List<msg_marry_marryeqp> _rings = GameDataManager.marryData.marryeqp;
        if (_rings != null && _rings.Count > 0)
        {
            Variant conf = LoadConfigManager.svrGeneralConfig.GetRingDataWithTpid((int)_rings[0].tpid);
            Dictionary<string, int> ringatt = UIUtility.getAttData(conf);
            toalscore += UIUtility.GetAttToCombpt(ringatt, null);
        }

        Variant curnewatt = getAtt(marrylvlconf[Marrylvl - 1]["att"][0]);
        Variant data = APP.createGroup("nowlvl", curnewatt, "nowpt", _marryInfoData.pt, "nowneedpt", marrylvlconf[marrylvlindex - 1]["pt"]
            , "score", toalscore);

        _toMarry.setcurPropertyInfo(data);

        nextFintingScore();
    }

    /// <summary>
    /// Returns without updating the next-level panel at max level. Otherwise each attribute shown
    /// is the next level's value minus the current one, worked on clones so the config rows stay as
    /// they are. Example: atk 100 now and 150 next gives 50.
    /// </summary>
    public void nextFintingScore()
    {
        int toalscore = 0;
        if (_marryInfoData == null)
        {
            return;
        }
        int Marrylvl = _marryInfoData.lvl;
        int marrylvlindex;
        if (marrylvlconf.Count > Marrylvl && marrylvlconf[Marrylvl] != null)
        {
            marrylvlindex = Marrylvl + 1;
        }
        else
        {
            return;
        }
        Variant curAtts = marrylvlconf[Marrylvl - 1]["att"][0].clone();
        Variant nextAtts = marrylvlconf[marrylvlindex - 1]["att"][0].clone();
        Variant srcAtts = marrylvlconf[marrylvlindex - 1]["att"][0];
        string key = String.Empty;    //当前属性 key
        string nextkey = String.Empty;    //下一级属性 key
        for (int i = 0; i < curAtts.StrKeys.Count; ++i)
        {
            key = curAtts.StrKeys[i];
            for (int j = 0; j < nextAtts.StrKeys.Count; ++j)
            {
                nextkey = nextAtts.StrKeys[j];
                if (key == nextkey)
                {
                    // Keys found only in the next row keep their full value, and keys found only
                    // in the current row are not shown. The score sent is 0.
                    nextAtts[key] = (int)nextAtts[key] - (int)curAtts[key];
                }
            }
        }

        Dictionary<string, int> nativeAtts = UIUtility.getAttData(nextAtts);
        Dictionary<string, int> curlvlAtts = UIUtility.getAttData(curAtts);
        List<msg_marry_marryeqp> _rings = GameDataManager.marryData.marryeqp;
        Variant data1 = getNextAtt(nextAtts);

        Variant data = APP.createGroup("nowlvl", nextAtts, "nextlvl", data1, "score", toalscore);
        _toMarry.setnextPropertyInfo(data);
    }

    #region util

    /// <summary>
    /// 顺序倒序取得
    /// </summary>
    /// <param name="atts"></param>
    /// <returns></returns>
    public Variant getAtt(Variant atts, int percent = 100, bool toint = false)
    {
        string[] attsort = LoadConfigManager.clientGeneralConfig.GetCommonConf("att_sort")._str.split(",");
        Variant data = new Variant();
        int index = 0;
        for (int i = 0; i < atts.StrKeys.Count; ++i)
        {
            string key = atts.StrKeys[i];
            for (int j = 0; j < attsort.Length; j++)
            {
                if (key == attsort[j])
                {
                    index = j;
                    break;
                }
                else
                    index = attsort.Length + 1;
            }
            string attVal = LoadConfigManager.clientGeneralConfig.ChangeThousandToHundred(key.ToString(), atts[key]).ToString();
            string enName = SystemManager.database.GetLanguagePark("wuxun_att_name", key);
            // A name containing "%" loses its last character, and "%" is appended to the value
            // instead. Example: "Crit%" with 5 becomes "Crit" with "5%".
            if (enName.IndexOf("%") > -1)
            {
                enName = enName.Substring(0, enName.Length - 1);
                attVal += "%";
            }
            data.pushBack(APP.createGroup("desc", enName, "tmpNum", attVal, "index", index));
        }

        data._arr.Sort((a, b) => a["index"]._int.CompareTo(b["index"]._int));

        return data;
    }


    /// <summary>
    /// Same ordering as getAtt, but each entry holds only the converted integer value under "desc",
    /// with no name or percent handling.
    /// </summary>
    public Variant getNextAtt(Variant atts)
    {
        string[] attsort = LoadConfigManager.clientGeneralConfig.GetCommonConf("att_sort")._str.split(",");
        Variant data = new Variant();
        int index = 0;
        for (int i = 0; i < atts.StrKeys.Count; ++i)
        {
            string key = atts.StrKeys[i];
            for (int j = 0; j < attsort.Length; j++)
            {
                if (key == attsort[j])
                {
                    index = j;
                    break;
                }
                else
                    index = attsort.Length + 1;
            }
            int curAttVal = (int)LoadConfigManager.clientGeneralConfig.ChangeThousandToHundred(key.ToString(), atts[key]);          
            data.pushBack(APP.createGroup("desc", curAttVal,"index", index));
        }

        data._arr.Sort((a, b) => a["index"]._int.CompareTo(b["index"]._int));

        return data;
    }
    #endregion

    /// <summary>
    /// The pt argument is not read. The bar shows nowpt against the pt of the next-level row, or
    /// the current row at max level. _marryInfoData must be loaded.
    /// </summary>
    public void changelodingbar(int pt, int nowpt)
    {
        if (!GUIManager.MarryPanel.gameObject.activeInHierarchy)
        {
            return;
        }
        int Marrylvl = _marryInfoData.lvl;
        int marrylvlindex;
        if (marrylvlconf.Count != Marrylvl && marrylvlconf[Marrylvl] != null)
        {
            marrylvlindex = Marrylvl + 1;
        }
        else
        {
            marrylvlindex = Marrylvl;
        }
        _toMarry.setptBar(APP.createGroup("nowneedpt",marrylvlconf[marrylvlindex - 1]["pt"],"nowpt",nowpt));
    }

    /// <summary>
    /// Sets the upgrade stone line from the same next-level row as GetMayyRed. With enough cost
    /// items the "enough" format is used, and upgrading opens only when the character level is
    /// strictly above attchk's min. Otherwise the "need" format is used and upgrading stays closed;
    /// a row with no cost shows empty text.
    /// </summary>
    public void setMarryStone()
    {
        if (!GUIManager.MarryPanel.IsShow())
        {
            return;
        }
        if (_marryInfoData == null)
            return;
        string fmt1 = SystemManager.database.GetLanguagePark("marry", "needitemeng");
        string fmt2 = SystemManager.database.GetLanguagePark("marry", "needitem");
        string fmt3 = SystemManager.database.GetLanguagePark("marry", "nextneedlvl");
        int Marrylvl = _marryInfoData.lvl;
        int marrylvlindex;
        if (marrylvlconf.Count != Marrylvl && marrylvlconf[Marrylvl] != null)
        {
            marrylvlindex = Marrylvl + 1;
        }
        else
        {
            marrylvlindex = Marrylvl;
        }
        Variant curlvlconf = marrylvlconf[marrylvlindex - 1];
        string minlvlchk = curlvlconf["attchk"][0]["min"];
        if (curlvlconf.ContainsKey("cost") && curlvlconf["cost"][0]["itm"] != null)
        {
            int itmcnt = getBagItemCount(curlvlconf["cost"][0]["itm"][0]["id"]);
            int itmneed = curlvlconf["cost"][0]["itm"][0]["cnt"];
            string str1;
            if (itmcnt >= itmneed)
            {
                str1 = DebugTrace.Printf(fmt1, itmcnt.ToString(), itmneed.ToString());
                // Example: 3 stones held, 2 needed, level 60 and min 50 gives true; level 50 gives
                // false.
                bool isopen = (long)PlayerManager.characterInfo.level > curlvlconf["attchk"][0]["min"];
                _toMarry.setMarryStone(str1, fmt3, isopen, minlvlchk);
                return;
            }
            else
            {
                str1 = DebugTrace.Printf(fmt2, itmcnt.ToString(), itmneed.ToString());                
            }
            _toMarry.setMarryStone(str1, fmt3, false, minlvlchk);
        }
        else
        {
            string str1 = string.Empty;
            _toMarry.setMarryStone(str1, fmt3, false, minlvlchk);
        }
    }
    private int getBagItemCount(int tpid)
    {
        return PlayerManager.bagPacks.GetItemCount(tpid);
    }
    #endregion
    #region lvlmissPanel
    /// <summary>
    /// Dungeon row for the current marriage level, set by GetLeftTime and reflshlvlmissInfo. Null
    /// until one of them runs.
    /// </summary>
    private Variant _curLvlConf;

    /// <summary>
    /// Picks the dungeon row for the higher of own and mate level and attaches reward info to every
    /// listed dungeon. Each dungeon with the same diff is marked selected, and if several match,
    /// the last sets missionIdx and the reward list. Dungeons before the first match get sucess =
    /// true.
    /// </summary>
    public void reflshlvlmissInfo()
    {
        if(_marryInfoData == null)
        {
            return;
        }
        //当前等级的副本
        int Marrylvl = _marryInfoData.lvl;
        int matelvl = GameDataManager.marryData.getMatelvl();  //对方的夫婦等級
        int wifelvl = Marrylvl <= matelvl ? matelvl : Marrylvl;
        List<Variant> ltplvl = LoadConfigManager.clientGeneralConfig.GetMarryLevelInfos();
        _curLvlConf = LoadConfigManager.clientGeneralConfig.GetCurlvlconf(wifelvl);

        //可以选择的副本
        List<Variant> lvlData = new List<Variant>();
        List<Variant> data = new List<Variant>();
        Variant temp;
        for (int i = 0; i < ltplvl.Count; i++)
        {
            temp = ltplvl[i];
            data.Add(temp);
        }
        //根据ltpid获取副本奖励信息
        Variant mission;
        for (int i = 0; i < data.Count; i++)
        {
            mission = data[i];
            mission["info"] = LoadConfigManager.clientGeneralConfig.GetScriptItem(mission["ltpid"], mission["diff"]);
        }

        bool sucess = true;
        int missionIdx = 0;
        for (int i = 0; i < data.Count; i++)
        {
            mission = data[i];
            //难度要求一致   
            if (mission["diff"] == _curLvlConf["diff"])
            {
                mission["state"] = 1;
                missionIdx = i;
                mission["show"] = 1;
                // Rewards shown are the items of the first awd entry.
                lvlData = mission["info"]["awd"][0]["item"]._arr;
                sucess = false;
            }
            else
            {
                mission["state"] = 0;
                mission["show"] = 0;
            }
            if (sucess)
            {
                mission["sucess"] = true;
            }

        }
           
        _toLVL.showMarryLvl(lvlData);
        _toLVL.SetDataArray(data, missionIdx);
        reflshMissionCnt();


       reflshMissiontime(GameDataManager.marryData.marryLevelInfo());
    }
    /// <summary>
    /// Shows free and buyable entry counts for _curLvlConf, which must already be set.
    /// </summary>
    public void reflshMissionCnt()
    {
        Variant missionCntInfo = GameDataManager.playerEnterData.GetLevelCntInfo(_curLvlConf["ltpid"], _curLvlConf["diff"]);
        string tips1 = SystemManager.database.GetLanguagePark("marry", "maybuy");
        string clkbuy = SystemManager.database.GetLanguagePark("marry", "clkbuy");
        _toLVL.showMissionCnt(APP.createGroup("ramcnt", missionCntInfo["free_cnt"], "rambuycnt", missionCntInfo["buy_cnt"],
            "buy", tips1, "clkbuy",clkbuy));
    }

    /// <summary>
    /// Runs only while the level tab is active. The first running instance of the current diff that
    /// is within its tm minutes since createtm shows as open with a countdown; otherwise the
    /// dungeon shows as closed. Example: tm 30 and 600 seconds elapsed leave 1200 seconds.
    /// </summary>
    public void reflshMissiontime(List<msg_marry_marry_levels> arr)
    {
        if (arr == null || _curRadio != 1)
            return;
        string open = SystemManager.database.GetLanguagePark("marry", "open");
        string noopen = SystemManager.database.GetLanguagePark("marry", "noopen");
        string missionstate = SystemManager.database.GetLanguagePark("marry", "missionstate");
        string ramtime = SystemManager.database.GetLanguagePark("marry", "ramtime");
        int conumsTime = (int)(Connection.cur_server_tm / 1000L);
        for (int i = 0; i < arr.Count; i++)
        {
            msg_marry_marry_levels info = arr[i];
            if (info.diff_lvl == _curLvlConf["diff"])
            {
                Variant lvlconf = LoadConfigManager.svrLevelConfig.get_level_data(info.ltpid);
                int subtm = (int)(conumsTime - (long)info.createtm);
                if (subtm <= lvlconf["tm"] * 60)
                {
                    string strTime = UIUtility.get_time((uint)(lvlconf["tm"] * 60 - subtm));

                    _toLVL.showMissiontime(APP.createGroup("state", 1, "missionstate",missionstate,"isopen",open
                        ,"time",ramtime,"downtime",strTime));

                    _isprocess = true;
                    return;
                }
            }
        }
        if (_isprocess)
        {
            _isprocess = false;
        }
        _toLVL.showMissiontime(APP.createGroup("state", 0,"missionstate",missionstate,"isopen",noopen));

    }
    private bool _isprocess;
    /// <summary>
    /// 副本开启倒计时
    /// </summary>
    /// <param name="tm"></param>
    public void missiontimeProcess(int tm)
    {

    }
  
    /// <summary>
    /// Refuses to buy while free entries remain, refuses when no purchases are left, and otherwise
    /// passes the current dungeon row on to ScriptEnter.
    /// </summary>
    private void clkVipBuy()
    {
        //已经从脚本购买
        string tips = string.Empty;
        Variant missionCntInfo = GameDataManager.playerEnterData.GetLevelCntInfo(_curLvlConf["ltpid"], _curLvlConf["diff"]);

        if (missionCntInfo["free_cnt"] > 0)
        {
            tips = SystemManager.database.GetLanguagePark("scriptenter", "nobuy");//多劳多得
            UIToolTipManager.Instance.ShowPopTipMessage(tips, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }
        else if (missionCntInfo["buy_cnt"] <= 0)
        {
            tips = SystemManager.database.GetLanguagePark("scriptenter", "nobuycnt");//不可购买
            UIToolTipManager.Instance.ShowPopTipMessage(tips, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }
        else
        {
            GUIManager.ScriptEnter.ToEnterScript(_curLvlConf["ltpid"], 0,_curLvlConf["diff"],true,false);
        }
    }
    #endregion
    #region divorceToggle
    /// <summary>
    /// Confirming the dialog calls OpenDivorce, which answers a divorce request with
    /// ReplyDivorce(true).
    /// </summary>
    public void OpenDivorceSelect()
    {
        string tip = SystemManager.database.GetLanguagePark("marry", "Divorce_1");
        UIToolTipManager.Instance.ShowDialogTip(tip, OpenDivorce, null, true, "确 定", "取 消");
    }
    public void DivorForceSucess()
    {
        string tip = SystemManager.database.GetLanguagePark("marry", "DivorceAgree");
        UIToolTipManager.Instance.ShowPopTipMessage(tip, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
    }
    public void DivorForceDefeated()
    {
        string tip = SystemManager.database.GetLanguagePark("marry", "DivorceForce");
        UIToolTipManager.Instance.ShowPopTipMessage(tip, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
    }
    private void OpenDivorce()
    {
        GameDataManager.marryData.ReplyDivorce(true);
    }

    private void OpenfDisagreeDivorce()
    {
        GameDataManager.marryData.ReplyDivorce(false);
    }

    public void DivorceForce()
    {
        string tip = SystemManager.database.GetLanguagePark("marry", "Divorceselect");
    }
    public void DisappearDivrce()
    {
        string tip = SystemManager.database.GetLanguagePark("marry", "DisappearDivrce");
    }
    /// <summary>
    /// A "disappear" divorce is refused while fewer than lose_tm seconds separate the current
    /// server second from _lastlogoff. The same data string is the language key for the confirm
    /// text and the type passed to opennextbox.
    /// </summary>
    private void openDivorceBox(string data)
    {
        if ("disappear" == data)
        {
            int conumTime = (int)(Connection.cur_server_tm / 1000L);
            Variant data1 = LoadConfigManager.svrGeneralConfig.GetMarryseek();
            int divorceOfflineTime = data1["lose_tm"];
            if (conumTime - _lastlogoff < divorceOfflineTime)
            {
                string str = SystemManager.database.GetLanguagePark("marry", "disappearError");
                UIToolTipManager.Instance.ShowPopTipMessage(str, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                return;
            }
        }

        string comsumTips = SystemManager.database.GetLanguagePark("marry", "clickbox");
        string str1 = SystemManager.database.GetLanguagePark("marry", data);
        comsumTips = DebugTrace.Printf(comsumTips, str1);       
        UIToolTipManager.Instance.ShowDialogTip(comsumTips, () => { opennextbox(data); }, null, true, "确 定", "取 消");
    }
    /// <summary>
    /// 开启对应的请求:同意协议离婚;强制离婚;失踪离婚
    /// </summary>
    /// <param name="type"></param>
    private void opennextbox(string type)
    {       
        // Forced and disappearance divorces close the panel right after the request, while the
        // agreement request leaves it open. Any other type does nothing.
        if (type == "agreement")
        {
            GameDataManager.marryData.ApplyDivorce();
        }
        else if (type == "force")
        {
            GameDataManager.marryData.ForceDivorce(true);
            CloseMarry();
        }
        else if (type == "disappear")
        {
            GameDataManager.marryData.ForceDivorce(false);
            CloseMarry();
        }
    }
    #endregion

    #region flower panel
    public void OpenPoseMsg(object data = null)
    {
    }
    /// <summary>
    /// Gates the teleport button; it starts true.
    /// </summary>
    private bool _istrans = true;
    /// <summary>
    /// 刷新情侣志
    /// </summary>
    public void ReflushSweetlvl(s2c_marry_res obj,bool lvlup = false)
    {
        if (obj == null || !GUIManager.MarryPanel.IsShow())
        {
            return;
        }

        int conGrade = LoadConfigManager.clientGeneralConfig.GetCommonConf("cursweetlvl");        
        int nowVal = obj.swlvl % conGrade != 0 ? obj.swlvl % conGrade : 10;
        if (obj.swlvl == 0)
        {
            nowVal = 0;
        }
        int nowgrede = obj.swlvl > 10 ? obj.swlvl / conGrade + 1 : 1;
        if(nowVal > 0 && nowVal % 10 ==0 && obj.swlvl != 10)
        {
            nowgrede-=1;
        }
        int nowlvl = obj.swlvl;

        //色值进度条显示
        string CurPercent = string.Empty;
        // The percent uses the lower of the two partners' sweet levels. It is raised to 1 only
        // after the current percent is read, so level 0 shows per 0.
        int nowactlvl = obj.swlvl >= obj.mateswlvl ?obj.mateswlvl : obj.swlvl;
        uint per = 0;      
        if (sweet_total_lvl.ContainsKey(nowactlvl))
        {
            per = sweet_total_lvl[nowactlvl]["per"];
            CurPercent = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ui_text", "curper"), per.ToString());
        }
        else
        {            
            CurPercent = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ui_text", "curper"), per.ToString());
        }
        string NextPercent = string.Empty;
        if(nowactlvl <= 0)
        {
            nowactlvl = 1;
        }

        int grede = 0;
        if (sweet_total_lvl.ContainsKey(nowactlvl + conGrade))
        {
            // Example with cursweetlvl 10: nowactlvl 7 reads row 17 and shows grade 16/10+1 = 2.
            grede = (nowactlvl + conGrade - 1) / conGrade + 1;
            NextPercent = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ui_text", "nexrper"), sweet_total_lvl[nowactlvl + conGrade]["per"]._str, grede.ToString());
        }
        string Intro = SystemManager.database.GetLanguagePark("ui_text", "descstr");

        _toHeart.SetPercent(CurPercent, NextPercent, Intro);

        //等级早现
        _toHeart.SetGradeHearts(nowVal,lvlup);       
      
        //三个属性等级显示       
        int Mylvl = obj.mateswlvl > 0 ? (obj.mateswlvl - 1)/ conGrade + 1: 0;
        _toHeart.SetMyGrade(SystemManager.database.GetLanguagePark("ui_text","myatt") + DebugTrace.Printf(SystemManager.database.GetLanguagePark("ui_text", "gradeprt"), nowgrede.ToString()));
        _toHeart.SetTAGrade(SystemManager.database.GetLanguagePark("ui_text", "taratt") + DebugTrace.Printf(SystemManager.database.GetLanguagePark("ui_text", "gradeprt"), Mylvl.ToString()));

        _toHeart.SetCurGrade(nowgrede);
        _toHeart.SetCurLevel(nowVal);
        _toHeart.SetCurLevelStr(nowlvl);

        int Nextlvl;
        // Without a next sweet row, Nextlvl becomes 0, the next-level display is hidden and the
        // target points shown are 0.
        if (sweetlvlconf.ContainsKey(nowlvl + 1))
        {
            Nextlvl = nowlvl + 1;
        }
        else
        {
            Nextlvl = 0;
            _toHeart.HideNextLevel();
        }
        _toHeart.SetNextLevelStr(Nextlvl);

        if (sweetlvlconf.ContainsKey(Nextlvl))
        {
            _toHeart.SetSweetPt(obj.swpt,sweetlvlconf[Nextlvl]["pt"]);           
        }
        else
        {
            _toHeart.SetSweetPt(obj.swpt,0);
        }       

        uint minvalue = 0;
        if (sweetlvlconf[Nextlvl].ContainsKey("attchk"))
        {
            for (int idx = 0; idx < sweetlvlconf[Nextlvl]["attchk"].Count; idx++)
            {
                Variant temp = sweetlvlconf[Nextlvl]["attchk"][idx];
                // The marry_lv requirement takes equal when present and min otherwise.
                if ((string)temp["name"] == "marry_lv")
                {
                    if (temp.ContainsKey("equal"))
                    {
                        minvalue = temp["equal"];
                    }
                    else if (temp.ContainsKey("min"))
                    {
                        minvalue = temp["min"];
                    }
                }
            }
        }
        if(minvalue > 0)
        {
            int wifelvl = LoadConfigManager.clientGeneralConfig.GetCommonConf("curlvl");
            // Splits the required value into two display levels using curlvl. Example: curlvl 5
            // and minvalue 12 give 3 and 2.
            int marrylvl = (int)(minvalue - 1) / wifelvl + 1;
            int wifelvlcur = (int)(minvalue) - (marrylvl - 1) * wifelvl;
            // Without marriage data the own level counts as 1. The text is green when the
            // requirement is met and red otherwise.
            uint ptcurlvl = (uint)(_marryInfoData == null ? 1 : _marryInfoData.lvl);  //情侣的婚姻等级

            bool isopenup = false;
            if (ptcurlvl >= minvalue)
            {
                isopenup = true;
            }
            _toHeart.SetCanUp(isopenup);
            string color = (ptcurlvl < minvalue ? "[ff0000]" : "[00ff00]");
            _toHeart.SetNeedSweetlvl(color + DebugTrace.Printf(SystemManager.database.GetLanguagePark("ui_text","marrystr"),
                SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_level_" + marrylvl),
                SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_level_" + wifelvlcur)));
        }
        else
        {
            _toHeart.SetNeedSweetlvl(string.Empty);
        }

        //属性的值
        int atttotalvl = 0;
        Variant nowIndex = new Variant();
        Dictionary<string, int> curatts = new Dictionary<string, int>();
        curatts.Add("atk_in_add", 0);
        curatts.Add("def_in_add", 0);
        curatts.Add("hp_in_add", 0);
        curatts.Add("atk_rate_in_add", 0);
        curatts.Add("miss_rate_in_add", 0);
        curatts.Add("extra_add_all_atk_val", 0);
        curatts.Add("extra_sub_all_atk_val", 0);
        // Current values start at 0 for the seven shown keys and are filled from the current sweet
        // row; keys outside those seven are ignored.
        if (nowlvl > 0)
        {
            nowIndex = sweetlvlconf[nowlvl]["att"][0];

            Dictionary<string, int> attcur = UIUtility.getAttData(nowIndex);
            atttotalvl = UIUtility.GetAttToCombpt(attcur, null);
            foreach (KeyValuePair<string, int> item in attcur)
            {
                string key = item.Key;
                int val = item.Value;
                if (curatts.ContainsKey(key))
                {
                    curatts[key] = (int)LoadConfigManager.clientGeneralConfig.ChangeThousandToHundred(key, nowIndex[key]);
                }
            }
        }

        // Next values are the next row minus the current one. Example: atk_in_add 20 now and 35
        // next gives 15. Keys missing from the next row keep the current value, and at the top
        // level all seven are 0.
        Dictionary<string, int> curnextatt = new Dictionary<string, int>(curatts);
        if (Nextlvl > 0)
        {
            //计算进度值
            Variant nextIndex = sweetlvlconf[nowlvl + 1]["att"][0];
            Dictionary<string, int> attnext = UIUtility.getAttData(nextIndex);
            foreach (var item in attnext)
            {
                string key = item.Key;
                int val = item.Value;
                if (curnextatt.ContainsKey(key))
                {
                    curnextatt[key] = (int)LoadConfigManager.clientGeneralConfig.ChangeThousandToHundred(key, nextIndex[key]) - curnextatt[key];
                }
            }
        }
        else
        {
            curnextatt = new Dictionary<string, int>();
            curnextatt.Add("atk_in_add", 0);
            curnextatt.Add("def_in_add", 0);
            curnextatt.Add("hp_in_add", 0);
            curnextatt.Add("atk_rate_in_add", 0);
            curnextatt.Add("miss_rate_in_add", 0);
            curnextatt.Add("extra_add_all_atk_val", 0);
            curnextatt.Add("extra_sub_all_atk_val", 0);
        }

        _toHeart.SetAttsinfo(curatts, obj.swpt, atttotalvl, curnextatt);
    }


    #endregion

    #region flower
    private uint _sendtpid;
    private Variant _recvdata;
    /// <summary>
    /// Hot-sale flower entry, set by hotSellRefresh while its sale window is open; getFlowers
    /// offers it.
    /// </summary>
    private ShopItmsInfo _hotdata;

    /// <summary>
    /// Nothing opens when no flower is available.
    /// </summary>
    public void OpenSendFlower()
    {
        List<uint> arr = getFlowers();
        if (arr == null || arr.Count <= 0)
        {
            return;
        }
        Variant data = new Variant();
        _sendFlowers.OpenFlowerPanel(arr, GetMarryName());
    }

    public void SendFlowerSucc(object data)
    {
        
    }

    public void ReceiveFlower(object data)
    {
       
    }

  
    private void showSendInfo(Variant itemdata)
    {
    }

    private void showRecvInfo(Variant data)
    {
    }

    private void showIteminfo(Variant data)
    {
    }

    private void showItemList()
    {
    }

    /// <summary>
    /// Offers the ids in the comma-separated floweritems setting that have an item config; items
    /// without "ignoremate" are offered only to married players. Convert.ToUInt32 throws on a
    /// non-numeric id.
    /// </summary>
    private List<uint> getFlowers()
    {
        string[] idArr = LoadConfigManager.clientGeneralConfig.GetCommonConf("floweritems")._str.split(",");       
        if (idArr == null || idArr.Length <= 0)
        {
            return null;
        }

        List<uint> dataArr = new List<uint>();
        dataArr = new List<uint>();
        for (int i = 0; i < idArr.Length; i++)
        {
            Variant itmConf = LoadConfigManager.svrItemConfig.get_item_conf(Convert.ToUInt32(idArr[i]));
            if(itmConf == null)
            {
                continue;
            }
            if (!itmConf["conf"].ContainsKey("ignoremate"))
            {
                if(PlayerManager.characterInfo.marryid <= 0)
                {
                    continue;
                }
            }
            dataArr.Add(Convert.ToUInt32(idArr[i]));

        }

        // A stored hot-sale entry is added without checking the bag, while the configured hot item
        // is added only when the bag holds it. An id already in the list can be added again.
        if(_hotdata != null)
        {
            dataArr.Add(_hotdata.tpid);
        }
        else
        {
            uint tpid = LoadConfigManager.clientGeneralConfig.GetCommonConf("flowerhotitem");
            if (tpid > 0)
            {
                int cnt = PlayerManager.bagPacks.GetItemCount((int)tpid);
                if (cnt > 0)
                {
                    dataArr.Add(Convert.ToUInt32(tpid));
                }
            }          
        }

        return dataArr;
    }

    #region eventcall back
    private void flowerEventCB(string type, Variant data = null)
    {
     
    }
    #endregion

    /// <summary>
    /// When no market data is cached, it only requests the data and returns, so a later call does
    /// the lookup. The configured hot item is stored only inside its sale window. Example: stm 1000
    /// and estm 3600 accept seconds 1001 to 4599.
    /// </summary>
    public void hotSellRefresh()
    {
        NetSocket.Request.s2c_get_dbmkt_itm_res dbmarket = GameDataManager.itemData.get_dbmkt_itm1();
        if (dbmarket == null)
        {
            GameDataManager.itemData.get_dbmkt_itm();
            return;
        }
        uint tpid = LoadConfigManager.clientGeneralConfig.GetCommonConf("flowerhotitem");
        if (tpid <= 0)
        {
            return;
        }
        Variant itmConf = LoadConfigManager.svrItemConfig.get_item_conf(tpid);
        if (itmConf == null)
        {
            return;
        }
        for (int i = 0; i < dbmarket.itms.Count; i++)
        {
            ShopItmsInfo itms = dbmarket.itms[i];
            if (tpid == itms.tpid)
            {
                if (itms.stm > 0)
                {
                    int timer = (int)(Connection.cur_server_tm / 1000L);
                    if (itms.stm < timer && itms.stm + itms.estm > timer)
                    {
                        _hotdata = itms;
                    }
                }
                break;
            }
        }
        if (_hotdata == null)
        {
            return;
        }
    }

    #region
    /// <summary>
    /// Marriage level rows, fetched on first use and cached; row i describes level i+1. A null
    /// result is fetched again on the next access.
    /// </summary>
    private List<Variant> marrylvlconf
    {
        get
        {
            if(_marryLvlConf == null)
            {
                _marryLvlConf = LoadConfigManager.svrGeneralConfig.GetMarrylvl();
            }
            return _marryLvlConf;
        }
    }
    private List<Variant> _marryLvlConf;
    /// <summary>
    /// Sweet level rows keyed by sweet level number, fetched on first use and cached.
    /// </summary>
    private Variant sweetlvlconf
    {
        get
        {
            if (_sweetlvlconf == null)
            {
                _sweetlvlconf = LoadConfigManager.svrGeneralConfig.GetSweetlvl();
            }
            return _sweetlvlconf;
        }
    }
    private Variant _sweetlvlconf;

    /// <summary>
    /// Percent rows keyed by sweet level, read by ReflushSweetlvl; fetched on first use and cached.
    /// </summary>
    private Variant sweet_total_lvl
    {
        get
        {           
            if (_sweet_total_lvl == null)
            {
                _sweet_total_lvl = LoadConfigManager.svrGeneralConfig.GetSweetTotallvl();
            }
            return _sweet_total_lvl;
        }
    }
    private Variant _sweet_total_lvl;

    private Variant flowerActConf
    {
        get
        {
            if (_flowerrnkconf == null)
            {
                _flowerrnkconf = LoadConfigManager.svrGeneralConfig.GetFlowerAct();
            }
            return _flowerrnkconf;
        }
    }
    private Variant _flowerrnkconf;
    #endregion
    #endregion
}
