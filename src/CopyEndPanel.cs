/*
 * Builds and drives the end-of-level results panel. OnLevelFinish takes the level config and the
 * server's finish message and picks one of four pages: tower, simple, team or camp war. It then
 * fills that page's stars, reward slots and labels from the current difficulty's config. Update
 * then runs a countdown: _remainTime holds an absolute server time, and reaching it calls
 * OnClickExit to leave the level. In team mode Update instead sends a delayed type-60 player
 * message armed by SendPly_msg60 and refreshes teammate buttons. OnDisable clears the per-run
 * counters and hides every page, so each finish starts from a blank panel.
 */
using UnityEngine;
using Cross;
using Mogo.Util;
using System;
using System.Collections.Generic;

/// <summary>
/// Derives from PadBase and overrides ShowPad so that callers can open the panel straight into one
/// of two failure layouts.
/// </summary>
public class CopyEndPanel : PadBase
{   
    /// <summary>
    /// Its children must each carry a GuiBagItem. setPvpAward and setToweAward fill them by child
    /// index and clear any child past the end of the reward list.
    /// </summary>
    public UnityEngine.Transform TowerItemsParent;
 
    public UILabel failLabel;

    /// <summary>
    /// Template that CreateGuiBagItems clones once per reward slot.
    /// </summary>
    public GuiBagItem templateBg;

    public GameObject SimplePage;     // 普通副本页面
    public GameObject TowerPage;      // 空间试练页面
    public GameObject ZuDuiPage;      // 组队副本页面
    public GameObject CampPage;       // 势力战页面

    public GameObject starParent;
    public GameObject ItemParent;

    public UILabel RemainTime;
    public UITexture WinLoseSp;

    public GameObject swinEff;
    public GameObject sloseEff;
    public GameObject LoseHide;
    public UILabel LoseHideExp;
    public UILabel loseLabel;

    public UIPlayTween StarsPlayTween;

    public UITexture WinOrLose;
    public GameObject twinEff;
    public GameObject tloseEff;
    public GameObject TowerlevelBtn;
    public GameObject TowerToNextBtn;
    public UILabel TowerRemainTime;

    public UILabel camp1Pt;
    public UILabel camp2Pt;
    public UISprite titlesp;

    /// <summary>
    /// Gains 4 on z roughly once per real-time second in Update, paced by gap.
    /// </summary>
    private Vector3 Rotation;
    public GuiBagItem[] bagitems;

    /// <summary>
    /// Value of Time.realtimeSinceStartup at the last Rotation step.
    /// </summary>
    private double gap;

    /// <summary>
    /// Absolute deadline, in the same seconds scale as cur_server_tm / 1000. It comes from
    /// data.close_tm or from now plus 4, 5 or 15. A value of 0 turns the countdown off.
    /// </summary>
    private double _remainTime;

    private double _startTm = 0;

    // 确认框自动退出倒计时
    private double exitTime = 0.0d;

    /// <summary>
    /// Bonus percent for team experience. UpdateFriendMsg and UpdateMenpeiMsg each add 10 once, so
    /// the value is 0, 10 or 20. setTeamAward applies it to the shown experience.
    /// </summary>
    private int _addExp = 0;

    /// <summary>
    /// Level tpids read once from the "judgment" config entry. A finish on one of them leaves the
    /// level automatically and then opens the experience info.
    /// </summary>
    string[] _endLevelIds = null;
    /// <summary>
    /// Running total fed by _updateGetEXP and zeroed by clearLeveExp.
    /// </summary>
    private int _expLevelExp = 0;

    /// <summary>
    /// Set by SetLeveTpid and reset to -1 on disable. The failure branch of SetSimpleWinOrLose
    /// reads it, so SetLeveTpid must run before showfail2 or ShowPad(..., 2).
    /// </summary>
    private int nowLeveTpid;
    /// <summary>
    /// Set when the simple-page loss layout is shown and cleared by OnClickNextTower.
    /// </summary>
    public bool isdead;

    void Awake()
    {
    }

    /// <summary>
    /// Editor context-menu action that throws away ItemParent's children and rebuilds four slots
    /// spaced 85 apart.
    /// </summary>
    [ContextMenu("creatckbag")]
    public void creatckbag()
    {
        bagitems = null;
        NGUITools.DestroyChildren(ItemParent.transform);
        if ((bagitems == null || bagitems.Length == 0))
        {
            bagitems = CreateGuiBagItems(ItemParent.transform, 4, 85);
        }
    }
    /// <summary>
    /// Clones templateBg `column` times under tf and places them in a row at local x = width * i.
    /// For example, 4 slots with width 85 land at 0, 85, 170 and 255. Each clone runs Maincreat and
    /// gets an empty icon before its GuiBagItem is stored in the returned array.
    /// </summary>
    public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width)
    {
        GuiBagItem[] _bagitems = new GuiBagItem[column];
        Vector3 itemPos = Vector3.zero;
        for (int i = 0; i < column; ++i)
        {
            GameObject tmpItemBg = GameObject.Instantiate(templateBg.gameObject) as GameObject;
            tmpItemBg.transform.parent = tf;
            itemPos.x = width * i;
            tmpItemBg.transform.localPosition = itemPos;
            tmpItemBg.transform.localScale = Vector3.one;
            tmpItemBg.transform.GetComponent<GuiBagItem>().Maincreat();
            tmpItemBg.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
            _bagitems[i] = tmpItemBg.transform.GetComponent<GuiBagItem>();
        }
        return _bagitems;
    }

    /// <summary>
    /// Zero and negative amounts are ignored, so the total never goes down here.
    /// </summary>
    public void _updateGetEXP(int exp)
    {
        if (exp > 0)
            _expLevelExp += exp;
    }

    public int expLevelExp
    {
        get { return _expLevelExp; }
    }

    public void clearLeveExp()
    {
        _expLevelExp = 0;
    }

    /// <summary>
    /// Arms a one-time send rather than sending at once. The deadline is the current server second
    /// plus 2, and Update sends once the current second is strictly past it, about 2 to 3 seconds
    /// later. A second call before the send replaces both the id and the deadline. Only the
    /// team-mode branch of Update checks the flag.
    /// </summary>
    public void SendPly_msg60(uint id)
    {
        endTm = NetSocket.Connection.cur_server_tm / 1000 + 2;
        _id = id;
        _isSend = true;
    }

    /// <summary>
    /// Frame-time accumulator that paces SetButtonState to about once per second in team mode.
    /// </summary>
    private float restTm = 0;
       
    private long endTm;

    private long now_tm;

    private uint _id;

    private bool _isSend = false;
    /// <summary>
    /// In team mode the method returns early, so the rotation step, the _remainTime countdown and
    /// exitTime are not processed while _isZuDui is true.
    /// </summary>
    void Update()
    {
        if (_isZuDui)
        {
            if (_isSend)
            {
                now_tm = NetSocket.Connection.cur_server_tm / 1000;
                if (now_tm > endTm)
                {
                    // The flag is cleared before sending so the message goes out only once per
                    // SendPly_msg60 call.
                    _isSend = false;
                    NetSocket.Request.c2s_ply_msg smsg = new NetSocket.Request.c2s_ply_msg();
                    smsg.tp = 60;
                    smsg.id = _id;
                    NetworkManager.ClientHandle.Send(smsg);
                }
            }

            restTm += Time.deltaTime;
            if (restTm > 1)
            {
                restTm = 0;
                SetButtonState();
            }
            return;
        }

        if (Time.realtimeSinceStartup - gap > 1)
        {
            gap = Time.realtimeSinceStartup;
            Rotation += new Vector3(0, 0, 4.0f);
        }

        // Remaining seconds are the deadline minus the current server second. For example, a
        // close_tm of 1000 at server second 995 shows 5. Only the visible simple or tower page
        // label is updated. At zero or below, the panel exits and clears _remainTime so that
        // OnClickExit fires only once.
        if (_remainTime > 0)
        {
            double rtime = _remainTime - NetSocket.Connection.cur_server_tm / 1000;
            if (SimplePage.activeSelf)
            {
                if (rtime >= 0)
                {
                    // Casting to uint drops any fractional part of the remaining seconds before
                    // formatting.
                    RemainTime.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("newpanel", "leaveBySecond"), new string[] { ((uint)rtime).ToString() });
                }
            }
            else if (TowerPage.activeSelf)
            {
                if (rtime >= 0)
                {
                    TowerRemainTime.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("newpanel", "leaveBySecond"), new string[] { ((uint)rtime).ToString() });
                }
            }
            if (rtime <= 0)
            {
                OnClickExit();
                _remainTime = 0;
            }
        }

        // Counts down with frame time and triggers OnClickExit once when the value drops below
        // zero, resetting it to 0.
        if (exitTime > 0)
        {
            exitTime -= Time.deltaTime;
            if (exitTime < 0 && (exitTime != 0.0d))
            {
                exitTime = 0.0d;
                OnClickExit();
            }
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    /// <summary>
    /// Clears the team bonus counters and their guard flags so the next team finish recomputes
    /// them. It hides all four pages and unloads the three textures that this panel loads through
    /// LuaHelper.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();

        nowLeveTpid = -1;
        _friendCount = 0;
        _menpeiFriendCount = 0;

        _addExp = 0;
        _isAddMenPeiCount = false;
        _isAddFrdCount = false;

        TowerPage.SetActive(false);
        SimplePage.SetActive(false);
        ZuDuiPage.SetActive(false);
        CampPage.SetActive(false);
        LuaHelper.UnloadObject("uibg2", false);
        LuaHelper.UnloadObject("uiwin", false);
        LuaHelper.UnloadObject("uilose", false);
    }

    /// <summary>
    /// True when the tower layout is shown for a tower level or through showfail. LeaveTo reads it.
    /// </summary>
    private bool IsTower = false;
    private bool TONext = false;

    /// <summary>
    /// Set on every OnLevelFinish that gets past the skip checks. It switches Update into team
    /// mode.
    /// </summary>
    private bool _isZuDui = false;

    public bool GetToNext()
    {

        return TONext;
    }

    public void SetToNext(bool flag)
    {
        TONext = flag;
    }
    //副本结束
    public void OnLevelFinish(Variant lvlConf, NetSocket.Request.s2c_lvl_fin data)
    {
        // Cut-scene maps end without the panel or any other change.
        if (MapManager.Instance.IsCurmapCutSceneMap(false))
        {
            return;
        }
        IsTower = false;

        #region 跳过结算页面

        // Both id lists are loaded lazily, once per panel instance, and later finishes reuse the
        // cached arrays.
        if (hideLevel == null)
        {
            hideLevel = LoadConfigManager.clientGeneralConfig.GetCommonConf("need_hide_suc_ltpid")._str.split(",");
        }

        // 增加到达指定关卡自动退出功能
        if (_endLevelIds == null)
        {
            _endLevelIds = LoadConfigManager.clientGeneralConfig.GetCommonConf("judgment")._str.split(",");
        }

        bool isExpLevel = false;
        // Matching is by the tpid's string form against the comma-split config entries.
        if (_endLevelIds != null && Array.IndexOf(_endLevelIds, lvlConf["tpid"]._str) > -1)
            isExpLevel = true;

        bool flag = false;   // 可以跳过
        if (hideLevel != null && Array.IndexOf(hideLevel, lvlConf["tpid"]._str) > -1)
        {
            flag = true;
        }
        
        // Levels on either list never show the panel. A delayed OutLevel is scheduled through
        // TimerHeap instead. For experience levels, an action that opens the experience info is
        // registered before leaving. The captured isExpLevel is cleared inside the callback after
        // that registration.
        if (flag || isExpLevel)
        {
            // 向服务器发延时的退出请求
            TimerHeap.AddTimer(4000, 0, () => {

                if (isExpLevel)
                {
                    GameDataManager.levelData.SetOutLevelAction(() =>
                    {
                        GUIManager.MainGUIPanel.ShowFbExpInfo(true);
                    });

                    isExpLevel = false;
                }

                GameDataManager.levelData.OutLevel();
            });

            return;
        }
        #endregion

        //隐藏不需要的界面
        GUIManager.CopyGuidePanel.ShowPad(false);
        GUIManager.MainGUIPanel.ShowPad(false);

        // Also evaluated for levels that turn out to be tower, team or camp levels, but it only
        // matters in the branches checked after the tower check.
        bool hideAllUI = LoadConfigManager.clientGeneralConfig.GetHidAllUI((int)lvlConf["tpid"]);

        _isZuDui = _IsZuiDuiFB((int)lvlConf["tpid"]);       // 组队副本

        // 势力战
        bool camp = false;
        // Template 501 selects the camp-war page.
        if (lvlConf["tpid"]._int == 501)
        {
           camp = true;
        }
        
        LoseHideExp.gameObject.SetActive(false);
        // Page choice runs in priority order: tower config, then hideAllUI, then team, then camp,
        // then the simple page. On a win nothing is chosen unless _cur_level is set. flag is
        // always false at this point because the skip path has already returned.
        if (data.real_win)
        {
            if (GameDataManager.levelData._cur_level != null)
            {
                TowerPage.SetActive(false);
                SimplePage.SetActive(false);
                ZuDuiPage.SetActive(false);
                CampPage.SetActive(false);

                Variant towerData = LoadConfigManager.svrLevelConfig.get_levelmis_data(lvlConf["tpid"]._uint);
                if (towerData != null && !flag)//如果id=tpid说明是爬塔模式！
                {
                    IsTower = true;
                    TowerPage.SetActive(true);
                    ZuDuiPage.SetActive(false);
                    ShowPad(true);
                    _remainTime = data.close_tm;        // 时间按按钮点击时取当前网服务器时间

                    // With both tower buttons visible the level button moves left to -105. The
                    // single-button layouts place it at 20.
                    TowerlevelBtn.transform.localPosition = new Vector3(-105, -248, 0);
                    TowerlevelBtn.SetActive(true);
                    TowerToNextBtn.SetActive(true);
                    TowerItemsParent.gameObject.SetActive(true);
                    failLabel.gameObject.SetActive(false);

                    twinEff.SetActive(true);
                    tloseEff.SetActive(false);


                    // The texture arrives through a callback, and a null result keeps the previous
                    // texture.
                    LuaHelper.LoadTexture("uiwin", (tex) =>
                    {
                        if (tex != null)
                        {
                            WinOrLose.mainTexture = tex;
                        }
                    });


                    setToweAward(lvlConf["tpid"]._uint);
                }
                else if (hideAllUI) // 点击放弃退出
                {
                    TowerPage.SetActive(true);
                    ZuDuiPage.SetActive(false);
                    ShowPad(true);
                    _remainTime = data.close_tm;        // 时间按按钮点击时取当前网服务器时间

                    TowerlevelBtn.transform.localPosition = new Vector3(20, -248, 0);
                    TowerlevelBtn.SetActive(true);
                    TowerToNextBtn.SetActive(false);
                    TowerItemsParent.gameObject.SetActive(true);
                    failLabel.gameObject.SetActive(false);
                    twinEff.SetActive(true);
                    tloseEff.SetActive(false);


                    LuaHelper.LoadTexture("uiwin", (tex) =>
                    {
                        if (tex != null)
                        {
                            WinOrLose.mainTexture = tex;
                        }
                    });

                    setPvpAward(lvlConf["tpid"]._uint, data.real_win);
                }
                else if (_isZuDui)
                {
                    ShowPad(true);
                    TowerPage.SetActive(false);
                    SimplePage.SetActive(false);
                    ZuDuiPage.SetActive(true);
                    CampPage.SetActive(false);
                    // Order matters. initTeamMsg resets the slider and builds _teamData, which
                    // both bonus counters iterate. setTeamAward reads the _addExp they produce
                    // when it writes the experience label.
                    initTeamMsg();
                    UpdateFriendMsg();
                    UpdateMenpeiMsg();
                    setTeamAward(true);
                    SetButtonState();
                    SetEndMsg();
                    ResetTeamUITween();
                }
                else if (camp)
                {
                    ShowPad(true);
                    TowerPage.SetActive(false);
                    SimplePage.SetActive(false);
                    ZuDuiPage.SetActive(false);
                    CampPage.SetActive(true);
                    _setCampPt(true);
                }
                else if (!flag)
                {
                    SetSimpleWinOrLose(true);

                    // Example: end_tm 10000 and a level time of 10 minutes give a start of 10000 -
                    // 600 = 9400.
                    _startTm = (long)GameDataManager.levelData._cur_level.end_tm - (System.Int32)lvlConf["tm"] * 60;     // 当前副本开始时间，用于计算扫荡时间
                    _remainTime = data.close_tm;        // 时间按按钮点击时取当前网服务器时间
                   
                    ResetUITween();
                }
            }
        }
        else
        {
            // The failure side follows the same priority order as a win, but tower levels hide
            // their reward row and show the level-failed text.
            Variant towerData = LoadConfigManager.svrLevelConfig.get_levelmis_data(lvlConf["tpid"]._uint);
            if (towerData != null && !flag)//如果id=tpid说明是爬塔模式！
            {
                IsTower = true;
                TowerPage.SetActive(true);
                ShowPad(true);
                TowerItemsParent.gameObject.SetActive(false);
                _remainTime = data.close_tm;        // 时间按按钮点击时取当前网服务器时间

                TowerlevelBtn.transform.localPosition = new Vector3(20, -248, 0);
				TowerlevelBtn.SetActive(true);
				TowerToNextBtn.SetActive(false);
				TowerItemsParent.gameObject.SetActive(false);
				failLabel.gameObject.SetActive(true);
				failLabel.text = SystemManager.database.GetLanguagePark("newpanel", "lvlFail");
				twinEff.SetActive(false);
				tloseEff.SetActive(true);

                LuaHelper.LoadTexture("uilose", (tex) =>
                {
                    if (tex != null)
                    {
                        WinOrLose.mainTexture = tex;
                    }
                });
            }
            else if (hideAllUI)
            {
                TowerPage.SetActive(true);
                ShowPad(true);
                TowerItemsParent.gameObject.SetActive(false);
                _remainTime = data.close_tm;        // 时间按按钮点击时取当前网服务器时间

                TowerlevelBtn.transform.localPosition = new Vector3(20, -248, 0);
                TowerlevelBtn.SetActive(true);
                TowerToNextBtn.SetActive(false);
                // The reward row is switched off and then on again, so it ends up visible with the
                // lose_awd items from setPvpAward.
                TowerItemsParent.gameObject.SetActive(true);
                failLabel.gameObject.SetActive(true);
                failLabel.text = SystemManager.database.GetLanguagePark("scriptenter", "loseLabel");
                twinEff.SetActive(false);
                tloseEff.SetActive(true);

                LuaHelper.LoadTexture("uilose", (tex) =>
                {
                    if (tex != null)
                    {
                        WinOrLose.mainTexture = tex;
                    }
                });
                setPvpAward(lvlConf["tpid"]._uint, data.real_win);

            }
            else if (_isZuDui)
            {
                ShowPad(true);
                TowerPage.SetActive(false);
                SimplePage.SetActive(false);
                ZuDuiPage.SetActive(true);
                CampPage.SetActive(false);
                initTeamMsg();
                UpdateFriendMsg();
                UpdateMenpeiMsg();
                SetButtonState();
                setTeamAward(false);
                SetEndMsg();
                // This zeroes addSlider after the friend, clan and star steps have raised it.
                // _addExp keeps its bonus.
                SetAddStarSlid(false);
            }
            else if (camp)
            {
                ShowPad(true);
                TowerPage.SetActive(false);
                SimplePage.SetActive(false);
                ZuDuiPage.SetActive(false);
                CampPage.SetActive(true);
                _setCampPt(false);
            }
            else
            {
                SetSimpleWinOrLose(false);
            }
        }
        // Runs for every branch that got past the early returns, including a win with no current
        // level.
        GUIManager.MainGUIPanel.ShowPad(false);
        GUIManager.pad_CopyMap.reflushPageData(0);         
    }

    /// <summary>
    /// Places the two side-point labels, with the positions swapped by outcome and by the player's
    /// camp. For a player in camp 1 who wins, side 1 sits at x -107 and side 2 at x 117; a loss
    /// swaps them. A player in camp 2 gets the mirror image. Only side ids 1 and 2 are written, and
    /// a null level info leaves both labels as they were.
    /// </summary>
    protected void _setCampPt(bool iswin)
    {
        Vector3 pos1 = new Vector3();
        Vector3 pos2 = new Vector3();

        if(iswin)
        {
            titlesp.spriteName = "势力战胜利1";
            if (PlayerManager.characterInfo.camp == 1)
            {
                pos1 = new Vector3(-107, -36, 0);
                pos2 = new Vector3(117, -36, 0);
            }
            else
            {
                pos1 = new Vector3(117, -36, 0);
                pos2 = new Vector3(-107, -36, 0);
            }
        }
        else
        {
            titlesp.spriteName = "势力战失败1";
            if (PlayerManager.characterInfo.camp == 1)
            {
                pos1 = new Vector3(117, -36, 0);
                pos2 = new Vector3(-107, -36, 0);
            }
            else
            {
                pos1 = new Vector3(-107, -36, 0);
                pos2 = new Vector3(117, -36, 0);
            }
        }

        NetSocket.Request.s2c_enter_lvl_res res;
        res = GameDataManager.levelData.get_curr_lvl_info();
        if (res != null)
        {
            if (res.sidept.Count > 0)
            {
                for (int i = 0; i < res.sidept.Count; i++)
                {
                    if (res.sidept[i].sideid == 1)
                    {
                        camp1Pt.text = SystemManager.database.GetLanguagePark("campwar","1")+res.sidept[i].pt.ToString();
                        camp1Pt.transform.localPosition = pos1;
                    }
                    else if (res.sidept[i].sideid == 2)
                    {
                        camp2Pt.text = SystemManager.database.GetLanguagePark("campwar", "2") + res.sidept[i].pt.ToString();
                        camp2Pt.transform.localPosition = pos2;

                    }

                }

            }
   
        }
    }
    /// <summary>
    /// Rewinds every scale and position tween under starParent and then plays StarsPlayTween
    /// forward. Tweens are paired by index, so at least as many TweenPosition as TweenScale
    /// components must exist.
    /// </summary>
    private void ResetUITween()
    {
        TweenScale[] ts = starParent.GetComponentsInChildren<TweenScale>();
        TweenPosition[] tp = starParent.GetComponentsInChildren<TweenPosition>();
        for (int i = 0; i < ts.Length; i++)
        {
            ts[i].ResetToBeginning();
            tp[i].ResetToBeginning();
        }
        StarsPlayTween.Play(true);
    }

    string[] zuduilevel = null;
    /// <summary>
    /// The list is cached on first use. Each entry goes through int.Parse, so an entry that is not
    /// a number throws a FormatException here.
    /// </summary>
    private bool _IsZuiDuiFB(int ltpid)
    {
        bool result = false;

        if (zuduilevel == null)
        {
            zuduilevel = LoadConfigManager.clientGeneralConfig.GetCommonConf("zuduilevel")._str.split(",");
        }

        for (int i = 0; i < zuduilevel.Length; i++)
        {
            if (ltpid == int.Parse(zuduilevel[i]))
            {
                result = true;
                return result;
            }
        }
        return false;
    }

    //获得隐藏胜利结果界面的副本id
    string[] hideLevel = null;
    public GameObject _juqingWin;
    /// <summary>
    /// A win always uses the simple page. A loss looks up hideAllUI with nowLeveTpid rather than
    /// the finished level's config. It then shows either the tower-style loss layout with a
    /// 5-second deadline or the simple loss layout with a 4-second deadline.
    /// </summary>
    private void SetSimpleWinOrLose(bool flag)
    {
        if (flag)
        {
            IsTower = false;
            TowerPage.SetActive(false);
            ZuDuiPage.SetActive(false);
            SimplePage.SetActive(true);
            CampPage.SetActive(false);

            // Rewards and stars are filled before the pad opens and the star tweens are replayed.
            setAward(flag);


            ShowPad(true);
            ResetUITween();

            swinEff.SetActive(true);
            sloseEff.SetActive(false);

            LuaHelper.LoadTexture("uiwin", (tex) =>
            {
                if (tex != null)
                {
                    WinLoseSp.mainTexture = tex;
                }
            });

            LoseHide.SetActive(true);
            loseLabel.gameObject.SetActive(false);
        }
        else
        {
            bool hideAllUI = LoadConfigManager.clientGeneralConfig.GetHidAllUI(nowLeveTpid);

            if (hideAllUI)
            {
                TowerPage.SetActive(true);
                ZuDuiPage.SetActive(false);
                ShowPad(true);
                TowerItemsParent.gameObject.SetActive(false);
                _remainTime = NetSocket.Connection.cur_server_tm / 1000 + 5;        // 时间按按钮点击时取当前网服务器时间

                TowerlevelBtn.transform.localPosition = new Vector3(20, -248, 0);
                TowerlevelBtn.SetActive(true);
                TowerToNextBtn.SetActive(false);
                TowerItemsParent.gameObject.SetActive(true);
                failLabel.gameObject.SetActive(true);
                twinEff.SetActive(false);
                tloseEff.SetActive(true);

                LuaHelper.LoadTexture("uilose", (tex) =>
                {
                    if (tex != null)
                    {
                        WinOrLose.mainTexture = tex;
                    }
                });
                failLabel.text = SystemManager.database.GetLanguagePark("scriptenter", "loseLabel");
                setPvpAward((uint)nowLeveTpid, flag);
            }
            else
            {
                IsTower = false;
                TowerPage.SetActive(false);
                ZuDuiPage.SetActive(false);
                SimplePage.SetActive(true);
                CampPage.SetActive(false);
                ShowPad(true);
                swinEff.SetActive(false);
                sloseEff.SetActive(true);

                LuaHelper.LoadTexture("uilose", (tex) =>
                {
                    if (tex != null)
                    {
                        WinLoseSp.mainTexture = tex;
                    }
                });

                setAward(flag);
                LoseHide.SetActive(true);
                loseLabel.text = SystemManager.database.GetLanguagePark("scriptenter", "loseLabel");
                loseLabel.gameObject.SetActive(true);
                // Four seconds from now, after which Update calls OnClickExit.
                _remainTime = NetSocket.Connection.cur_server_tm / 1000 + 4;        // 时间按按钮点击时取当前网服务器时间
                isdead = true;
            }
        }
    }

    public void SetLeveTpid(int tempTpid)
    {
        nowLeveTpid = tempTpid;
    }
    /* @{{ "function": "setAward", "brief": "设置物品信息", "return": "null", "vs": "7.0", "parameter": {} @}} */
    private void setAward(bool isWin)
    {
        Variant _curr_lvl_conf = GameDataManager.levelData.get_curr_lvl_conf();
        if (_curr_lvl_conf == null)
            return;
        uint _d = GameDataManager.levelData.current_diff;
        // If diff_lvl or the difficulty entry comes back null, an empty Variant is used, so every
        // key check below fails and the stars are hidden.
        Variant _difflvl = _curr_lvl_conf["diff_lvl"]?[(Variant)_d] ?? new Variant();

        // The slots are created once, three of them 85 apart, and reused by later finishes.
        if (bagitems == null)
        {
            bagitems = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent.transform, 3, 85);
        }

        Variant tempAwardConf = null;
        if (_difflvl.ContainsKey("score_awd_tm"))
        {
            starParent.SetActive(true);
            List<Variant> score_awd_tm_arr = _difflvl["score_awd_tm"]._arr;
            
            // The sort reorders the config's own list in place.
            score_awd_tm_arr.Sort(delegate(Variant small, Variant big)
            {
                return small["tm"]._int - big["tm"]._int;
            });

            //修复时间计算错误
            double restTm = NetSocket.Connection.cur_server_tm / 1000 - ((long)GameDataManager.levelData._cur_level.end_tm - (System.Int32)_curr_lvl_conf["tm"] * 60);
            // Example: thresholds of 60, 120 and 180 with 100 seconds elapsed give i = 1, so
            // SetStar(1) runs with that threshold's reward. Past 180 no threshold matches and
            // neither stars nor reward are set here.
            for (int i = 0; i < score_awd_tm_arr.Count; i++)
            {
                int tm = (System.Int32)score_awd_tm_arr[i]["tm"];
                if (restTm <= tm)
                {
                    SetStar(i);
                    tempAwardConf = score_awd_tm_arr[i];
                    break;
                }
            }
        }
        else
        {
            starParent.SetActive(false);
        }
        if (isWin)
        {
            if (_difflvl.ContainsKey("win_awd"))
            {
                List<Variant> award_arr = _difflvl["win_awd"]._arr;
                SetStar(0);
                tempAwardConf = award_arr[0];//应对副本查看没有count这个key导致的bug                
            }
        }
        else
        {          
            if (_difflvl.ContainsKey("lose_awd"))
            {
                List<Variant> award_arr = _difflvl["lose_awd"]._arr;
                SetStar(3);
                tempAwardConf = award_arr[0];
            }
        }

        // All slots are hidden first so that items from an earlier finish do not linger.
        for (int i = 0; i < bagitems.Length; i++)
        {
            bagitems[i].gameObject.SetActive(false);
        }
        if (tempAwardConf != null)
        {
            int tempbagindex = 0;
            // Three slots hold experience, gold and one item. Only the first itm entry is shown.
            if (tempAwardConf.ContainsKey("exp"))
            {

                bagitems[tempbagindex].gameObject.SetActive(true);
                bagitems[tempbagindex].SetValue(454);// 经验
                bagitems[tempbagindex].SetItemNum(tempAwardConf["exp"]._int, 0);

                tempbagindex++;
            }
            if (tempAwardConf.ContainsKey("gld"))
            {
                bagitems[tempbagindex].gameObject.SetActive(true);
                bagitems[tempbagindex].SetValue(453);//金币           				
                bagitems[tempbagindex].SetItemNum(tempAwardConf["gld"]._int, 0);

                tempbagindex++;
            }
            if (tempAwardConf.ContainsKey("itm")) //(item_id,item_count)
            {

                bagitems[tempbagindex].gameObject.SetActive(true);
                bagitems[tempbagindex].SetValue(tempAwardConf["itm"][0]["id"]._int);
                bagitems[tempbagindex].SetItemNum(tempAwardConf["itm"][0]["cnt"]._int, 0);

            }
        }

    }

    /// <summary>
    /// Uses the level data for id and always reads diff_lvl index 1. From the first win_awd or
    /// lose_awd entry it takes the itm list and writes each item into the matching child of
    /// TowerItemsParent. Children past the list are cleared with a null BagItem. Without diff_lvl
    /// the empty Variant has no itm, so every child is cleared.
    /// </summary>
    private void setPvpAward(uint id, bool isWin)
    {

        Variant _curr_lvl_conf = LoadConfigManager.svrLevelConfig.get_level_data(id);
        if (_curr_lvl_conf == null)
            return;

        List<Variant> award_arr = new List<Variant>();
        Variant tempAwardConf = new Variant();

        if (_curr_lvl_conf.ContainsKey("diff_lvl"))
        {
            if (isWin)
            {
                if (_curr_lvl_conf["diff_lvl"][1].ContainsKey("win_awd"))
                {
                    tempAwardConf = _curr_lvl_conf["diff_lvl"][1]["win_awd"][0];
                }
                else
                {
                    tempAwardConf = null;
                }
            }
            else
            {
                if (_curr_lvl_conf["diff_lvl"][1].ContainsKey("lose_awd"))
                {
                    tempAwardConf = _curr_lvl_conf["diff_lvl"][1]["lose_awd"][0];
                }
                else
                {
                    tempAwardConf = null;
                }
            }
        }
       
        if (tempAwardConf != null)
        {
            if (tempAwardConf.ContainsKey("itm"))
            {
                award_arr = tempAwardConf["itm"]._arr;
            }
        }

        for (int i = 0; i < award_arr.Count; i++)
        {
            TowerItemsParent.GetChild(i).GetComponent<GuiBagItem>().SetValue(award_arr[i]["id"]._int);
            TowerItemsParent.GetChild(i).GetComponent<GuiBagItem>().SetItemNum(award_arr[i]["cnt"]._int, 0);
        }
        for (int i = award_arr.Count; i < TowerItemsParent.childCount; i++)
        {
            TowerItemsParent.GetChild(i).GetComponent<GuiBagItem>().SetValue((BagItem)null);
        }

    }

    /// <summary>
    /// Same slot filling as setPvpAward, but the items come from the level's fin_awd.itm list.
    /// </summary>
    private void setToweAward(uint id)
    {

        Variant _curr_lvl_conf = LoadConfigManager.svrLevelConfig.get_level_data(id);
        if (_curr_lvl_conf == null)
            return;

        List<Variant> award_arr = new List<Variant>();
        Variant tempAwardConf = new Variant();

        if (_curr_lvl_conf.ContainsKey("fin_awd"))
        {
            tempAwardConf = _curr_lvl_conf["fin_awd"]["itm"];
        }
        if (tempAwardConf != null)
        {
            award_arr = tempAwardConf._arr;
        }

        for (int i = 0; i < award_arr.Count; i++)
        {
            TowerItemsParent.GetChild(i).GetComponent<GuiBagItem>().SetValue(award_arr[i]["id"]._int);
            TowerItemsParent.GetChild(i).GetComponent<GuiBagItem>().SetItemNum(award_arr[i]["cnt"]._int, 0);
        }
        for (int i = award_arr.Count; i < TowerItemsParent.childCount; i++)
        {
            TowerItemsParent.GetChild(i).GetComponent<GuiBagItem>().SetValue((BagItem)null);
        }


    }

    /// <summary>
    /// Each child sprite is named "starN", and N is read by stripping "star" and calling ToInt.
    /// Stars with N &gt;= count are lit and lower ones are greyed, so count is the number of greyed
    /// stars. With star0 to star2, SetStar(1) lights star1 and star2, SetStar(0) lights all three
    /// and SetStar(3) lights none.
    /// </summary>
    private void SetStar(int count)
    {
        UISprite[] sps = starParent.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sps.Length; i++)
        {
            int index = ((UnityEngine.Object)sps[i]).name.Replace("star", string.Empty).ToInt();
            if (index >= count)
            {
                sps[i].spriteName = "星星";
            }
            else
            {
                sps[i].spriteName = "星星灰";
            }
        }
    }


    public void UpdateInfo()
    {
    }

    /// <summary>
    /// Both the exit button and the Update timeouts use this method, so a timeout also plays the
    /// click sound.
    /// </summary>
    public void OnClickExit()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        GameDataManager.levelData.OutLevel();
    }



    /// <summary>
    /// The minimum level comes from the first difficulty's first attchk entry. If the player meets
    /// it, TONext is set, isdead is cleared and the guide panel gets "onNextLvl". OutLevel runs
    /// whether or not the player can continue.
    /// </summary>
    public void OnClickNextTower()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        Variant _curr_lvl_data = GUIManager.pad_CopyMap.Get_towerLvlData();
        Variant infoData = LoadConfigManager.svrLevelConfig.get_level_data(_curr_lvl_data["tpid"]._uint);
        bool canNext = false;
        if (infoData != null)
        {
            // Assumes the level data has diff_lvl[0].attchk[0].min. A missing key here fails
            // before OutLevel is reached.
            int lv = infoData["diff_lvl"]._arr[0]["attchk"][0]["min"]._int;
            if (PlayerManager.characterInfo.level >= lv)
            {
                canNext = true;
            }
        }

        if (canNext)
        {
            SetToNext(true);

            GUIManager.CopyEndPanel.isdead = false;
            GUIManager.CopyGuidePanel.loseCallback("onNextLvl", null);
        }

        GameDataManager.levelData.OutLevel();        
    }

    /// <summary>
    /// True only when a tower page was shown and the next floor was accepted.
    /// </summary>
    public bool LeaveTo()
    {
        if (IsTower)
        {
            if (!TONext)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }

    }
    /// <summary>
    /// fail 1 opens the tower failure layout and fail 2 the failure path of SetSimpleWinOrLose.
    /// showfail calls back with the default fail of 0, so it does not recurse.
    /// </summary>
    public override void ShowPad(bool isShow, int fail = 0)
    {
        base.ShowPad(isShow);
        if (isShow)
        {
            if (fail == 1)
            {
                showfail();
            }
            if (fail == 2)
            {
                showfail2();
            }
        }
    }


    /// <summary>
    /// Tower failure layout with a 15-second auto-exit deadline.
    /// </summary>
    public void showfail()
    {
        IsTower = true;
        TowerPage.SetActive(true);
        ShowPad(true);
        _remainTime = NetSocket.Connection.cur_server_tm / 1000 + 15;

				TowerItemsParent.gameObject.SetActive(false);
				TowerlevelBtn.transform.localPosition = new Vector3(20, -248, 0);
				TowerlevelBtn.SetActive(true);
				TowerToNextBtn.SetActive(false);
				TowerItemsParent.gameObject.SetActive(false);
				failLabel.gameObject.SetActive(true);
				failLabel.text = SystemManager.database.GetLanguagePark("newpanel", "lvlFail");
				twinEff.SetActive(false);
				tloseEff.SetActive(true);    

        LuaHelper.LoadTexture("uilose", (tex) =>
        {
            if (tex != null)
            {
                WinOrLose.mainTexture = tex;
            }
        });
    }

    public void showfail2()
    {
        SetSimpleWinOrLose(false);
    }

    #region 组队副本

    /// <summary>
    /// Counts teammates found in buddy list 1. More than one friend adds 0.2 to the slider and 10
    /// to _addExp, and sets the guard flag.
    /// </summary>
    public void UpdateFriendMsg()
    {
        // 由于结算页面可能会被关闭再次打开，该函数会被多次调用，下面用一个标志位管理一次退出组队副本的结算页面只增加一次组队经验
        if (_isAddFrdCount)
            return;

        if (_teamData != null)
        {
            for (int i = 0; i < _teamData.Count; i++)
            {
                if (GameDataManager.buddyData.isBuddyInList(1, _teamData[i].cid))
                {
                    _friendCount++;
                }
            }

            if(_friendCount>1)
            {
                addSlider.value += 0.2f;
                _addExp += 10;
                _isAddFrdCount = true;
            }
        }
    }

    /// <summary>
    /// Applies only while the player has a clan, meaning a positive clanid and a non-empty name. It
    /// counts clan members among the teammates, and more than one grants the same 0.2 slider step
    /// and 10 percent bonus as friends.
    /// </summary>
    public void UpdateMenpeiMsg()
    {
        if (_isAddMenPeiCount)
            return;

        if (PlayerManager.characterInfo.clanid > 0 && PlayerManager.characterInfo.clanname != string.Empty)
        {
            if (_teamData != null)
            {
                for (int i = 0; i < _teamData.Count; i++)
                {
                    if (GameDataManager.clanData.isClanPly(_teamData[i].cid))
                    {
                        _menpeiFriendCount++;
                    }
                }
                if (_menpeiFriendCount > 1)
                {
                    addSlider.value += 0.2f;
                    _addExp += 10;
                    _isAddMenPeiCount = true;
                }
            }
        }
    }


    /// <summary>
    /// Runs once on page setup and then about once per second from Update in team mode, so button
    /// states follow friend and clan changes.
    /// </summary>
    public void SetButtonState()
    {
        if (TeamPlayerItems != null)
        {
            for (int i = 0; i < TeamPlayerItems.Length; i++)
            {
                TeamPlayerItems[i].SetButtonFriend();
                TeamPlayerItems[i].SetButtonMenPai();
            }
        }
    }

    /// <summary>
    /// Teammates other than the local player, rebuilt by initTeamMsg.
    /// </summary>
    private List<team_teammate> _teamData;

    private int _friendCount = 0;
    private int _menpeiFriendCount = 0;

    //队伍信息
    public UILabel utilityTiem;
    public UILabel TeamTimer;
    public UISlider addSlider;
    public UILabel addExpLable; 
    public UILabel plyLv;
    public UISlider plyExpSlider;
    /// <summary>
    /// initTeamMsg clears every item and then fills one per teammate by index, so there must be at
    /// least as many items as other teammates.
    /// </summary>
    public CopyEndPlayerItem[] TeamPlayerItems;
    public UITexture teamBg;
    public GuiBagItem[] Teambagitems;
    //奖励
    public GameObject TeamStarParent;
    public UIPlayTween TeamStarsPlayTween;

    bool _isAddFrdCount = false;
    bool _isAddMenPeiCount = false;

    /// <summary>
    /// Resets the slider and labels, requests the background texture and rebuilds _teamData from
    /// the first TeamPlayNum team entries, skipping the player's own cid.
    /// </summary>
    private void initTeamMsg()
    {
        addSlider.value = 0.0f;
        utilityTiem.text = SystemManager.database.GetLanguagePark("newpanel", "passTime");
        TeamTimer.text = string.Empty;

        LuaHelper.LoadTexture("uibg2", (tex) =>
        {
            if (teamBg != null)
            {
                teamBg.mainTexture = tex;
            }
        });

        _teamData = new List<team_teammate>();
        for (int i = 0; i < GameDataManager.teamData.TeamPlayNum(); i++)
        {
            team_teammate tm = GameDataManager.teamData.teamdata[i];
            if (tm.cid != PlayerManager.characterInfo.cid)
            {
                _teamData.Add(tm);
            }
        }

        for (int i = 0; i < TeamPlayerItems.Length; i++)
        {
            TeamPlayerItems[i].SetPlayerData(null);
        }
        if (_teamData != null)
        {
            for (int i = 0; i < _teamData.Count; i++)
            {
                TeamPlayerItems[i].SetPlayerData(_teamData[i]);
            }
        }

        
    }

    private void SetEndMsg()
    {
        plyLv.text = "Lv " + PlayerManager.characterInfo.level;
        // The float cast forces fractional division. For example, 300 experience out of 1200 gives
        // a slider value of 0.25.
        plyExpSlider.value = (float)PlayerManager.characterInfo.exp / PlayerManager.characterInfo.max_exp_;
    }
    /// <summary>
    /// Team-page counterpart of ResetUITween, with the same index pairing of scale and position
    /// tweens.
    /// </summary>
    private void ResetTeamUITween()
    {
        TweenScale[] ts = TeamStarParent.GetComponentsInChildren<TweenScale>();
        TweenPosition[] tp = TeamStarParent.GetComponentsInChildren<TweenPosition>();
        for (int i = 0; i < ts.Length; i++)
        {
            ts[i].ResetToBeginning();
            tp[i].ResetToBeginning();
        }
        TeamStarsPlayTween.Play(true);
    }

    /// <summary>
    /// Follows setAward's threshold selection and slot order, with two differences. A win also
    /// shows the elapsed time, and a loss always greys every star through SetTeamStar(3), even
    /// without lose_awd. The slots are created once under ItemParent.
    /// </summary>
    private void setTeamAward(bool isWin)
    {
        Variant _curr_lvl_conf = GameDataManager.levelData.get_curr_lvl_conf();
        if (_curr_lvl_conf == null)
            return;
        uint _d = GameDataManager.levelData.current_diff;
        Variant _difflvl = _curr_lvl_conf["diff_lvl"][(Variant)_d];

        if (Teambagitems == null)
        {
            Teambagitems = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent.transform, 3, 85);
        }

        Variant tempAwardConf = null;
        if (_difflvl.ContainsKey("score_awd_tm"))
        {
            TeamStarParent.SetActive(true);
            List<Variant> score_awd_tm_arr = _difflvl["score_awd_tm"]._arr;

            score_awd_tm_arr.Sort(delegate(Variant small, Variant big)
            {
                return small["tm"]._int - big["tm"]._int;
            });

            //修复时间计算错误
            double restTm = NetSocket.Connection.cur_server_tm / 1000 - ((long)GameDataManager.levelData._cur_level.end_tm - (System.Int32)_curr_lvl_conf["tm"] * 60);
            if (isWin)
            {
                utilityTiem.text = SystemManager.database.GetLanguagePark("newpanel", "passTime2");
                // The elapsed seconds since the level start are shown as a formatted time.
                TeamTimer.text = UIUtility.get_time((uint)restTm, true, true);
            }
            else
            {
                utilityTiem.text = SystemManager.database.GetLanguagePark("newpanel", "passFail");
                TeamTimer.text = string.Empty;
            }


            for (int i = 0; i < score_awd_tm_arr.Count; i++)
            {
                int tm = (System.Int32)score_awd_tm_arr[i]["tm"];
                if (restTm <= tm)
                {
                    SetTeamStar(i);
                    tempAwardConf = score_awd_tm_arr[i];
                    break;
                }
            }
        }
        else
        {
            TeamStarParent.SetActive(false);
        }
        if (isWin)
        {
            if (_difflvl.ContainsKey("win_awd"))
            {
                List<Variant> award_arr = _difflvl["win_awd"]._arr;
                SetTeamStar(0);
                tempAwardConf = award_arr[0];//应对副本查看没有count这个key导致的bug
            }
        }
        else
        {
            if (_difflvl.ContainsKey("lose_awd"))
            {
                List<Variant> award_arr = _difflvl["lose_awd"]._arr;
                tempAwardConf = award_arr[0];
            }
            SetTeamStar(3);
          
        }

        for (int i = 0; i < Teambagitems.Length; i++)
        {
            Teambagitems[i].gameObject.SetActive(false);
        }
        if (tempAwardConf != null)
        {
            int tempbagindex = 0;
            if (tempAwardConf.ContainsKey("exp"))
            {
                Teambagitems[tempbagindex].gameObject.SetActive(true);
                Teambagitems[tempbagindex].SetValue(454);// 经验
                Teambagitems[tempbagindex].SetItemNum(tempAwardConf["exp"]._int, 0);
                // The shown experience is base + base * _addExp * 0.01. For example, 200
                // experience with both bonuses (20) shows 240 and "(+20%)". The bracketed hex
                // codes are color tags closed by [-].
                addExpLable.text = "[FFBB29]" + SystemManager.database.GetLanguagePark("itemname", "454") + "[-] +[00FF00]" 
                    + (tempAwardConf["exp"]._int + tempAwardConf["exp"]._int * _addExp * 0.01)
                    +"[-][00FF00](+" + _addExp + "%)[-]";

                tempbagindex++;
            }
            if (tempAwardConf.ContainsKey("gld"))
            {
                Teambagitems[tempbagindex].gameObject.SetActive(true);
                Teambagitems[tempbagindex].SetValue(453);//金币            								
                Teambagitems[tempbagindex].SetItemNum(tempAwardConf["gld"]._int, 0);
                tempbagindex++;
            }
            if (tempAwardConf.ContainsKey("itm")) //(item_id,item_count)
            {
                Teambagitems[tempbagindex].gameObject.SetActive(true);
                Teambagitems[tempbagindex].SetValue(tempAwardConf["itm"][0]["id"]._int);
                Teambagitems[tempbagindex].SetItemNum(tempAwardConf["itm"][0]["cnt"]._int, 0);                               
            }
        }
    }


    /// <summary>
    /// Uses the same naming and lighting rule as SetStar, but every lit star also adds 0.2 to
    /// addSlider, so three lit stars add 0.6.
    /// </summary>
    private void SetTeamStar(int count)
    {
        UISprite[] sps = TeamStarParent.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sps.Length; i++)
        {
            int index = ((UnityEngine.Object)sps[i]).name.Replace("star", string.Empty).ToInt();
            if (index >= count)
            {
                sps[i].spriteName = "星星";

                SetAddStarSlid(true);
            }
            else
            {
                sps[i].spriteName = "星星灰";
            }
        }
    }

    /// <summary>
    /// true steps the slider up by 0.2, and false resets it to 0.
    /// </summary>
    private void SetAddStarSlid(bool iswin)
    {
        if (iswin)
        {
            addSlider.value += 0.2f;
        }
        else
        {
            addSlider.value = 0;
        }
    }

    /// <summary>
    /// Shows a confirm dialog with the inviter's name in the text. Confirming runs _yesAdd and
    /// cancelling passes no callback.
    /// </summary>
    public void SetInviteAdd(NetSocket.Request.s2c_ply_msg msg)
    {
        UIToolTipManager.Instance.ShowDialogTip(DebugTrace.Printf(SystemManager.database.GetLanguagePark("newpanel", "inviteClan"), new string[] { msg.name }), _yesAdd, null, true, "确 定", "取 消");
    }

    /// <summary>
    /// Accepts the pending clan invitation through the clan data.
    /// </summary>
    private void _yesAdd()
    {
        GameDataManager.clanData.agreeInvite_add_clan();
       
    }

    #endregion


}
