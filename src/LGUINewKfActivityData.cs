/*
 * Builds and drives the client side of a new-server activity window. _fomatKfActConf turns the
 * server's list of open activities into kf_info tab rows, filtered by config and player camp and
 * sorted by their sort value. RefreshActivityInfo stores the selected tab (mode, type, id) and
 * pushes that tab's data to NewServerActive or FestivalPanel. OnGetAwdInfo, _onEvtBack and
 * evtCallBack then act on that stored selection, so a tab must be selected before award events
 * arrive. Card, investment and gift updates write per-tab red-dot counts into ChargeBackRedTips
 * and ask MainGUIPanel, when it exists, to redraw its reminders. first_mode, third_mode and
 * kf_info are plain data rows passed between these steps and the panels.
 */
using Cross;
using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Holds the selected tab and the red-dot counters shared by every method; state lives per
/// instance, except mode 103, which routes through the instance held in
/// GameDataManager.lguiNewKfActivityData.
/// </summary>
public class LGUINewKfActivityData
{
    //接口变量
    protected List<kf_info> _activityConfArr;
    /// <summary>
    /// Red-dot counts per sidebar slot: 0 is mode-9 gift rows, 1 is card idx 0, 2 is card idx 1, 3
    /// is level investment, 4 is card idx 2 and 5 is the weekly investment day state.
    /// </summary>
    public int[] ChargeBackRedTips = new int[6] { 0, 0, 0, 0, 0, 0 };   // 为了迎新活动左侧标签标示红点数量
    /// <summary>
    /// One day in milliseconds: 24 × 3600 × 1000 = 86400000.
    /// </summary>
    protected long _oneDay = 86400000L;

    /// <summary>
    /// Builds the list lazily on first read and afterwards returns the cache, so fresh server data
    /// appears only after _fomatKfActConf is called again. If the server list is null, the first
    /// read returns null, but the field has already been set to an empty list, so the next read
    /// returns that empty list.
    /// </summary>
    public List<kf_info> activityConfArr
    {
        get
        {
            if (_activityConfArr == null)
                return _fomatKfActConf();
            else
                return _activityConfArr;
        }
    }

    public LGUINewKfActivityData()
    {

    }

    /// <summary>
    /// Rebuilds the tab list: for each open activity it looks up the general config by type and id,
    /// copies times and ordering fields, keeps camp-specific tabs only for the matching camp, then
    /// sorts ascending by sort.
    /// </summary>
    public List<kf_info> _fomatKfActConf()
    {
        // Runs cardData.initTZAwd once per instance, on the first build only.
        if (_isFirstOpen)
        {
            _isFirstOpen = false;
            GameDataManager.cardData.initTZAwd();
        }
        // The cache is reset before the null check, so a missing server list still leaves an empty
        // list behind.
        _activityConfArr = new List<kf_info>();
        Variant allKfActConfRet = GameDataManager.newActivityData.getOpenKFActCliConf();
        if (allKfActConfRet == null)
            return null;
        kf_info _cdata = null;
        Variant bhzConf = null;
        Variant act_tmConf = null;
        long csTime = NetSocket.Connection.cur_server_tm;
        for (int i = 0; i < allKfActConfRet._arr.Count; i++)
        {
            Variant allActConf = allKfActConfRet._arr[i];
            _cdata = new kf_info();
            _cdata.type = allActConf["type"]._str;
            _cdata.id = allActConf["id"]._int;

            bhzConf = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId(_cdata.type, _cdata.id);
            // Shopping activities are kept even without a general config entry; every other type
            // without one is skipped.
            if (bhzConf == null && _cdata.type != GameDataManager.newActivityData.TYPE_SHOPPING)
                continue;
            // act_tmConf is declared outside the loop, so it is cleared when there is no config;
            // otherwise the previous entry's times would be copied onto this one.
            if (bhzConf != null)
                act_tmConf = GameDataManager.activityData.set_time_str(allActConf);
            else
            {
                if (_cdata != null)
                    act_tmConf = null;
            }
            if (act_tmConf != null)
            {
                // Server times are milliseconds and are stored as seconds, e.g. 1700000000123 /
                // 1000 = 1700000000; rows without time config keep 0.
                _cdata.act_over = act_tmConf["act_over"]._int64 / 1000;
                _cdata.act_start = act_tmConf["act_start"]._int64 / 1000;
            }
            // Only the first tmchk entry supplies cltm and optm.
            _cdata.cltm = allActConf["tmchk"][0]["cltm"]._int;
            _cdata.optm = allActConf["tmchk"][0]["optm"]._int;
            _cdata.sort = allActConf["sort"]._int;
            // Rows with sort 4 are camp-specific: camp 1 keeps only id 16 and camp 2 keeps only id
            // 17, so any other camp gets neither.
            if (_cdata.sort == 4)
            {
                if (PlayerManager.characterInfo.camp == 1 && _cdata.id == 16)
                    _activityConfArr.Add(_cdata);
                if (PlayerManager.characterInfo.camp == 2 && _cdata.id == 17)
                    _activityConfArr.Add(_cdata);
            }
            else
                _activityConfArr.Add(_cdata);
        }
        // List.Sort is not stable, so rows with equal sort values may come out in any order.
        _activityConfArr.Sort((a, b) => a.sort.CompareTo(b.sort));

        return _activityConfArr;
    }

    private bool _isFirstOpen = true;

    /// <summary>
    /// Converts the connection's millisecond clock to whole seconds by truncating division, e.g.
    /// 1234567 → 1234.
    /// </summary>
    public long getServerTime()
    {
        long ftmp_server_tm = NetSocket.Connection.cur_server_tm / 1000;
        return ftmp_server_tm;
    }

    /// <summary>
    /// With isNeedYear the stamp becomes a DateTime and is formatted by UIUtility; otherwise
    /// TimerManager formats the raw stamp.
    /// </summary>
    public string TimeStampToTime(uint timeStamp, bool isNeedYear)
    {
        if (isNeedYear)
        {
            DateTime dtDest = APP.Instance.timer.ConvertIntDateTime(timeStamp);
            return UIUtility.strGetFormatTime(dtDest);
        }
        else
        {
            return TimerManager.get_time_ydms(timeStamp);
        }
    }



    //标签页按钮点击消息
    public void SendTitleMessage(uint mode, string type, int id)
    {
        // Passing all three values through makes RefreshActivityInfo store them as the new
        // selection before refreshing.
        RefreshActivityInfo(mode, type, id);
    }

    /// <summary>
    /// Starts travel to the map point and sets LoadOverAct so that, once loading finishes,
    /// auto-kill starts at the same coordinates; the assignment replaces any earlier LoadOverAct.
    /// </summary>
    public void GotoPos(int mapid, int x, int y)
    {
        AImgr.goto_map((uint)mapid, (uint)x, (uint)y, true);    // 跳转完成后杀怪
        SystemManager.Loading.LoadOverAct = () =>
        {
            GUIManager.CopyGuidePanel.autokillmon((uint)mapid, (uint)x, (uint)y);
        };
    }

    //刷新活动信息
    public void RefreshActivityInfo(uint mode = 0, string type = "", int id = 0)
    {
        // The selection changes only when mode, id and type are all set; e.g. mode 3 with an empty
        // type keeps the old selection and redraws it.
        if (mode != 0 && id != 0 && !type.IsNullOrEmpty())
        {
            _curSelectActMode = mode;
            _curSelectActType = type;
            _curSelectActId = id;
        }
        if (_curSelectActMode == 1 || _curSelectActMode == 2)
        {
            GameDataManager.newActivityData.flush_normal_act((uint)_curSelectActId);
        }
        else if (_curSelectActMode == 3)
        {
            if (_curSelectActType == GameDataManager.newActivityData.TYPE_RANKACT)
            {
                third_mode lfirstMode = GameDataManager.newActivityData.GetRankInfo(_curSelectActId);
                if (lfirstMode != null)
                    GUIManager.NewServerActive.InitDayContent1(lfirstMode);
            }
            else if (_curSelectActType == GameDataManager.newActivityData.TYPE_YBACT)
            {
                ybract YbMode = GameDataManager.newActivityData.GetYbRankInfo(_curSelectActId);
                if (YbMode != null)
                    GUIManager.NewServerActive.InitDay4_1(YbMode);
            }
        }
        else if (_curSelectActMode == 9)
        {
            // Mode 9 shows the gift row picked by _awdInfoIdx, which the buyShopAct event sets,
            // flattened into tpid,cnt pairs, e.g. two items → [tpid1, cnt1, tpid2, cnt2].
            Variant allItem = getAllNineModAwd((uint)_curSelectActId);
            int btnState = GameDataManager.newActivityData.getBuyBtnState(_awdInfoIdx, (uint)_curSelectActId);
            List<int> _showAwd = new List<int>();
            for (int i = 0; i < allItem._arr[(int)_awdInfoIdx].Length; i++)
            {
                _showAwd.Add(allItem._arr[(int)_awdInfoIdx]._arr[i]["tpid"]._int);
                _showAwd.Add(allItem._arr[(int)_awdInfoIdx]._arr[i]["cnt"]._int);
            }
            GUIManager.NewServerActive.InitContent1(_showAwd, btnState);
            // All four gift rows are checked for state 1 to build the red dots; e.g. states
            // 1,0,1,2 give a count of 2 in slot 0.
            int redBtnState1 = GameDataManager.newActivityData.getBuyBtnState(0, (uint)_curSelectActId);
            int redBtnState2 = GameDataManager.newActivityData.getBuyBtnState(1, (uint)_curSelectActId);
            int redBtnState3 = GameDataManager.newActivityData.getBuyBtnState(2, (uint)_curSelectActId);
            int redBtnState4 = GameDataManager.newActivityData.getBuyBtnState(3, (uint)_curSelectActId);
            GUIManager.NewServerActive.SetRedGift(redBtnState1, redBtnState2, redBtnState3, redBtnState4);
            ChargeBackRedTips[0] = (redBtnState1 == 1 ? 1 : 0) 
                                + (redBtnState2 == 1 ? 1 : 0) 
                                + (redBtnState3 == 1 ? 1 : 0) 
                                + (redBtnState4 == 1 ? 1 : 0);
            // MainGUIPanel can be null before the main UI exists, so the reminder refresh is
            // skipped then.
            if (GUIManager.MainGUIPanel != null)
                GUIManager.MainGUIPanel.ShowUIRemind();
        }
        else if(_curSelectActMode == 100)
        {
            // The lookup always uses type "awdact", whatever _curSelectActType holds.
            Variant conf = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId("awdact", _curSelectActId);
            Variant _timeData = GameDataManager.activityData.set_time_str(conf);
            if (_timeData != null)
            {
                long _svrTime = NetSocket.Connection.cur_server_tm;
                if (_timeData.ContainsKey("act_over"))
                {
                    // act_over and the server clock are both milliseconds, so 90000 ms remaining
                    // shows as 90 seconds.
                    long lefttime = long.Parse(_timeData["act_over"]._str) - _svrTime;
                    GUIManager.FestivalPanel.SetFestivalOverTime(1, (int)(lefttime / 1000));
                }
            }
            List<int> loginDayInfo = GameDataManager.newActivityData.GetContinueLoginData(_curSelectActId);
            // The tab shows a red dot if any day's state is 1.
            bool lshowRedTable = false;
            if (loginDayInfo != null)
            {
                for (int i = 0; i < loginDayInfo.Count; i++)
                {
                    if (loginDayInfo[i] == 1)
                    {
                        lshowRedTable = true;
                    }
                }
            }
            if (lshowRedTable)
                GUIManager.FestivalPanel.SetRedTable(1, 1);
            else
                GUIManager.FestivalPanel.SetRedTable(1, 0);
            if (loginDayInfo != null)
                GUIManager.FestivalPanel.InitFestivalContent(loginDayInfo);
        }
        else if (_curSelectActMode == 101)
        {            
            List<int> loginDayInfo = GameDataManager.newActivityData.GetContinueLoginData(_curSelectActId);
            if (loginDayInfo != null)
            {
                // Rebuilds the online-time counter from its saved value plus seconds elapsed since
                // characterInfo.serverTime, e.g. 3600 + 120000 ms / 1000 = 3720.
                PlayerManager.characterInfo.cdol_tm = PlayerManager.characterInfo.cdol_tm_old + (uint)((NetSocket.Connection.cur_server_tm - PlayerManager.characterInfo.serverTime) / 1000);

                bool lshowRedTable = false;
                for (int i = 0; i < loginDayInfo.Count; i++)
                {
                    if (loginDayInfo[i] == 1)
                    {
                        lshowRedTable = true;
                    }
                }
                if (lshowRedTable)
                    GUIManager.FestivalPanel.SetRedTable(2, 1);
                else
                    GUIManager.FestivalPanel.SetRedTable(2, 0);
                GUIManager.FestivalPanel.InitFestivalContent(loginDayInfo);
            }
            else
                GUIManager.FestivalPanel.SetRedTable(2, 0);
        }
        else if (_curSelectActMode == 102)
        {
            // Mode 102 repeats the mode 100 flow, but for festival tab 7.
            Variant conf = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId("awdact", _curSelectActId);
            Variant _timeData = GameDataManager.activityData.set_time_str(conf);
            if (_timeData != null)
            {
                long _svrTime = NetSocket.Connection.cur_server_tm;
                if (_timeData.ContainsKey("act_over"))
                {
                    long lefttime = long.Parse(_timeData["act_over"]._str) - _svrTime;
                    GUIManager.FestivalPanel.SetFestivalOverTime(7, (int)(lefttime / 1000));
                }
            }
            List<int> loginDayInfo = GameDataManager.newActivityData.GetContinueLoginData(_curSelectActId);
            if (loginDayInfo != null)
            {
                bool lshowRedTable = false;
                for (int i = 0; i < loginDayInfo.Count; i++)
                {
                    if (loginDayInfo[i] == 1)
                    {
                        lshowRedTable = true;
                    }
                }
                if (lshowRedTable)
                    GUIManager.FestivalPanel.SetRedTable(7, 1);
                else
                    GUIManager.FestivalPanel.SetRedTable(7, 0);
                GUIManager.FestivalPanel.InitFestivalContent(loginDayInfo);
            }
            else
                GUIManager.FestivalPanel.SetRedTable(7, 0);
        }
        else if (_curSelectActMode == 103)
        {
            // Goes through the instance held by GameDataManager, with radio index 12, not through
            // this object.
            GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 12);
        }
        else if (_curSelectActMode == 4)
        {
            // Mode 4 shows rank info without checking the activity type.
            third_mode lfirstMode = GameDataManager.newActivityData.GetRankInfo(_curSelectActId);
            if (lfirstMode != null)
                GUIManager.NewServerActive.InitDayContent1(lfirstMode);
        }
    }

    //根据宝箱状态个数获取初始标签
    public int GetGiftBoxStatus(int selectId)
    {
        int redBtnState1 = GameDataManager.newActivityData.getBuyBtnState(0, (uint)selectId);
        int redBtnState2 = GameDataManager.newActivityData.getBuyBtnState(1, (uint)selectId);
        int redBtnState3 = GameDataManager.newActivityData.getBuyBtnState(2, (uint)selectId);
        int redBtnState4 = GameDataManager.newActivityData.getBuyBtnState(3, (uint)selectId);
        if (redBtnState1 == 1)
            return 1;
        if (redBtnState2 == 1)
            return 2;
        if (redBtnState3 == 1)
            return 3;
        if (redBtnState4 == 1)
            return 4;
        return 1;
    }

    /// <summary>
    /// Called after an award is claimed: suppresses the item-success popup, clears ItemsStr, then
    /// redraws the stored selection by mode; mode 9 redraws nothing here, and unlisted modes fall
    /// back to RefreshActivityInfo.
    /// </summary>
    public void OnGetAwdInfo()
    {
        GUIManager.GetItmSuccessPanel.needshow = false;
        ItemsStr = string.Empty;
        // Fetched for every mode, though only modes 1 and 2 pass it on.
        awdacts awdAct = GameDataManager.newActivityData.GetAwdActInfo((uint)_curSelectActId);
        if (_curSelectActMode == 1)//一种签到形式
        {
            GameDataManager.newActivityData._refershFirMode(awdAct, _curSelectActType, _curSelectActId);
        }
        else if (_curSelectActMode == 2)
        {
            GameDataManager.newActivityData._refreshSecMode(awdAct, _curSelectActType, _curSelectActId);
        }
        else if (_curSelectActMode == 3)
        {
            // Called without arguments, so it redraws the stored selection.
            RefreshActivityInfo();
        }
        else if (_curSelectActMode == 9)
        {

        }
        else if (_curSelectActMode == 100)//节日活动领奖
        {
            List<int> loginDayInfo = GameDataManager.newActivityData.GetContinueLoginData(_curSelectActId);
            bool lshowRedTable = false;
            if (loginDayInfo != null)
            {
                for (int i = 0; i < loginDayInfo.Count; i++)
                {
                    if (loginDayInfo[i] == 1)
                    {
                        lshowRedTable = true;
                    }
                }
                if (lshowRedTable)
                    GUIManager.FestivalPanel.SetRedTable(1, 1);
                else
                    GUIManager.FestivalPanel.SetRedTable(1, 0);
                GUIManager.FestivalPanel.InitFestivalContent(loginDayInfo);
            }
        }
        else if (_curSelectActMode == 101)
        {           
            // Unlike mode 100, this branch and the 102 branch loop over the list without a null
            // check.
            List<int> loginDayInfo = GameDataManager.newActivityData.GetContinueLoginData(_curSelectActId);
            bool lshowRedTable = false;
            for (int i = 0; i < loginDayInfo.Count; i++)
            {
                if (loginDayInfo[i] == 1)
                {
                    lshowRedTable = true;
                }
            }
            if (lshowRedTable)
                GUIManager.FestivalPanel.SetRedTable(2, 1);
            else
                GUIManager.FestivalPanel.SetRedTable(2, 0);
            GUIManager.FestivalPanel.InitFestivalContent(loginDayInfo);            
        }
        else if (_curSelectActMode == 102)//新增活动-需要玩家 节日
        {
            List<int> loginDayInfo = GameDataManager.newActivityData.GetContinueLoginData(_curSelectActId);
            bool lshowRedTable = false;
            for (int i = 0; i < loginDayInfo.Count; i++)
            {
                if (loginDayInfo[i] == 1)
                {
                    lshowRedTable = true;
                }
            }
            if (lshowRedTable)
                GUIManager.FestivalPanel.SetRedTable(7, 1);
            else
                GUIManager.FestivalPanel.SetRedTable(7, 0);
            GUIManager.FestivalPanel.InitFestivalContent(loginDayInfo);
        }
        else
            RefreshActivityInfo();
    }
    /// <summary>
    /// Text set through _setItemStr and cleared on each OnGetAwdInfo call.
    /// </summary>
    private string ItemsStr = string.Empty;
    public void _setItemStr(string itemStr)
    {
        ItemsStr = itemStr;
    }

    public string GetItemStr()
    {
        return ItemsStr;
    }

    //用户界面消息处理
    public uint _curSelectActMode = 0;  //标签模式：加速任务 7天登陆
    public int _curSelectActId = 0; //标签ID 神器 角色 英豪 比奇 卡百
    public string _curSelectActType = string.Empty;

    /// <summary>
    /// Dispatches UI event strings; award events carry par as comma-separated numbers, such as
    /// "actid,awdid" or "actid,awdid,index".
    /// </summary>
    public void _onEvtBack(string type, string par)
    {
        if (type == "radio")
        {

        }
        else if (type == "clkGetLvlAwd")//获取加速任务奖励
        {
            _getAwdActAwd(par);
        }
        else if (type == "getAwd")
        {
            GameDataManager.newActivityData.get_normal_act_awds();
        }
        //七日连终-领取个人排名奖励 
        else if (type == "clkGetRankAwd")
        {
            first_mode act_Awd = new first_mode();
            // par "12,3" gives actid 12 and awdid 3; only those two fields of the row are filled
            // before the request.
            act_Awd.actid = Convert.ToUInt32(par.split(",")[0]);
            act_Awd.awdid = Convert.ToUInt32(par.split(",")[1]);
            GameDataManager.newActivityData._getRankAwd(act_Awd);
        }
        //玉佩狂人-领取个人排名奖励 
        else if (type == "clkGetRankAwdyb")
        {
            first_mode act_Awd = new first_mode();
            act_Awd.actid = Convert.ToUInt32(par.split(",")[0]);
            act_Awd.awdid = Convert.ToUInt32(par.split(",")[1]);
            GameDataManager.newActivityData._getRankAwdyb(act_Awd);
        }
        else if (type == "getFirstRankAwd")
        {

        }
        else if (type == "onClose")
        {

        }
        else if (type == "firstModTileFin")
        {
            OnGetAwdInfo();
        }
        else if (type == "spreeRadio")
        {
            //进度条标签点击
        }
        else if (type == "buyShopAct")//购买商城活动道具
        {
            // int.TryParse leaves 0 on bad input, so an unreadable par selects gift row 0; the
            // index stays stored for the next mode 9 refresh.
            _awdInfoIdx = 0;
            int _idx = 0;
            int.TryParse(par, out _idx);
            _awdInfoIdx = (uint)_idx;
            // Builds a one-item purchase for the tooltip shop from the tpid of the chosen row of
            // the current activity, with usegold set to true.
            TempShop heirloom = new TempShop();
            heirloom.buyType = "shop";
            heirloom.tpid = (uint)GameDataManager.newActivityData.getCurBuyTpid((int)_awdInfoIdx, (uint)_curSelectActId);
            heirloom.npcid = 0;
            heirloom.mktp = 1;
            heirloom.buydata = null;
            heirloom.gift_cid = -1;
            heirloom.cnt = 1;
            heirloom.usegold = true;
            UIToolTipManager.Instance.ToolTipShop.Show(heirloom);
        }
        else if (type == "Active_Festival_Title")
        {
            _getAwdActAwd(par);
        }
    }
    /// <summary>
    /// Gift row index set by buyShopAct and read by the mode 9 refresh; it persists between calls.
    /// </summary>
    public uint _awdInfoIdx = 0;//签到奖励循环时的索引


    /// <summary>
    /// Returns one drop list per shop item of the activity, in ascending order of the item keys
    /// (e.g. keys 5,2,9 are read as 2,5,9), or null when the activity has no shopping config.
    /// </summary>
    protected Variant getAllNineModAwd(uint actid)
    {
        Variant _allItems = new Variant();
        Variant conf = LoadConfigManager.svrGeneralConfig.GetShoppingActConf(actid);
        if (conf == null)
            return null;
        Variant _shopItm;
        Variant _shopItm2 = new Variant();
        List<int> _indexArr = new List<int>();
        for (int i = 0; i < conf["item"].IntKeys.Count; i++)
        {
            _indexArr.Add(conf["item"].IntKeys[i]);
        }
        _indexArr.Sort();
        for (int i = 0; i < _indexArr.Count; i++)
        {
            _shopItm2.pushBack(conf["item"][_indexArr[i]]);
        }
        foreach (Variant item in _shopItm2._dct)
        {
            _shopItm = LoadConfigManager.svrItemConfig.get_item_conf(item["tpid"]._uint);//d道具信息
            // Items missing from item config, or lacking itempkg, contribute no row; only the
            // first package's dpid is expanded for the player.
            if (_shopItm == null || !_shopItm["conf"].ContainsKey("itempkg"))
                continue;
            _allItems.pushBack(LoadConfigManager.clientGeneralConfig.GetGetDropItms(_shopItm["conf"]["itempkg"][0]["dpid"]._int, PlayerManager.characterInfo));
        }
        return _allItems;
    }

    //领取七天登陆、节日活动、等级奖励奖励
    protected void _getAwdActAwd(string data)
    {
        if (data.IsNullOrEmpty())
            return;
        if (data.split(",").Length >= 3)
        {
            uint actid = Convert.ToUInt32(data.split(",")[0]);
            uint awdid = Convert.ToUInt32(data.split(",")[1]);
            uint index = Convert.ToUInt32(data.split(",")[2]);
            GameDataManager.newActivityData.get_normal_act_awds(actid, awdid, index);
        }

    }

    public void refreshFirModeInfo(List<first_mode> arr)
    {
        GUIManager.NewServerActive.InitDayContent(arr);
    }

    //设置所有按钮状态
    public void SetGetBtnEnable(int btnstate, int btnIndex = 0)
    {
        // Packs state and index for the panel, e.g. state 1 on button 0 → [1, 0].
        int[] _param = new int[2] { btnstate, btnIndex };
        GUIManager.NewServerActive.InitDayContent2(_param);
    }

    private void _sendWeekInvestMsg()
    {
        GameDataManager.playerFunData.SendWeekInvestMsg();
    }

    // 以下为周末投资
    //类似的消息队列
    public void evtCallBack(string type, int data)
    {
        switch (type)
        {
            case "get":
                GameDataManager.cardData.getAwardBytp((uint)data);  //领取种类卡的活动
                break;
            case "onRadio":
                GameDataManager.cardData.onRadioClk(data);
                // Radio index 1 also sends a chess message after the card radio is updated.
                if (data == 1)
                    GameDataManager.playerFunData.sendChessMsg(1);
                break;
            case "clkpay":
                break;
            case "buyWeek":
                //购买
                {
                    // Compares the player's yb with the configured weekly investment cost and
                    // passes _sendWeekInvestMsg as the dialog's callback; when yb is too low, the
                    // dialog instead opens the shop pad on toggle 2.
                    if (PlayerManager.characterInfo.yb >= LoadConfigManager.clientGeneralConfig.GetCommonConf("zhoukatouzi")._int)
                        UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("gamedata", "activitydata1"), _sendWeekInvestMsg);
                    else
                    {
                        string _goldStr = SystemManager.database.GetLanguagePark("firstcharge", "notenoughmoney");
                        UIToolTipManager.Instance.ShowDialogTip(_goldStr, () =>
                        {
                            GUIManager.PadShop.SetCurrentToggle(2);
                            GUIManager.PadShop.ShowPad(true);
                        });
                    }
                }
                break;
            case "getWeekAwd":
                GameDataManager.playerFunData.GetWeekAward();
                break;
            case "overTouziHelp":
                break;
            case "outTouziHelp":
                break;
            case "investYb":
                {
                    // data is the amount to invest; a balance equal to the amount is enough.
                    if (PlayerManager.characterInfo.yb >= data)
                    {
                        GameDataManager.playerFunData.SendUplvlInvestMsg((uint)data);
                    }
                    else
                    {
                        string _goldStr = SystemManager.database.GetLanguagePark("firstcharge", "notenoughmoney");
                        UIToolTipManager.Instance.ShowDialogTip(_goldStr, () =>
                        {
                            GUIManager.PadShop.SetCurrentToggle(2);
                            GUIManager.PadShop.ShowPad(true);
                        });
                    }
                }
                break;
            case "SltInvChg":
                break;
            case "getUplvlYb":
                {
                    // Negative values are ignored; others are cast to uint for the claim.
                    if (data >= 0)
                        GameDataManager.playerFunData.GetUplvlInvestAward((uint)data);
                }
                break;
            case "toBybShop":
                break;
            case "onClose":
                break;
            case "askInvestYb":
                {
                    // Shows the amount in the prompt; the callback runs SltInvChg and then
                    // investYb, which checks the balance again before sending.
                    UIToolTipManager.Instance.ShowDialogTip(string.Format(DebugTrace.Printf(SystemManager.database.GetLanguagePark("gamedata", "activitydata2"), data.ToString()), data), () =>
                    {
                        evtCallBack("SltInvChg", data);
                        evtCallBack("investYb", data);
                    });
                }
                break;
        }
    }

    private void GotoShop()
    {

    }
    //设置投资按钮状态
    public void setTzBtnState(int ind, int state)
    {
        if (ind < 0)
            return;
        ChargeBackRedTips[5] = (state == 1 ? 1 : 0);
        if (GUIManager.MainGUIPanel != null)
            GUIManager.MainGUIPanel.ShowUIRemind();
        GUIManager.NewServerActive.InitContent6Msg(ind, state);
    }

    //是否通知服务器使用元宝
    public void SetBuyTzBtnState(bool state)
    {
        GUIManager.NewServerActive.InitContent6Msg1(state);
    }
    //设置投资日期
    public void SetDay(uint d)
    {
        GUIManager.NewServerActive.InitContent6Msg2((int)d);
    }
    //设置投资信息
    public void SetInvestInfo(int invest, int canInvest)
    {
        GUIManager.NewServerActive.InitContent4Msg1(invest.ToString(), canInvest.ToString());
    }
    /// <summary>
    /// Slot 3 becomes 1 when something is invested and any row with nonzero bndyb is at or below
    /// the player's level; e.g. level 50 with rows at 40 and 60 → 1.
    /// </summary>
    public void setUpLvlAwdList(List<msg_noretbndyb> infos, uint inverstnum)
    {
        ChargeBackRedTips[3] = 0;
        for (int i = 0; i < infos.Count; i ++ )
        {
            if (inverstnum > 0 && infos[i].bndyb != 0 && PlayerManager.characterInfo != null && PlayerManager.characterInfo.level >= infos[i].level)
            {
                ChargeBackRedTips[3] = 1;
            }
        }
        if (GUIManager.MainGUIPanel != null)
            GUIManager.MainGUIPanel.ShowUIRemind();
        GUIManager.NewServerActive.InitContent4Msg4(infos, inverstnum);
    }
    public void SetInvestNumber(List<int> numarr)
    {
        GUIManager.NewServerActive.InitContent4Msg3(numarr);
    }

    public void SetBuySjTzBtnState(bool state)
    {
        GUIManager.NewServerActive.InitContent4Msg2(state);
    }
    public void hideRadio(uint idx)
    {

    }

    /// <summary>
    /// Maps server card entries to display rows, fills st according to idx, then updates the
    /// red-dot slot and panel for that idx; idx values not in the switch only trigger the reminder
    /// refresh.
    /// </summary>
    public void _setShowData(List<msg_cards> datas, int idx)
    {
        List<msg_cards> ldatas = new List<msg_cards>();
        msg_cards ldt = null;
        for (int i = 0; i < datas.Count; i++)
        {
            msg_cards obj = datas[i];
            ldt = new msg_cards();
            // A null entry still adds a row, with st 0 and default fields, so row positions match
            // the input.
            if (obj != null)
            {
                // btn_state on the copy reflects only whether the entry has cards.
                if (obj.cards.Count > 0)
                {
                    ldt.btn_state = 1;
                }
                else
                {
                    ldt.btn_state = 0;
                }
                msg_tpawds cardConf = GameDataManager.cardData.get_tpawd(obj.tp);
                if (cardConf != null)
                {
                    ldt.awd = cardConf.itm;
                }
                else
                {
                    ldt.awd = new List<msg_itm>();
                    // A missing award config gives an empty award list instead of stopping the
                    // loop.
                    DebugTrace.Log("cardConf = null   obj.tp == " + obj.tp + "   i  " + i+"  idx  "+idx);
                }
                ldt.num = obj.funcpar;
                ldt.tp = obj.tp;
                ldt.cards = obj.cards;
                ldt.lasttm = GameDataManager.cardData.GetActTimeStr(obj);
                int _st = 2;
                if (obj.btn_state == 1)
                    _st = 0;
                else if (obj.btn_state == -1)
                    _st = 1;
                // For idx 0, st is 1 when cardData holds cards of this tp.
                if (idx == 0)
                {
                    List<string> tmpcardinfo = GameDataManager.cardData.getCardsByTp(obj.tp);
                    ldt.st = 0;
                    if (tmpcardinfo.Count > 0)
                    {
                        ldt.st = 1;
                    }
                }
                // These idx values copy the server btn_state into st; any other idx leaves st at
                // its default.
                if (idx == 3) //周统计螚
                {
                    ldt.st = obj.btn_state;
                }
                else if (idx == 4)  //战力伟大
                {
                    ldt.st = obj.btn_state;
                }
				else if (idx == 1)  //每日登陆有礼
				{
					ldt.st = obj.btn_state;
				}
				else if (idx == 2)  //升级极快
				{
					ldt.st = obj.btn_state;
					// idx 2 also replaces the time text with getKfTimeStr2.
					ldt.lasttm = GameDataManager.cardData.getKfTimeStr2 (obj);
				}
                else if (idx == 5)  //屡败屡战
                {
                    ldt.st = obj.btn_state;
                }
                else if (idx == 6)  //福星照耀
                {
                    ldt.st = obj.btn_state;
                }
                else if (idx == 10) //击破软妹
                {
                    ldt.st = obj.btn_state;
                }
                else if (idx == 11) //老司机
                {
                    ldt.st = obj.btn_state;
                }
                else if (idx == 12) //总消费
                {
                    ldt.st = obj.btn_state;
                }
            }
            else
            {
                ldt.st = 0;
            }
            ldatas.Add(ldt);
        }
        // idx 0 and 2 count every row in state 1, idx 1 looks only at the first row, idx 3 passes
        // each row to setTzBtnState and idx 12 sets festival tab 6.
        switch (idx)
        {
            case 0:
                ChargeBackRedTips[1] = 0;
                for (int i = 0; i < ldatas.Count; i++)
                {
                    ChargeBackRedTips[1] += ldatas[i].st == 1 ? 1 : 0;
                }
                GUIManager.NewServerActive.InitContent2(ldatas);
                break;
            case 1:
                ChargeBackRedTips[2] = 0;
                if (ldatas.Count > 0)
                {
                    ChargeBackRedTips[2] = ldatas[0].st == 1 ? 1 : 0;
                }
                GUIManager.NewServerActive.InitContent3(ldatas);
                break;
            case 2:
                ChargeBackRedTips[4] = 0;
                for (int i = 0; i < ldatas.Count; i++)
                {
                    ChargeBackRedTips[4] += ldatas[i].st == 1 ? 1 : 0;
                }
                GUIManager.NewServerActive.InitContent5(ldatas);
                break;
            case 3:     // the weekly investment's days
                // The row index is the investment day index passed on to the panel.
                for (int i = 0; i < ldatas.Count; i++) setTzBtnState(i, ldatas[i].st);
                break;
            case 12:    // 节日消费狂欢
                bool lshowRedTable = false;
                for (int i = 0; i < ldatas.Count; i++)
                {
                    if (ldatas[i].st == 1)
                    {
                        lshowRedTable = true;
                    }
                }
                if (lshowRedTable)
                    GUIManager.FestivalPanel.SetRedTable(6, 1);
                else
                    GUIManager.FestivalPanel.SetRedTable(6, 0);
                // The consumption total from cardData is cast to int for display.
                GUIManager.FestivalPanel.setTotalConsume((int)GameDataManager.cardData.getTcyb_xf());
                GUIManager.FestivalPanel.InitFestivalContent(null, ldatas);
                break;
        }
        if (GUIManager.MainGUIPanel != null)
            GUIManager.MainGUIPanel.ShowUIRemind();
    }

    public void OnGetAwardRes(msg_cards cards)
    {
    }

    public void OpenRemind(msg_cards obj)
    {
        
    }

    public void OpenRemindOne(List<string> obj)
    {
        
    }
}


/// <summary>
/// One award row for the rank and sign-in tabs; the rank-claim events fill only actid and awdid.
/// </summary>
public class first_mode
{
    public uint tid;    //道具id
    public bool selfgot;//是否领取
    public uint left_cnt;
    public uint mon_cnt;
    public bool canGet;
    public uint actid;  //活动id
    public uint awdid;                          // 奖励的配置id
    public uint rnk;
    public bool isCanGet;
    public string left_cnt_str = string.Empty;
    public string mon_cnt_str = string.Empty;
    public bool isFin = false;
    public string type = string.Empty;  // 界面传入的参数判断
}

/// <summary>
/// Rank-tab data shown by InitDayContent1, holding award states and top entries.
/// </summary>
public class third_mode
{
    public uint tp;
    //完成标记
    public List<first_mode> finAwdState;
    //上次排名信息
    public uint recrnkv;
    public uint rnkv;
    public uint rnkvdist;
    public List<top> top;
    public bool act_over;
    public List<first_mode> encAwdState;
    public int fget = -9999999;
    public uint ractid;
    public uint expire_tm;
    public uint total_cnt;
    public uint self_idx;
}

/// <summary>
/// One activity tab row built by _fomatKfActConf; times are in seconds, and isOpen keeps its
/// default of true there.
/// </summary>
public class kf_info
{
    public int id;
    /// <summary>
    /// Seconds; stays 0 when the activity has no time config.
    /// </summary>
    public long act_over;
    public long act_start;
    public string type = string.Empty;
    public int cltm;    // 客户端开非服筛选
    public int optm;    // 运营活动开启时间
    public int sort;    // 界面上的标签排列顺序
    public bool isOpen = true;  // 开始结束时间设置
}
