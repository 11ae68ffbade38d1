/*
 * Friend panel with four tabs chosen by the GameObject name of the active toggle: Toggle_1 shows
 * the buddy list, Toggle_2 the near list, Toggle_3 the black list and Toggle_4 the list from
 * getBecomeBuddyList. Opening the pad starts a timer loop that queries online buddies and requests
 * recommendations. UpdatePanel then draws the chosen list from buddyData into a reusable pool of
 * template_firend rows. Clicking a row calls SetChoseCid, which stores the player and list type
 * that the option menu handlers then act on. Delete mode pairs entry i of DelectList with row i of
 * _list: ToSelect shows the check boxes, deleteAllAct removes the checked players and OnClickBack
 * leaves the mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetSocket;

public class FriendPanel : PadBase {
    public GameObject listParent;
    public template_firend _friend;
    public UISprite mask;
    public UILabel firend_num;
    public UILabel black_num;
    public UIButton btn_add;
    public GameObject addfriendPanel;
    public UIInput friendName;
    public GameObject bg;
    public UIScrollBar ScrollBar;
    public UIScrollView uiscv;
    public GameObject addAll;
    public GameObject OptPanel;
    public GameObject FriendOptPanel;//好友右键菜单显示
    public GameObject EmemyOptPanel;//陌生人右键菜单显示
    public GameObject BlackOptPanel;//黑名单右键菜单显示
    public UILabel OptNameLabel;

    public GameObject DeleteBtn;
    public GameObject BackBtn;
    public GameObject DeleteAllBtn;

    /// <summary>
    /// Entries 0 and 1 follow IsNeedShowRed; entry 2 is set by SetMailRed.
    /// </summary>
    public GameObject[] RedPoint;

    /// <summary>
    /// 定时刷新指针
    /// </summary>
    object timeHandle;

    /// <summary>
    /// Row pool: UpdateList adds rows and never removes them; rows past the current count are
    /// hidden.
    /// </summary>
    List<template_firend> _list = new List<template_firend>();
    /// <summary>
    /// 显示好友右键菜单的玩家类型 1：好友 2：陌生人 3：黑名单
    /// </summary>
    private uint _type;
    /// <summary>
    /// 被选中玩家的信息
    /// </summary>
    private msg_buddy buddy;
    private int clickTime;
    /// <summary>
    /// Filled by whichever of ToSelect, deleteAllAct or OnClickBack runs first, then reused; entry
    /// i pairs with _list[i].
    /// </summary>
    private List<msg_buddy> DelectList;

    /// <summary>
    /// Name of the active tab toggle; UpdatePanel compares it with the four toggle names.
    /// </summary>
    private string _tab = "Toggle_1";

    public void Awake()
    {
        // Child 1 of each button holds its UILabel; DeleteBtn and DeleteAllBtn get the same text.
        DeleteBtn.transform.GetChild(1).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("gamedata", "Delete");
        BackBtn.transform.GetChild(1).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("ui_text", "MBRespawn_6");
        DeleteAllBtn.transform.GetChild(1).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("gamedata", "Delete");
    }

    public void SetMailRed(bool isShow)
    {
        RedPoint[2].SetActive(isShow);
    }

    protected override void Start()
    {
        base.Start();
        UIEventListener.Get(bg).onClick = OnClickBg;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The scroll bar reset goes through the timer's doOnce with 100 instead of running
        // directly in OnEnable.
        APP.Instance.timer.doOnce(100, RestScorllBar);
    }
    /// <summary>
    /// 重设ScrollBar的值归0
    /// </summary>
    private void RestScorllBar()
    {
        ScrollBar.value = 0.0f;
        ScrollBar.ForceUpdate();
    }

    public void OnClickBg(GameObject go)
    {
        // Clicking the background only hides the option menu.
        NGUITools.SetActive(OptPanel, false);
    }

    public override void ShowPad(bool isShow)
    {
        base.ShowPad(isShow);
        if (isShow)
        {
            //定时请求刷新玩家
            timeHandle = APP.Instance.timer.doLoop(3000, GameDataManager.buddyData.queryAllOnlineBuddy);
            GameDataManager.buddyData.GetRecommedBuddy();
            UpdatePanel();
        }
        else
        {
            APP.Instance.timer.clearTimer(timeHandle);
        }
    }

    /// <summary>
    /// Lets IsNeedShowRed request recommendations only on its first call.
    /// </summary>
    bool isFirstRequireBuddyData = true;
    /// <summary>
    /// 刷新面板
    /// </summary>
    public void UpdatePanel()
    {
        // Hides every optional widget and shows the empty-list mask first; the tab branch below
        // turns on only what it needs. The mask stays visible on Toggle_1 to Toggle_3 when their
        // list is empty.
        firend_num.text = string.Empty;
        black_num.text = string.Empty;
        NGUITools.SetActive(firend_num.gameObject, false);
        NGUITools.SetActive(black_num.gameObject, false);
        NGUITools.SetActive(mask.gameObject, true);
        NGUITools.SetActive(btn_add.gameObject, false);
        NGUITools.SetActive(OptPanel, false);
        NGUITools.SetActive(addAll, false);
        NGUITools.SetActive(DeleteAllBtn, false);
        NGUITools.SetActive(DeleteBtn,false);
        NGUITools.SetActive(BackBtn,false);
        // IsNeedShowRed is called twice, and only the very first call made by this panel can
        // trigger GetRecommedBuddy.
        RedPoint[0].SetActive(IsNeedShowRed());
        RedPoint[1].SetActive(IsNeedShowRed());
        GUIManager.MainGUIPanel.setBuddyRedPoint();
        GUIManager.MailPanel.setBuddyRedPoint();
        GUIManager.SystemPanel.setBuddyRedPoint();
        // Each tab branch sizes the pool with UpdateList and then fills row i from entry i, tagged
        // with that list's serial id; a null or empty list hides every row.
        List<msg_buddy> buddyList;
        if (_tab == "Toggle_1")
        {
            buddyList = GameDataManager.buddyData.getBuddyList(MsgSerDefine.SERIAL_ID_BUDDY);
            if (buddyList != null && buddyList.Count > 0)
            {
                UpdateList(buddyList.Count);
                for (int i = 0; i < buddyList.Count; i++)
                {

                    _list[i].UpdateData(buddyList[i], MsgSerDefine.SERIAL_ID_BUDDY);
                }
                NGUITools.SetActive(mask.gameObject, false);
            }
            else
            {
                UpdateList(0);
            }
            // When fewer friends are online than in total, the online count is wrapped in the NGUI
            // color code [f90808]. For example, 3 of 10 online shows the label followed by
            // [f90808]3[-]/10, while 10 of 10 shows 10/10.
            if (GameDataManager.buddyData.getOLBuddyCnt(MsgSerDefine.SERIAL_ID_BUDDY) < GameDataManager.buddyData.getBuddyCnt(MsgSerDefine.SERIAL_ID_BUDDY))
            {
                firend_num.text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_friend_request_list_6new") + "：" + "[f90808]" + GameDataManager.buddyData.getOLBuddyCnt(MsgSerDefine.SERIAL_ID_BUDDY) + "[-]/" + GameDataManager.buddyData.getBuddyCnt(MsgSerDefine.SERIAL_ID_BUDDY);
            }
            else
            {
                firend_num.text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_friend_request_list_6new") + "：" + GameDataManager.buddyData.getOLBuddyCnt(MsgSerDefine.SERIAL_ID_BUDDY) + "/" + GameDataManager.buddyData.getBuddyCnt(MsgSerDefine.SERIAL_ID_BUDDY);
            }
            NGUITools.SetActive(firend_num.gameObject, true);
            // The button that starts delete mode appears only on the buddy tab.
            NGUITools.SetActive(DeleteAllBtn.gameObject, true);
        }
        else if (_tab == "Toggle_2")
        {
            buddyList = GameDataManager.buddyData.getBuddyList(MsgSerDefine.SERIAL_ID_NEAR);
            if (buddyList != null && buddyList.Count > 0)
            {
                UpdateList(buddyList.Count);
                for (int i = 0; i < buddyList.Count; i++)
                {
                    _list[i].UpdateData(buddyList[i], MsgSerDefine.SERIAL_ID_NEAR);
                }
                NGUITools.SetActive(mask.gameObject, false);
            }
            else
            {
                UpdateList(0);
            }
            // The near and black tabs both write their count to black_num.
            black_num.text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_friend_request_list_8") + "：" + GameDataManager.buddyData.getOLBuddyCnt(MsgSerDefine.SERIAL_ID_NEAR) + "/" + GameDataManager.buddyData.getBuddyCnt(MsgSerDefine.SERIAL_ID_NEAR);
            NGUITools.SetActive(black_num.gameObject, true);
        }
        else if (_tab == "Toggle_3")
        {
            buddyList = GameDataManager.buddyData.getBuddyList(MsgSerDefine.SERIAL_ID_BLACK);
            if (buddyList != null && buddyList.Count > 0)
            {
                UpdateList(buddyList.Count);
                for (int i = 0; i < buddyList.Count; i++)
                {
                    _list[i].UpdateData(buddyList[i], MsgSerDefine.SERIAL_ID_BLACK);
                }
                NGUITools.SetActive(mask.gameObject, false);
            }
            else
            {
                UpdateList(0);
            }
            black_num.text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_friend_request_list_7") + "：" + GameDataManager.buddyData.getOLBuddyCnt(MsgSerDefine.SERIAL_ID_BLACK) + "/" + GameDataManager.buddyData.getBuddyCnt(MsgSerDefine.SERIAL_ID_BLACK);
            NGUITools.SetActive(black_num.gameObject, true);
        }
        else if (_tab == "Toggle_4")
        {
            // Toggle_4 always hides the mask and shows the add buttons; its rows are tagged
            // SERIAL_ID_BECOME_FRIEND, so clicking one adds the player directly instead of opening
            // the option menu.
            NGUITools.SetActive(mask.gameObject, false);
            NGUITools.SetActive(btn_add.gameObject, true);
            buddyList = GameDataManager.buddyData.getBecomeBuddyList();
            if (buddyList != null && buddyList.Count > 0)
            {
                UpdateList(buddyList.Count);
                for (int i = 0; i < buddyList.Count; i++)
                {
                    _list[i].UpdateData(buddyList[i], MsgSerDefine.SERIAL_ID_BECOME_FRIEND);
                }
            }
            else
            {
                UpdateList(0);
            }
            NGUITools.SetActive(addAll, true);
        }
    }


    public  bool IsNeedShowRed()
    {
        if (isFirstRequireBuddyData)
        {
            isFirstRequireBuddyData = false;
            GameDataManager.buddyData.GetRecommedBuddy();
        }

        List<msg_buddy> buddyList = GameDataManager.buddyData.getBecomeBuddyList();
        // True when the become-buddy list has any entries; the list is read without a null check.
        return buddyList.Count > 0;
    }
    /// <summary>
    /// 通过cid显示选择的玩家具体信息
    /// </summary>
    /// <param name="cid"></param>
    public void SetChoseCid(msg_buddy data,uint type)
    {
        // The menu opens at x 180 with y equal to the mouse's screen y divided by 4; for example,
        // a mouse y of 800 places it at 200. One sub-menu is shown by list type, and the player
        // and type are stored for the option handlers below.
        NGUITools.SetActive(OptPanel, true);
        OptPanel.transform.localPosition = new Vector3(180, Input.mousePosition.y / 4, 0);
        OptNameLabel.text = data.name;
        NGUITools.SetActive(FriendOptPanel, false);
        NGUITools.SetActive(EmemyOptPanel, false);
        NGUITools.SetActive(BlackOptPanel, false);
        buddy = data;
        _type = type;

        if (type == MsgSerDefine.SERIAL_ID_BUDDY)
        {
            NGUITools.SetActive(FriendOptPanel, true);
        }
        else if (type == MsgSerDefine.SERIAL_ID_NEAR)
        {
            NGUITools.SetActive(EmemyOptPanel, true);
        }
        else if (type == MsgSerDefine.SERIAL_ID_BLACK)
        {
            NGUITools.SetActive(BlackOptPanel, true);
        }
    }

    public void OnClickAddFriend()
    {
        NGUITools.SetActive(addfriendPanel, true);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }

    /// <summary>
    /// 添加好友提交事件
    /// </summary>
    public void OnClickSure()
    {
        if (!string.IsNullOrEmpty(friendName.value))
        {
            // The name lookup answers through setAddFriendMsg; an empty name sends no request but
            // the sound still plays.
            RemotePlayerManager.Instance.get_player_cid_by_name(friendName.value, false, setAddFriendMsg);
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }

    /// <summary>
    /// 设置好友名和cid
    /// </summary>
    /// <param name="cid"></param>
    public void setAddFriendMsg(string name, uint fcid)
    {
        // An fcid of 0 means no player was found, so a tip is shown. A found player goes through
        // changeFriendType from the black list, so a blacklisted player is taken off that list
        // before being added as a buddy.
        if (fcid > 0)
        {
            changeFriendType(MsgSerDefine.SERIAL_ID_BLACK, MsgSerDefine.SERIAL_ID_BUDDY, fcid);
            NGUITools.SetActive(addfriendPanel, false);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
        }
        else
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "nopeople"),
               PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }
    }
    /// <summary>
    /// 取消添加好友
    /// </summary>
    public void OnClickCancle()
    {
        NGUITools.SetActive(addfriendPanel, false);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }
    /// <summary>
    /// 私聊
    /// </summary>
    public void OnClickPrivate()
    {
        if (buddy.fcid > 0)
        {
            // Opens the chat room on channel 5 with a private chat to this player, then hides this
            // panel.
            GUIManager.chattingroomPanel.ShowPad(true, 5);
            GUIManager.chattingroomPanel.setClickRadio(5);
            GUIManager.chattingroomPanel.AddPrivateChat(buddy.name);
        }
        NGUITools.SetActive(addfriendPanel, false);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
        ShowPad(false);
    }
    /// <summary>
    /// 添加好友
    /// </summary>
    public void OnClickAdd()
    {
        if (buddy.fcid > 0)
        {
            // Moves the player from the list the clicked row came from to the buddy list.
            changeFriendType(_type, MsgSerDefine.SERIAL_ID_BUDDY, buddy.fcid);
            NGUITools.SetActive(OptPanel, false);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
        }
    }
    /// <summary>
    /// 删除好友
    /// </summary>
    public void OnClickDel()
    {
        if (buddy.fcid > 0)
        {
            // Removes the player from the list the row came from, using the stored _type.
            GameDataManager.buddyData.rmv_buddy(buddy.fcid, _type);
            NGUITools.SetActive(OptPanel, false);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);

        }
    }
    /// <summary>
    /// 邀请加入队伍
    /// </summary>
    public void OnClickInvite()
    {
        if (buddy.fcid > 0)
        {

            // With a team, an invite is sent; without one, a team is created and a tip shown, and
            // no invite is sent on this click.
            if (GameDataManager.teamData.selfHasTeam)
            {
                GameDataManager.teamData.invite_join_team(buddy.fcid, buddy.name);
            }
            else
            {
                GameDataManager.teamData.create_teamToCid((int)PlayerManager.characterInfo.cid);
                UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "creatTeam"), PopTipMsgType.SYSMSG_TYPE_FUNBAR3);
            }
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
            NGUITools.SetActive(OptPanel, false);
        }
    }

    /// <summary>
    /// 切换好友类型
    /// </summary>
    /// <param name="f_type"></param>
    /// <param name="t_type"></param>
    /// <param name="cid"></param>
    public void changeFriendType(uint f_type, uint t_type, uint cid)
    {
        // Removes the player from f_type only if present, then always adds to t_type; for example,
        // a stranger becoming a buddy leaves the near list first.
        if (GameDataManager.buddyData.isBuddyInList(f_type, cid))
        {
            GameDataManager.buddyData.rmv_buddy(cid, f_type);
        }
        GameDataManager.buddyData.add_buddy(cid, t_type);
    }
    /// <summary>
    /// 加入队伍
    /// </summary>
    public void OnClickJoin()
    {
        if (buddy.fcid > 0)
        {
            // The join request carries the player's fcid in a group keyed "cid".
            GameDataManager.teamData.JoinTeam(APP.createGroup("cid", buddy.fcid));
            NGUITools.SetActive(OptPanel, false);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
        }
    }
    /// <summary>
    /// 添加黑名单
    /// </summary>
    public void OnClickAddBlack()
    {
        if (buddy.fcid > 0)
        {
            changeFriendType(_type, MsgSerDefine.SERIAL_ID_BLACK, buddy.fcid);
            NGUITools.SetActive(OptPanel, false);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);

        }
    }
    /// <summary>
    /// 查看信息
    /// </summary>
    public void OnClickView()
    {
        if (buddy.fcid > 0)
        {
            NGUITools.SetActive(OptPanel, false);
            // needCallBack is set before the pad hides, then the player's info is requested with
            // RoleInfoPanel.setVlaue as its callback.
            PadBase.needCallBack = true;
            ShowPad(false);
            RemotePlayerManager.Instance.GetPlayerInfoByCid(buddy.fcid, GUIManager.RoleInfoPanel.setVlaue, 1);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
        }
    }
    /// <summary>
    /// 复制名字
    /// </summary>
    public void OnClickCopy()
    {
        if (buddy.fcid > 0)
        {
            // Unity's TextEditor is used only to put the name on the system clipboard through
            // Copy.
            TextEditor _te = new TextEditor();
            _te.content = new GUIContent(buddy.name);
            _te.OnFocus();
            _te.Copy();
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
        }
    }
    /// <summary>
    /// 删除陌生人
    /// </summary>
    public void OnClickDelEmemy()
    {
        if (buddy.fcid > 0)
        {
            GameDataManager.buddyData.rmv_buddy(buddy.fcid, _type);
            NGUITools.SetActive(OptPanel, false);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);

        }
    }
    /// <summary>
    /// 删除黑名单
    /// </summary>
    public void OnClickDelBlack()
    {
        if (buddy.fcid > 0)
        {
            GameDataManager.buddyData.rmv_buddy(buddy.fcid, _type);
            NGUITools.SetActive(OptPanel, false);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
        }
    }

    /// <summary>
    /// Grows the pool to count rows and never shrinks it, then shows the first count rows and hides
    /// the rest. For example, with 5 rows and count 3, rows 3 and 4 are hidden; count 7 adds two
    /// new rows. The table is repositioned and the scroll view reset afterwards.
    /// </summary>
    void UpdateList(int count)
    {
        if (count > _list.Count)
        {
            int nowCount = _list.Count;
            int needCount = count - nowCount;
            for (int i = 0; i < needCount; i++)
            {
                // New rows are parented under listParent with unit scale and zero position; the
                // UITable lays them out.
                template_firend _go = GameObject.Instantiate(_friend) as template_firend;
                _go.transform.parent = listParent.transform;
                _go.transform.localScale = Vector3.one;
                _go.transform.localPosition = Vector3.zero;
                _list.Add(_go);
            }
        }
        listParent.GetComponent<UITable>().repositionNow = true;
        var enumerator = _list.GetEnumerator();
        int j = 0;
        while (enumerator.MoveNext())
        {
            if (j < count)
            {
                NGUITools.SetActive(enumerator.Current.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(enumerator.Current.gameObject, false);
            }
            j++;
        }
        enumerator.Dispose();
        uiscv.SetDragAmount(0, 0, false);
    }

    public void OnSubmit()
    {
        NGUITools.SetActive(addfriendPanel, false);
    }

    public void OnClickCLose()
    {
        ShowPad(false);
    }

    public void OnToggleTab()
    {
        // Only the toggle that turns on acts; its GameObject name becomes _tab, so it must match
        // one of the names UpdatePanel checks.
        if (UIToggle.current.value)
        {
            _tab = UIToggle.current.name;
            UpdatePanel();
            uiscv.SetDragAmount(0, 0, false);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
        }
    }

    public void OnClickCloseOPT()
    {
        NGUITools.SetActive(OptPanel, false);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }

    public void OnClickAndAllFriend()
    {
        // Adds every player in the become-buddy list as a buddy; this method does not redraw the
        // panel.
        List<msg_buddy> listTem = GameDataManager.buddyData.getBecomeBuddyList();
        for (int i = 0; i < listTem.Count; i++)
        {
            GameDataManager.buddyData.add_buddy(listTem[i].fcid, MsgSerDefine.SERIAL_ID_BUDDY);
        }
    }
    /// <summary>
    /// 点击换一批推荐好友
    /// </summary>
    public void OnClickChangeALot()
    {
        GameDataManager.buddyData.GetRecommedBuddy();
    }
    /// <summary>
    /// 删除好友
    /// </summary>
    public void DeleteAllFriends()//开始删除前端表现
    {
        // Enters delete mode by swapping the delete-all button for the delete and back buttons.
        NGUITools.SetActive(DeleteBtn, true);
        NGUITools.SetActive(BackBtn, true);
        NGUITools.SetActive(DeleteAllBtn, false);
        ToSelect();
    }
    /// <summary>
    /// 删除游戏表现
    /// </summary>
    private void ToSelect()
    {
        // Puts the first DelectList.Count rows into select mode, which needs at least that many
        // rows in the pool, as when the buddy tab was drawn from the same list.
        if (DelectList == null)
        {
            DelectList = GameDataManager.buddyData.getBuddyList(MsgSerDefine.SERIAL_ID_BUDDY);
        }
        if (DelectList != null && DelectList.Count > 0)
        {
            for (int i = 0; i < DelectList.Count; i++)
            {
                _list[i].IntoSelectModel(true);
            }
        }
    }
    /// <summary>
    /// 选中删除好友
    /// </summary>
    public void OnClickDeleteAll()
    {
        // The removal runs only if the player confirms the dialog.
        UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("gamedata", "Delete_1"), 
            () => { deleteAllAct(); }, null,true, SystemManager.database.GetLanguagePark("systembox","btnyes"), SystemManager.database.GetLanguagePark("systembox","btnno"));
    }


    private void deleteAllAct()
    {
        if(DelectList==null)
        {
            DelectList = GameDataManager.buddyData.getBuddyList(MsgSerDefine.SERIAL_ID_BUDDY);
        } 
        int _num = 0 ;
        // Row i's check state decides entry i. For example, with rows 0 and 2 checked, two players
        // are removed, _num is 2 and delete mode ends; with nothing checked a tip is shown and the
        // mode stays.
        for (int i = 0; i < DelectList.Count; i++)
        {
            if (DelectList[i].fcid > 0)
            {
                if (_list[i].GetSelectState())
                {
                    GameDataManager.buddyData.rmv_buddy(DelectList[i].fcid, MsgSerDefine.SERIAL_ID_BUDDY);
                    _num++;
                }
            }
        }

        if (_num <= 0)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("gamedata", "Delete_2"), PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }
        else
        {
            OnClickBack();
        }
    }
    /// <summary>
    /// 退出删除
    /// </summary>
    public void OnClickBack()
    {
        if (DelectList == null)
        {
            DelectList = GameDataManager.buddyData.getBuddyList(MsgSerDefine.SERIAL_ID_BUDDY);
        }  
        if (DelectList != null && DelectList.Count > 0)
        {
            for (int i = 0; i < DelectList.Count; i++)
            {
                // IntoSelectModel(false) also clears each check box before the buttons return to
                // normal.
                _list[i].IntoSelectModel(false);
            }
        }
        NGUITools.SetActive(DeleteAllBtn, true);
        NGUITools.SetActive(DeleteBtn, false);
        NGUITools.SetActive(BackBtn, false);
    }
}
