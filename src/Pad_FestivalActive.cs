/*
 * Drives a festival activity panel with eight left-hand tabs that share six content panels,
 * filling each panel from festival config rows and server status lists. On enable it wires the
 * buttons, resets which tabs are open and selects tab 0. FestivalClick highlights a tab, shows its
 * panel and sends that tab's data request. Replies arrive through InitFestivalContent,
 * SetFestivalOverTime and setTotalConsume, which store the data, fill the selected panel, reset
 * TimeGone and set CurrentRunningStatus. A once-a-second timer then updates countdowns from
 * TimeGone, and every texture loaded along the way is unloaded on disable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Pad_FestivalActive : PadBase
{

    public UITexture MainBg;
    /// <summary>
    /// Set to false here and never assigned in this class.
    /// </summary>
    bool isInit; //是否初始化
    /// <summary>
    /// Panels indexed by content slot, not by tab: tabs 0 to 4 use Contents[0..4], tabs 5 and 6
    /// share Contents[4], and tab 7 uses Contents[5].
    /// </summary>
    public GameObject[] Contents;
    public UIGrid leftBtnGrid;
    public UISprite[] LeftButton;
    public GameObject[] LeftButtonRed;
    public Transform LeftButtonFrame;//左侧按钮框框
    /// <summary>
    /// One flag per left tab, in LeftButton order; 1 shows the tab's button on enable.
    /// InitOpenStatus writes the same values again on every enable.
    /// </summary>
    int[] FesOpenStatus = { 1, 1, 0, 0, 0, 1 ,1,1};//对应节日是否开启
    /// <summary>
    /// Red-dot flag per tab, zero-based. SetRedTable takes a one-based index, so SetRedTable(2, 1)
    /// sets slot 1, the online tab.
    /// </summary>
    int[] redTable = new int[8];//对应节日的小红点
    /// <summary>
    /// Seconds counted by RunningPerSecond since the last server data arrived. Goal times are
    /// relative to that moment, so every data setter puts this back to 0.
    /// </summary>
    int TimeGone = 0;
    /// <summary>
    /// Chooses what RunningPerSecond updates: 0 is the first tab's countdown, 1 the online-time
    /// rows, 5 the consumption text and 6 the target-power countdown; -1 means nothing has been
    /// filled yet.
    /// </summary>
    int CurrentRunningStatus = -1;
    /// <summary>
    /// Tab most recently passed to FestivalClick. InitFestivalContent, RefreshFestival and
    /// Content5GetBtnClick branch on it.
    /// </summary>
    int CurrentFesIndex = -1;


    //资源缓存
    List<string> loadedTextureNames = new List<string>();//加载过的Texture名字

    #region    //第一天签到
    //0
    public UILabel Content1_TimeLabel;
    public UITexture Content1_Texture;
    public GameObject[] Content1_Obj;
    public UIButton[] Content1_GetBtn;
    public UIScrollView Content1_ScrollView;
    /// <summary>
    /// Seconds left in the first tab's activity when last set, clamped to at least 0.
    /// RunningPerSecond subtracts TimeGone for display.
    /// </summary>
    int Conetnt1GoalTime;
    #endregion

    #region      //在线领取
    //1
    public UITexture Content2_Texture;
    public UILabel Content2_TimeLabel;
    public UIButton Content2_GetButton;
    public UIScrollView Content2_ScrollView;
    public UILabel[] Content2_OnLineLabel;
    public UILabel[] Content2_OnLineTimeLabel;
    /// <summary>
    /// Per-row claim status for the online tab: 1 claimable, 2 claimed, anything else still
    /// counting down. RunningPerSecond flips entries to 1 as their time runs out.
    /// </summary>
    List<int> Content2_Msg = new List<int>();//Content2对应的msg
    /// <summary>
    /// Only the rows still counting down, each with its label, required online seconds and position
    /// in Content2_Msg.
    /// </summary>
    List<Content2Data> Content2TimeObj = new List<Content2Data>();//Content2对应的显示时间
    public GuiBagItem[] Content2_Items;//第二个节日的Item展示
    public GameObject Content2_leftArrow;//箭头
    public GameObject Content2_rightArrow;//箭头
    #endregion

    #region   //每日累计签到
    //2
    public UIButton[] Content3_GetBtn;
    public UILabel[] Content3_GetBtnLabel;
    public UITexture Content3_Texture;
    public UILabel Content3_TimeLabel;
    public GameObject[] Content3_Obj;
    public UILabel[] Content3_Title;
    /// <summary>
    /// One array of reward slots per Content3_Obj row, rebuilt by initGO from each row's "Item"
    /// child.
    /// </summary>
    public List<GuiBagItem[]> Content3_Item = new List<GuiBagItem[]>();
    #endregion
    #region   //BOSS来袭
    //3
    public UIButton Content4_Button;
    public UITexture Content4_Texture;
    public UITexture Content4_TextureBig;
    public UILabel Content4_Tips;
    public GuiBagItem[] Content4_Items;

    #endregion
    //节日5，7，8
    #region   

    public UIButton[] Content5_GetBtn;
    public GameObject[] Content5_Obj;
    public UITexture Content5_Texture;
    public UILabel Content5_TitleLabel;
    public UILabel[] Content5_Title;
    public GameObject[] Content5_YBObj;   
    public UILabel Content5_TimeLabel;
    //4
    public UITexture Content6_Texture;
    public UITexture Content6_TextureBig;//限时幻灵1的大图标（预览用）;
    /// <summary>
    /// Raw value from the consumption tab's first card; stored without clamping and printed
    /// unchanged, not counted down.
    /// </summary>
    int Conetnt6GoalTime;
    int totalConsumeYb;//玩家总共消耗的元宝
    int Conetnt7GoalTime;//结束时间
    /// <summary>
    /// Server cards for the consumption tab; claims read each card's tp and rows read num, awd and
    /// st.
    /// </summary>
    List<msg_cards> Content5_Msg = new List<msg_cards>();//Content5对应的msg,累计消费和累计充值用这个
    /// <summary>
    /// Status list for the target-power tab: 2 means claimed, other values defer to the player's
    /// combat power.
    /// </summary>
    List<int> Content5_MsgInt = new List<int>();//Content5对应的msg，目标战力用这个
    /// <summary>
    /// Reward slots per Content5_Obj row, shared by every tab that renders through InitContent5.
    /// </summary>
    public List<GuiBagItem[]> Content5_Item = new List<GuiBagItem[]>();//5,7,8号活动用来存放Item
    #endregion

    #region  活动窗口的大小红点
    /// <summary>
    /// Asks the server for status data for each of four tab slots whose open flag is 1. Skipped
    /// while the panel is hidden.
    /// </summary>
    public void CheckRedPoints()
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }
        if (FesOpenStatus[1] == 1)
        {
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(100, "awdact", 21);
        }
        if (FesOpenStatus[2] == 1)
        {
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(101, "awdact", 41);
        }
        if (FesOpenStatus[6] == 1)
        {
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(103, "awdact", 1);
        }
        if (FesOpenStatus[7] == 1)
        {
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(102, "awdact", 51);
        }
    }
    /// <summary>
    /// Stores one tab's red-dot flag (index is one-based), then rebuilds the main panel's dot from
    /// every flag. The dot is first cleared and turned back on only if some flag is 1. The per-tab
    /// dots change only while this panel is active.
    /// </summary>
    public void SetRedTable(int index, int value)
    {
        // Index 0 would read slot -1, so callers must pass 1 to 8.
        redTable[index - 1] = value;
        GUIManager.MainGUIPanel.RedBack(false, 11);
        for (int i = 0; i < redTable.Length; i++)
        {
            if (redTable[i] == 1)
            {
                GUIManager.MainGUIPanel.RedBack(true, 11);
            }
            if(gameObject.activeSelf)
                LeftButtonRed[i].SetActive(redTable[i] == 1);
        }
    }
    #region //初始化节日开启状态
    /// <summary>
    /// Resets every tab's open flag on each enable, so flags changed while closed do not carry over
    /// to the next opening.
    /// </summary>
    public void InitOpenStatus()
    {
        FesOpenStatus = new int[8] { 1, 1, 0, 0, 0, 1 ,1,1};//临时状态
    }
    #endregion
    #endregion

    protected override void Awake()
    {
        base.Awake();//调用基窗口的方法
    }
   
    #region
    /// <summary>
    /// Order matters: buttons are wired and flags reset before tab visibility is applied and tab 0
    /// is selected. The timer starts last so it reads state that is already set.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        initGO();
        InitOpenStatus();
        LuaHelper.LoadTexture("uibg2", (t) =>
        {
            if (t != null)
            {
                MainBg.mainTexture = t;
                // Recorded so OnDisable can unload it. The Contains check stops a duplicate name
                // when the panel reopens before the list is cleared.
                if (!loadedTextureNames.Contains("uibg2")) loadedTextureNames.Add("uibg2");
            }
        });
        for (int i = 0; i < LeftButton.Length; i++)
        {
            // Hidden tabs stay in LeftButton, so tab indexes never shift; the grid only repacks
            // the visible ones.
            LeftButton[i].gameObject.SetActive(FesOpenStatus[i] == 1);
        }
        leftBtnGrid.Reposition();
        // Selects the first tab and sends its data request.
        FestivalClick(0);
        //time
        if (IsInvoking("RunningPerSecond"))
        {
            CancelInvoke("RunningPerSecond");
        }
        // First tick after 0.12 s, then every second.
        InvokeRepeating("RunningPerSecond", 0.12f, 1f);

    }
    #endregion

    #region
    protected override void OnDisable()
    {
        base.OnDisable();
        // Unloads only textures that actually loaded, as LoadTextrue records a name just on
        // success.
        for (int i = 0; i < loadedTextureNames.Count; i++)
        {
            LuaHelper.UnloadObject(loadedTextureNames[i], false);
        }
        loadedTextureNames.Clear();
        // Stops the per-second timer; OnEnable starts a fresh one.
        CancelInvoke();
        // Resetting status and TimeGone stops the next opening from showing stale countdowns
        // before new data arrives.
        CurrentRunningStatus = -1;
        TimeGone = 0;
    }
    #endregion

    #region
    /// <summary>
    /// Runs on every enable. AddClick and AddDrag assign the listener delegate instead of adding to
    /// it, so calling this again replaces handlers rather than stacking them.
    /// </summary>
    public void initGO()
    {
        AddClick(transform.FindChild("LeftUp/Title/Close").gameObject, () =>
        {
            ShowPad(false);
        });
        AddClick(LeftButton[0].gameObject, () =>
        {
            FestivalClick(0);
        });
        AddClick(LeftButton[1].gameObject, () =>
        {
            FestivalClick(1);//在线领取
        });
        AddClick(LeftButton[2].gameObject, () =>
        {
            FestivalClick(2);
        });
        AddClick(LeftButton[3].gameObject, () =>
        {
            FestivalClick(3);
        });
        AddClick(LeftButton[4].gameObject, () =>
        {
            FestivalClick(4);
        });
        AddClick(LeftButton[5].gameObject, () =>
        {
            FestivalClick(5);
        });
        AddClick(LeftButton[6].gameObject, () =>
        {
            FestivalClick(6);
        });
        AddClick(LeftButton[7].gameObject, () =>
        {
            FestivalClick(7);
        });
        AddClick(Content1_GetBtn[0].gameObject, () =>
        {
            Content1GetBtnClick(0);
        });
        AddClick(Content1_GetBtn[1].gameObject, () =>
        {
            Content1GetBtnClick(1);
        });
        AddClick(Content1_GetBtn[2].gameObject, () =>
        {
            Content1GetBtnClick(2);
        });
        AddClick(Content1_GetBtn[3].gameObject, () =>
        {
            Content1GetBtnClick(3);
        });
        AddClick(Content1_GetBtn[4].gameObject, () =>
        {
            Content1GetBtnClick(4);
        });
        AddClick(Content1_GetBtn[5].gameObject, () =>
        {
            Content1GetBtnClick(5);
        });
        AddClick(Content1_GetBtn[6].gameObject, () =>
        {
            Content1GetBtnClick(6);
        });
        // Dragging any of the four cards in the online panel re-checks which scroll arrows to
        // show.
        AddDrag(Contents[1].transform.FindChild("CardsContent/01").gameObject, () =>
        {
            checkPos();
        });
        AddDrag(Contents[1].transform.FindChild("CardsContent/02").gameObject, () =>
        {
            checkPos();
        });
        AddDrag(Contents[1].transform.FindChild("CardsContent/03").gameObject, () =>
        {
            checkPos();
        });
        AddDrag(Contents[1].transform.FindChild("CardsContent/04").gameObject, () =>
        {
            checkPos();
        });
        AddClick(Content2_GetButton.gameObject, () =>
        {
            Content2GetBtnClick();
        });
        // Cleared first because initGO runs on each enable; otherwise the list would gain a
        // duplicate set of rows each time.
        Content3_Item.Clear();
        for (int i = 0; i < Content3_Obj.Length; i++)
        {
            Transform trans = Content3_Obj[i].transform.FindChild("Item");
            var items = trans.GetComponentsInChildren<GuiBagItem>();
            Content3_Item.Add(items);
        }
        //Content3的item添加
        AddClick(Content3_GetBtn[0].gameObject, () =>
        {
            Content3GetBtnClick(0);//每日累计充值
        });
        AddClick(Content3_GetBtn[1].gameObject, () =>
        {
            Content3GetBtnClick(1);
        });
        AddClick(Content3_GetBtn[2].gameObject, () =>
        {
            Content3GetBtnClick(2);
        });
        AddClick(Content3_GetBtn[3].gameObject, () =>
        {
            Content3GetBtnClick(3);
        });
        AddClick(Content3_GetBtn[4].gameObject, () =>
        {
            Content3GetBtnClick(4);
        });
        AddClick(Content3_GetBtn[5].gameObject, () =>
        {
            Content3GetBtnClick(5);
        });
        AddClick(Content3_GetBtn[6].gameObject, () =>
        {
            Content3GetBtnClick(6);
        });
        //Content4
        AddClick(Content4_Button.gameObject, () =>
        {
            Content4GetBtnClick();
        });
        // Cleared for the same reason as Content3_Item, so row i always matches Content5_Obj[i].
        Content5_Item.Clear();
        for (int i = 0; i < Content5_Obj.Length; i++)
        {
            Transform trans = Content5_Obj[i].transform.FindChild("Item");
            var items = trans.GetComponentsInChildren<GuiBagItem>();
            Content5_Item.Add(items);
        }
        AddClick(Content5_GetBtn[0].gameObject, () =>
        {
            Content5GetBtnClick(0);
        });
        AddClick(Content5_GetBtn[1].gameObject, () =>
        {
            Content5GetBtnClick(1);
        });
        AddClick(Content5_GetBtn[2].gameObject, () =>
        {
            Content5GetBtnClick(2);
        });
        AddClick(Content5_GetBtn[3].gameObject, () =>
        {
            Content5GetBtnClick(3);
        });
        AddClick(Content5_GetBtn[4].gameObject, () =>
        {
            Content5GetBtnClick(4);
        });
        AddClick(Content5_GetBtn[5].gameObject, () =>
        {
            Content5GetBtnClick(5);
        });
        AddClick(Content5_GetBtn[6].gameObject, () =>
        {
            Content5GetBtnClick(6);
        });
    }
    public void Content3GetBtnClick(int index)
    {
    }
    /// <summary>
    /// Moves the player to the map and position in the first config row of type 5. There must be at
    /// least one such row, or datas[0] throws.
    /// </summary>
    public void Content4GetBtnClick()
    {
        FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(5);//boss在线领取
        GameDataManager.lguiNewKfActivityData.GotoPos(datas[0].mapID, datas[0].posX, datas[0].posY);
    }
    #region //大活动领奖/每日累计领取/目标战力领取
    /// <summary>
    /// Claim handling depends on the selected tab. Tab 5 sends a "get" event with the card's tp,
    /// and tab 6 sends a title event whose first field is row index plus 51.
    /// </summary>
    public void Content5GetBtnClick(int index)
    {
        if (CurrentFesIndex == 4)
        {

        }
        else if (CurrentFesIndex == 5)
        {
            GameDataManager.lguiNewKfActivityData.evtCallBack("get", (int)Content5_Msg[index].tp);
        }
        else if (CurrentFesIndex == 6)
        {
            FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(7);//活动
            //领取
            GameDataManager.lguiNewKfActivityData._onEvtBack("Active_Festival_Title",(index+ 51) + ",1,"+datas[index].awdid);
        }
    }
    #endregion
    //拖拽事件
    public void AddDrag(GameObject go, Action ac)
    {
        UIEventListener listener = UIEventListener.Get(go);
        if (listener == null)
        {
            Debug.LogError("there is no UIEventListener on " + go.name);
            return;
        }
        listener.onDrag = (a, b) =>
        {
            ac();
        };
    }
    //点击事件
    public static void AddClick(GameObject go, Action action)
    {
        UIEventListener listener = UIEventListener.Get(go);
        if (listener == null)
        {
            Debug.LogError("there is no UIEventListener on " + go.name);
            return;
        }

        listener.onClick = (obj) =>
        {
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            //当回掉函数不为空的时候执行回调函数
            if (action != null) { action(); }
        };
    }

    #endregion

    #region //左侧按钮选择,切换面板的时候从这里开始挪向下一个活动界面
    /// <summary>
    /// Highlights the chosen tab, shows its content panel and hides the rest, then records the tab
    /// and sends its data request. Tabs 0 to 6 request data; tab 7 only loads its two textures.
    /// </summary>
    public void FestivalClick(int index)
    {
        for (int i = 0; i < LeftButton.Length; i++)
        {
            if (i == index)
            {
                // Both branches assign the same sprite, so every selected tab looks the same.
                if (i == 0 || i == 2 || i == 4 || i == 5 || i == 6)
                {
                    LeftButton[i].spriteName = "选中红色标签";
                }
                else
                {
                    LeftButton[i].spriteName = "选中红色标签";
                }
                // Moves the single highlight frame under the chosen button. Setting localPosition
                // afterwards places it at the button's centre, 3 units up.
                LeftButtonFrame.parent = LeftButton[i].transform;
                LeftButtonFrame.localPosition = new Vector3(0, 3, 0);
                // Tabs 5 and 6 share Contents[4] and tab 7 uses Contents[5], so this loop may show
                // and hide the same panel more than once.
                if (i == 5||i==6)
                {
                    Contents[4].SetActive(true);
                }
                else if (i == 7)
                {
                    Contents[5].SetActive(true);
                }
                else
                {
                    Contents[i].SetActive(true);
                }
            }
            else
            {
                if (i == 0 || i == 2 || i == 4 || i == 6)
                {
                    LeftButton[i].spriteName = "未选中黄色标签";
                }
                else
                {
                    LeftButton[i].spriteName = "未选中黄色标签";
                }
                if (i == 5||i==6)
                {
                    Contents[4].SetActive(false);
                }
                else if (i == 7)
                {
                    Contents[5].SetActive(false);
                }
                else
                {
                    Contents[i].SetActive(false);
                }
            }
        }
        // Must be set before replies arrive, because InitFestivalContent picks the panel to fill
        // from this value.
        CurrentFesIndex = index;
        if (index == 0)
        {    //Content1
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(100, "awdact", 21);
        }
        else if (index == 1)
        {     //Content2
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(101, "awdact", 41);
        }
        else if (index == 2)
        {     //Content3
            GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", (int)ActPageType.DayOptional);
        }
        else if (index == 3)
        {
            GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", (int)ActPageType.TimeLimit);
        }
        else if (index == 4)
        {
            //boss来袭
            GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", (int)ActPageType.Special);
        }
        else if (index == 5)
        {
            // Needed because the loop's later step for tab 6 hides the shared Contents[4] after
            // the step for tab 5 showed it.
            Contents[4].SetActive(true);
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(103, "awdact", 1);
        }
        else if (index == 6)
        {
            Contents[4].SetActive(true);
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(102, "awdact", 51);
        }
        else if (index == 7)
        {
            LoadTextrue(Content6_Texture, "fes_xshlsmall");
            LoadTextrue(Content6_TextureBig, "fes_xshlbig");
        }
    }
    /// <summary>
    /// Repeats the request FestivalClick sends for the current tab, without changing the highlight
    /// or which panels are shown.
    /// </summary>
    public void RefreshFestival()
    {
        if (CurrentFesIndex == 0)
        {    //Content1
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(100, "awdact", 21);
        }
        else if (CurrentFesIndex == 1)
        {     //Content2
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(101, "awdact", 41);
        }
        else if (CurrentFesIndex == 2)
        {     //Content3
            GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", (int)ActPageType.DayOptional);
        }
        else if (CurrentFesIndex == 3)
        {
            GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", (int)ActPageType.TimeLimit);
        }
        else if (CurrentFesIndex == 4)
        {
            GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", (int)ActPageType.Special);
        }
        else if (CurrentFesIndex == 5)//节日
        {
            Contents[4].SetActive(true);
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(103, "awdact", 1);
        }
        else if (CurrentFesIndex == 6)//节日
        {
            Contents[4].SetActive(true);
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(102, "awdact", 51);
        }
        else if (CurrentFesIndex == 7)//节日
        {
            LoadTextrue(Content6_Texture, "fes_xshlsmall");
            LoadTextrue(Content6_TextureBig, "fes_xshlbig");
        }
    }
    #endregion
    //给保存的msg赋值
    public void InitFestivalContent(List<int> msg, List<msg_cards> msg_card = null)
    {
        // Both fields are overwritten on every call, so a call with msg_card left out sets
        // Content5_Msg to null.
        Content5_Msg = msg_card;
        Content5_MsgInt = msg;
        if (CurrentFesIndex == 0)
        {
            InitContent1(msg);
        }
        else if (CurrentFesIndex == 1)
        {
            InitContent2(msg);
        }
        else if (CurrentFesIndex == 2)
        {
            InitContent3(msg);
        }
        else if (CurrentFesIndex == 3)
        {
            InitContent4(msg);
        }
        else if (CurrentFesIndex == 4)
        {
            // Tabs 4, 5 and 6 all render through InitContent5 and read the stored fields set just
            // above, not msg.
            InitContent5(4);
        }
        else if (CurrentFesIndex == 5)
        {
            InitContent5(5);
        }
        else if (CurrentFesIndex == 6)
        {
            InitContent5(6);
        }
        TimeGone = 0;
    }

    /// <summary>
    /// Stores a server end time, in seconds from now. Index 1 writes Conetnt1GoalTime and index 7
    /// writes Conetnt7GoalTime. Negative values are clamped to 0, so the first tab's countdown shows
    /// "ended" on the first tick; the target power tab has no "ended" text.
    /// </summary>
    public void SetFestivalOverTime(int index, int overTime)
    {
        if (index == 1)
        {
            Conetnt1GoalTime = overTime < 0 ? 0 : overTime;
        }
        else if (index == 6)
        {
            // Not clamped, unlike indexes 1 and 7, because it is only printed and never subtracted
            // from.
            Conetnt6GoalTime = overTime;
        }
        else if (index == 7)
        {
            Conetnt7GoalTime = overTime < 0 ? 0 : overTime;
        }
        TimeGone = 0;
    }
    //累计消费的钱数
    public void setTotalConsume(int total)
    {
        totalConsumeYb = total;
    }
     #region //显示大活动1（累计充值的逻辑）
     /// <summary>
    /// //分为两种情况状态1可以领取，状态2已领取
    /// </summary>
    public void InitContent1(List<int> msg)
    {
        if (!gameObject.activeSelf || msg == null || msg.Count == 0)
        {
            return;
        }
        LoadTextrue(Content1_Texture, "Fes_lxdl");
        // Every row is hidden first, so rows left over from a longer earlier list do not stay
        // visible.
        for (int i = 0; i < Content1_Obj.Length; i++)
        {
            Content1_Obj[i].SetActive(false);
        }
        FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(1);
        int positionIndex = -1;
        for (int i = 0; i < datas.Length; i++)
        {
            if (i < msg.Count)
            {
                // Content1_Obj must have a row for each entry shown, i.e. at least
                // min(datas.Length, msg.Count).
                Content1_Obj[i].SetActive(true);
                Content1_Obj[i].GetComponentInChildren<UILabel>().text = datas[i].title;
                GuiBagItem item1 = Content1_Obj[i].transform.FindChild("Item/01:GuiBagItem").GetComponent<GuiBagItem>();
                // An item id of 0 means the slot is empty and is hidden. The same check is
                // repeated for slots 2 to 4.
                if (datas[i].item1Id != 0)
                {
                    item1.gameObject.SetActive(true);
                    item1.SetValue(datas[i].item1Id);
                    item1.ShowSpecialNum(datas[i].item1Numb + "");
                }
                else
                {
                    item1.gameObject.SetActive(false);
                }
                GuiBagItem item2 = Content1_Obj[i].transform.FindChild("Item/02:GuiBagItem").GetComponent<GuiBagItem>();
                if (datas[i].item2Id != 0)
                {
                    item2.gameObject.SetActive(true);
                    item2.SetValue(datas[i].item2Id);
                    item2.ShowSpecialNum(datas[i].item2Numb + "");
                }
                else
                {
                    item2.gameObject.SetActive(false);
                }
                GuiBagItem item3 = Content1_Obj[i].transform.FindChild("Item/03:GuiBagItem").GetComponent<GuiBagItem>();
                if (datas[i].item3Id != 0)
                {
                    item3.gameObject.SetActive(true);
                    item3.SetValue(datas[i].item3Id);
                    item3.ShowSpecialNum(datas[i].item3Numb + "");
                }
                else
                {
                    item3.gameObject.SetActive(false);
                }
                GuiBagItem item4 = Content1_Obj[i].transform.FindChild("Item/04:GuiBagItem").GetComponent<GuiBagItem>();
                if (datas[i].item4Id != 0)
                {
                    item4.gameObject.SetActive(true);
                    item4.SetValue(datas[i].item4Id);
                    item4.ShowSpecialNum(datas[i].item4Numb + "");
                }
                else
                {
                    item4.gameObject.SetActive(false);
                }
                Transform btn = Content1_Obj[i].transform.FindChild("GetBtn");
                btn.GetComponent<UIButton>().isEnabled = msg[i] == 1;
                // Any status other than 2 shows the claim text, including disabled,
                // not-yet-reached rows.
                btn.GetComponentInChildren<UILabel>().text = msg[i] != 2 ? "领取" : "已领取";
                if (msg.Count > 4 && msg[i] == 1 && positionIndex == -1)
                {
                    positionIndex = 1 / (msg.Count - 4) * i;
                }
            }
        }
        if (positionIndex != -1)
        {
            Content1_ScrollView.SetDragAmount(0, positionIndex, false);
        }
        // Starts the per-second countdown from Conetnt1GoalTime.
        CurrentRunningStatus = 0;
    }
    //领取第一个活动领取状态刷新的方法
    public void Content1GetBtnClick(int index)
    {
        FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(1);
        GameDataManager.lguiNewKfActivityData._onEvtBack("Active_Festival_Title",(index + 21)+ ",1,"+datas[index].awdid );
    }
    #endregion

    #region//大活动2
    /// <summary>
    /// Fills the online-time rows from config type 2 and the status list. A row with status 1
    /// enables the shared claim button, status 2 shows as claimed, and any other row is queued in
    /// Content2TimeObj for the per-second countdown. The view then scrolls to the first claimable
    /// row.
    /// </summary>
    public void InitContent2(List<int> msg)
    {
        if (!gameObject.activeSelf || msg == null || msg.Count == 0)
        {
            return;
        }
        Content2_TimeLabel.text = "[00ff00]活动规则：活动期间累计在线达到一定时间即可领奖";
        Content2_Msg = msg;
        LoadTextrue(Content2_Texture, "Fes_zxjl");
        FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(2);
        // Starts disabled and is enabled again if any row is claimable, so one claimable row is
        // enough to enable it.
        Content2_GetButton.isEnabled = false;
        Content2TimeObj.Clear();
        int positionIndex = -1;
        // Indexes labels, items and msg by config row, so each of those needs at least
        // datas.Length entries.
        for (int i = 0; i < datas.Length; i++)
        {
            Content2_OnLineLabel[i].text = datas[i].title;
            Content2_Items[i].SetValue(datas[i].item1Id);
            Content2_Items[i].ShowSpecialNum(datas[i].item1Numb + "");
            if (msg[i] == 1)
            {
                Content2_GetButton.isEnabled = true;
                Content2_OnLineTimeLabel[i].text = "[2c7400]可领取";
                // Keeps only the first claimable row as the scroll target; -1 remains if none is
                // found.
                if (positionIndex == -1)
                {
                    positionIndex = i;
                }
            }
            else if (msg[i] == 2)
            {
                Content2_OnLineTimeLabel[i].text = "[ffff00]已领取";
            }
            else
            {
                Content2Data data = new Content2Data()
                {
                    label = Content2_OnLineTimeLabel[i],
                    goalTime = datas[i].activeTime,
                    des = datas[i].desc,
                    index = i
                };
                Content2TimeObj.Add(data);
            }
        }
        // Updates the arrows for the current scroll position before the scroll is moved.
        checkPos();
        CurrentRunningStatus = 1;
        DragToGoalPos(positionIndex);
    }

    /// <summary>
    /// 往index所指的方向拖动
    /// </summary>
    /// <param name="index"></param>
    public void DragToGoalPos(int index)
    {
        if (index>2)
        {
            if (index <6)
            {
                Content2_ScrollView.SetDragAmount((0.25f)*(index-2), 0, false);
            }
            else
            {
                Content2_ScrollView.SetDragAmount(1, 0, false);
            }
        }
        else
        {
            Content2_ScrollView.SetDragAmount(0, 0, false);
        }
    }
    /// <summary>
    /// Sends one claim for each row whose status is 1, using row index plus 41. Rows 0 and 2
    /// claimable send "41,1,…" and "43,1,…" with their awdids.
    /// </summary>
    public void Content2GetBtnClick()
    {
        if (Content2_Msg != null)
        {
            FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(2);
            for (int i = 0; i < Content2_Msg.Count; i++)
            {
                if (Content2_Msg[i] == 1)
                {
                    GameDataManager.lguiNewKfActivityData._onEvtBack("Active_Festival_Title", (i + 41) + ",1," +datas[i].awdid);
                }
            }
        }
    }
    #endregion

    #region//大活动3
    /// <summary>
    /// Shows one row per type-3 config entry, capped at the number of rows. Each reward slot j
    /// shows config item j+1 unless its id is 0. This method does not change CurrentRunningStatus,
    /// so the timer keeps running whatever branch the previous tab set.
    /// </summary>
    public void InitContent3(List<int> msg)
    {
        if (!gameObject.activeSelf || msg == null || msg.Count == 0)
        {
            return;
        }
        LoadTextrue(Content3_Texture, "Fes_mrlc");
        for (int i = 0; i < Content3_Obj.Length; i++)
        {
            Content3_Obj[i].SetActive(false);
        }
        FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(3);
        for (int i = 0; i < datas.Length; i++)
        {
            if (i < Content3_Obj.Length)
            {
                Content3_Obj[i].SetActive(true);
                Content3_Title[i].text=datas[i].title;
                for (int j = 0; j < Content3_Item[i].Length; j++)
                {
                    // Hidden first, so a slot with no matching item, or with a zero id, stays
                    // hidden.
                    Content3_Item[i][j].gameObject.SetActive(false);
                    if (j == 0 && datas[i].item1Id != 0)
                    {
                        Content3_Item[i][j].gameObject.SetActive(true);
                        Content3_Item[i][j].SetValue(datas[i].item1Id);
                        Content3_Item[i][j].ShowSpecialNum(datas[i].item1Numb.ToString());
                    }
                    else if (j == 1 && datas[i].item2Id != 0)
                    {
                        Content3_Item[i][j].gameObject.SetActive(true);
                        Content3_Item[i][j].SetValue(datas[i].item2Id);
                        Content3_Item[i][j].ShowSpecialNum(datas[i].item2Numb.ToString());
                    }
                    else if (j == 2 && datas[i].item3Id != 0)
                    {
                        Content3_Item[i][j].gameObject.SetActive(true);
                        Content3_Item[i][j].SetValue(datas[i].item3Id);
                        Content3_Item[i][j].ShowSpecialNum(datas[i].item3Numb.ToString());
                    }
                    else if (j == 3 && datas[i].item4Id != 0)
                    {
                        Content3_Item[i][j].gameObject.SetActive(true);
                        Content3_Item[i][j].SetValue(datas[i].item4Id);
                        Content3_Item[i][j].ShowSpecialNum(datas[i].item4Numb.ToString());
                    }
                    // Every row's button is set to disabled with the claim text; the msg statuses
                    // are not read here.
                    Content3_GetBtn[i].isEnabled = false;
                    Content3_GetBtnLabel[i].text = "领取";
                }
            }
        }
    }
    #endregion

    #region//大活动4
    /// <summary>
    /// Shows the boss banner in both textures and fills the reward slots from the first type-4
    /// config row only. Like InitContent3, it leaves CurrentRunningStatus unchanged.
    /// </summary>
    public void InitContent4(List<int> msg)
    {
        if (!gameObject.activeSelf || msg == null || msg.Count == 0)
        {
            return;
        }
        LoadTextrue(Content4_Texture, "Fes_bosslx");
        LoadTextrue(Content4_TextureBig, "Fes_bosslx");
        Content4_Tips.text = "BOSS来袭";
        FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(4);
        // Slot j reads item j from the first config row.
        for (int j = 0; j < Content4_Items.Length; j++)
        {
            Content4_Items[j].gameObject.SetActive(false);
            if (j == 0 && datas[0].item1Id != 0)
            {
                Content4_Items[j].gameObject.SetActive(true);
                Content4_Items[j].SetValue(datas[0].item1Id);
                Content4_Items[j].ShowSpecialNum(datas[0].item1Numb.ToString());
            }
            else if (j == 1 && datas[0].item2Id != 0)
            {
                Content4_Items[j].gameObject.SetActive(true);
                Content4_Items[j].SetValue(datas[0].item2Id);
                Content4_Items[j].ShowSpecialNum(datas[0].item2Numb.ToString());
            }
            else if (j == 2 && datas[0].item3Id != 0)
            {
                Content4_Items[j].gameObject.SetActive(true);
                Content4_Items[j].SetValue(datas[0].item3Id);
                Content4_Items[j].ShowSpecialNum(datas[0].item3Numb.ToString());
            }
            else if (j == 3 && datas[0].item4Id != 0)
            {
                Content4_Items[j].gameObject.SetActive(true);
                Content4_Items[j].SetValue(datas[0].item4Id);
                Content4_Items[j].ShowSpecialNum(datas[0].item4Numb.ToString());
            }
        }
    }
    #endregion

    #region//需要而外话图片的，比如lxuy
    /// <summary>
    /// Renders tabs 4, 5 and 6 into the shared Contents[4] rows. openType 4 only sets the texture
    /// and title, 5 builds rows from server cards, and 6 builds rows from type-7 config and the
    /// status list. It ends by setting CurrentRunningStatus to openType, which picks the timer
    /// branch.
    /// </summary>
    public void InitContent5(int openType)
    {
        // Runs when either stored list is present, though each branch reads only its own list.
        if (!gameObject.activeSelf || (Content5_Msg == null && Content5_MsgInt == null))
        {
            return;
        }
        for (int j = 0; j < Content5_Obj.Length; j++)
        {
            Content5_Obj[j].SetActive(false);
        }
        // Type 5 is the default; openType 5 and 6 replace it with types 6 and 7.
        FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(5);
        if (openType == 4)
        {
            LoadTextrue(Content5_Texture, "Fes_qrlc");
            Content5_TitleLabel.text = "累计充值";
        }
        else if (openType == 5)
        {
            LoadTextrue(Content5_Texture, "Fes_qrlc");
            Content5_TitleLabel.text = "累计消费";
            datas = SystemManager.database.getFestivalActiveDatasbyType(6);
        }
        else if (openType == 6)
        {
            LoadTextrue(Content5_Texture, "Fes_mbzl");
            Content5_TitleLabel.text = "目标战力";
            datas = SystemManager.database.getFestivalActiveDatasbyType(7);
        }
        if (openType == 5)
        {
            if (Content5_Msg != null && Content5_Msg.Count != 0)
            {
                // The first card's lasttm becomes the consumption tab's time value.
                SetFestivalOverTime(6, Content5_Msg[0].lasttm.ToInt());
                for (int i = 0; i < datas.Length; i++)
                {
                    if (i < Content5_Obj.Length)
                    {
                        Content5_Obj[i].SetActive(true);
                        // Content5_Msg is indexed per config row, so it needs as many cards as the
                        // rows shown.
                        Content5_Title[i].text = datas[i].title + string.Empty + Content5_Msg[i].num;
                        Content5_YBObj[i].SetActive(openType != 7);
                        for (int j = 0; j < Content5_Item[i].Length; j++)
                        {
                            // Reward slots beyond the card's awd list are hidden, so rows may show
                            // fewer items.
                            if (j < Content5_Msg[i].awd.Count)
                            {
                                Content5_Item[i][j].gameObject.SetActive(true);
                                Content5_Item[i][j].SetValue((int)Content5_Msg[i].awd[j].id);
                                Content5_Item[i][j].ShowSpecialNum(Content5_Msg[i].awd[j].cnt.ToString());
                            }
                            else
                            {
                                Content5_Item[i][j].gameObject.SetActive(false);
                            }
                        }
                        // Only status 1 can be claimed. Status -1 shows the claimed text, and any
                        // other status shows a disabled claim button.
                        Content5_GetBtn[i].isEnabled = Content5_Msg[i].st == 1;
                        if (Content5_Msg[i].st == -1)
                        {
                            Content5_GetBtn[i].GetComponentInChildren<UILabel>().text = "已领取";
                        }
                        else
                        {
                            Content5_GetBtn[i].GetComponentInChildren<UILabel>().text = "领取";
                        }
                    }
                }
            }
        }
        else if (openType == 6)
        {
            
            for (int i = 0; i < datas.Length; i++)
            {
                if (i < Content5_Obj.Length)
                {
                    Content5_Obj[i].SetActive(true);
                    Content5_Title[i].text = datas[i].title;
                    // Always false in this branch, so the target-power rows never show the ingot
                    // marker.
                    Content5_YBObj[i].SetActive(openType != 6);
                    for (int j = 0; j < Content5_Item[i].Length; j++)
                    {
                        Content5_Item[i][j].gameObject.SetActive(false);
                        if (j == 0 && datas[i].item1Id != 0)
                        {
                            Content5_Item[i][j].gameObject.SetActive(true);
                            Content5_Item[i][j].SetValue(datas[i].item1Id);
                            Content5_Item[i][j].ShowSpecialNum(datas[i].item1Numb.ToString());
                        }
                        if (j == 1 && datas[i].item2Id != 0)
                        {
                            Content5_Item[i][j].gameObject.SetActive(true);
                            Content5_Item[i][j].SetValue(datas[i].item2Id);
                            Content5_Item[i][j].ShowSpecialNum(datas[i].item2Numb.ToString());
                        }
                        if (j == 2 && datas[i].item3Id != 0)
                        {
                            Content5_Item[i][j].gameObject.SetActive(true);
                            Content5_Item[i][j].SetValue(datas[i].item3Id);
                            Content5_Item[i][j].ShowSpecialNum(datas[i].item3Numb.ToString());
                        }
                        if (j == 3 && datas[i].item4Id != 0)
                        {
                            Content5_Item[i][j].gameObject.SetActive(true);
                            Content5_Item[i][j].SetValue(datas[i].item4Id);
                            Content5_Item[i][j].ShowSpecialNum(datas[i].item4Numb.ToString());
                        }
                    }
                    // Content5_MsgInt needs an entry for each row shown. Status 2 is claimed;
                    // otherwise the row can be claimed once combat power reaches its requirement.
                    // For example, a requirement of 50000 enables the button at combpt 50000 and
                    // not at 49999.
                    if (Content5_MsgInt[i] == 2)
                    {
                        Content5_GetBtn[i].isEnabled = false ;
                        Content5_GetBtn[i].GetComponentInChildren<UILabel>().text = "已领取";
                    }
                    else
                    {
                        Content5_GetBtn[i].isEnabled = false;
                        if (PlayerManager.characterInfo.combpt >= datas[i].combat)
                        {
                            Content5_GetBtn[i].isEnabled = true;
                        }
                        Content5_GetBtn[i].GetComponentInChildren<UILabel>().text = "领取";
                    }    
                }
            }
        }
        CurrentRunningStatus = openType;
    }
    #endregion
    #region
    /// <summary>
    /// 当拖动活动时间2领取窗口时，左右箭头的显示
    /// </summary>
    public void checkPos()
    {    
        Vector3 pos = Content2_ScrollView.transform.localPosition;
        if (pos.x > -9)
        {
            Content2_leftArrow.SetActive(false);
            Content2_rightArrow.SetActive(true);
        }
        else if (Content2_ScrollView.transform.localPosition.x < -175)
        {
            Content2_leftArrow.SetActive(true);
            Content2_rightArrow.SetActive(false);
        }
        else
        {
            Content2_leftArrow.SetActive(true);
            Content2_rightArrow.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// Loads a texture asynchronously and assigns it when the callback arrives. The name is
    /// recorded only when a texture came back, so OnDisable unloads only what loaded.
    /// </summary>
    public void LoadTextrue(UITexture tex, string texName)
    {
        LuaHelper.LoadTexture(texName, (t) =>
        {
            if (t != null)
            {
                tex.mainTexture = t;
                if (!loadedTextureNames.Contains(texName)) loadedTextureNames.Add(texName);
            }
        });
    }

    #region //时间处理,根据不同的状态调用不同的方法
    /// <summary>
    /// Runs once a second from OnEnable. It advances TimeGone and updates the labels for the
    /// current run status.
    /// </summary>
    public void RunningPerSecond()
    {
        TimeGone++;
        if (CurrentRunningStatus == 0)
        {
            // Example: a goal of 3600 after 10 ticks shows 3590 seconds formatted. It switches to
            // the ended text once TimeGone passes the goal.
            if (Conetnt1GoalTime - TimeGone < 0)
            {
                Content1_TimeLabel.text = "[ff0000]该活动已经结束";
            }
            else
            {
                Content1_TimeLabel.text = "[00ff00]活动时间剩余:" + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)(Conetnt1GoalTime - TimeGone), false);
            }
        }
        else if (CurrentRunningStatus == 1)
        {
            for (int i = 0; i < Content2TimeObj.Count; i++)
            {
                // Seconds left = required online time - (player's online seconds + ticks since
                // data arrived). With 1800 required, 1500 online and 200 ticks, 100 remain.
                long timeGone = Content2TimeObj[i].goalTime - (PlayerManager.characterInfo.cdol_tm + TimeGone);
                if (timeGone < 0)
                {
                    timeGone = 0;
                    Content2TimeObj[i].label.text = "[2c7400]可领取";
                    Content2_GetButton.isEnabled = true;
                    // The entry stays in Content2TimeObj, so once reached it is marked claimable
                    // again and the red dot is set again on every later tick.
                    Content2_Msg[Content2TimeObj[i].index] = 1;
                    SetRedTable(2, 1);
                }
                else
                {
                    Content2TimeObj[i].label.text = "[ff0000]" + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)timeGone, false) + "\n" + Content2TimeObj[i].des;
                }
            }
        }
        else if (CurrentRunningStatus == 2)
        {
        }
        else if (CurrentRunningStatus == 3)
        {
        }
        else if (CurrentRunningStatus == 4)
        {
        }
        else if (CurrentRunningStatus == 5)
        {
            Content5_TimeLabel.text = "[00ff00]活动时间：" + Conetnt6GoalTime + "\n活动期间内，除市场以外的累计消费达到要求即可领取丰厚奖励\n当前消耗：" + totalConsumeYb + "[-] 元宝";
        }
        else if (CurrentRunningStatus == 6)
        {
            // Conetnt7GoalTime is assigned by SetFestivalOverTime with index 7.
            Content5_TimeLabel.text = "[00ff00]活动时间剩余:" + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)(Conetnt7GoalTime - TimeGone), false);
        }
    }
    #endregion
}

/// <summary>
/// One counting-down online-time row. label is a reference, so changing label.text through a copy
/// of this struct still updates the real label.
/// </summary>
public struct Content2Data
{
    public UILabel label;
    public long goalTime;
    public string des;
    public int index;
}
