/*
 * Drives the guide panel for a camp-score fight level: a countdown, the player's own rank and
 * points, the two camp totals and a leaderboard of up to ten rows. OnOpenCampWarInfo switches the
 * copy guide panel to its Fight sub-panel, and openCallback starts polling. Each frame,
 * onScriptWarProcess requests the board every 30 server seconds and refreshes the countdown.
 * UpdateWarPtRank takes a board reply and asks for each player's info, and onGetPlayerInfoRes
 * fills rows as those replies arrive. A timed slide of the left container uses leftState and
 * before, which the click handlers set and Update animates between x -339 and 24.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightGuide : MonoBehaviour
{
    public UILabel myRank;
    public UILabel mySorce;
    public template_score_rank[] scoreRank;
    public GameObject scoreRankParent;
    
    private int leftState;
    public GameObject LeftContainer1;
    public GameObject btn_arrow;

    public UILabel timeLabel;

    public UILabel GoodSide;

    public UILabel BadSide;

    /// <summary>
    /// True while the board poll is registered; openCallback sets it and onCloseScriptWarInfo
    /// clears it.
    /// </summary>
    protected bool _isRegProcess = false;
    protected long _startTm = 0;
    /// <summary>
    /// The latest board entries and the number of rank rows filled from them, capped at 10.
    /// </summary>
    private List<msg_pvipinfo_board> _infos = new List<msg_pvipinfo_board>();
    private int _num = 0;
    /// <summary>
    /// Milliseconds of server time between board requests.
    /// </summary>
    private long _space_get_tm = 30000;

    private static Action aic;

    int before = 2;

    public void OnClickLeftFadeOut()
    {
        if (LeftContainer1.transform.localPosition.x == -339)
        {
            leftState = 1;
        }
    }

    public void OnClickLeftFadeIn()
    {
        if (LeftContainer1.transform.localPosition.x == 24)
        {
            leftState = 2;
        }
    }

    /// <summary>
    /// Toggles the direction by before: 1 slides back to -339, and anything else slides out to 24.
    /// </summary>
    public void OnClickLeftFade()
    {
        if (before == 1)
        {
            OnClickLeftFadeIn();
        }
        else
        {
            OnClickLeftFadeOut();
        }
    }

    public void OnPlayerIn()
    {
        // The toggle at 4 s and the slide back at 8 s show the container for about four seconds.
        APP.Instance.timer.doOnce(4000, OnClickLeftFade);
        APP.Instance.timer.doOnce(8000, OnClickLeftFadeIn);
    }
    
    private void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            onScriptWarProcess();

            if (leftState == 1)
            {
                // 10 units per frame; the container is snapped to the exact end so the click
                // handlers' equality checks match again.
                LeftContainer1.transform.localPosition += new Vector3(10, 0, 0);
                if (LeftContainer1.transform.localPosition.x >= 24)
                {
                    leftState = 0;
                    before = 1;
                    btn_arrow.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    LeftContainer1.transform.localPosition = new Vector3(24, 0, 0);
                }
            }
            else if (leftState == 2)
            {
                LeftContainer1.transform.localPosition += new Vector3(-10, 0, 0);
                if (LeftContainer1.transform.localPosition.x <= -339)
                {
                    leftState = 0;
                    before = 2;
                    btn_arrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180));
                    LeftContainer1.transform.localPosition = new Vector3(-339, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Clears the poll flag, then runs one more process call, which can still request the board if
    /// 30 s have passed.
    /// </summary>
    public void onCloseScriptWarInfo()
    {
        if (gameObject.activeInHierarchy)
        {
            if (_isRegProcess)
            {
                _isRegProcess = false;
                onScriptWarProcess();
            }
        }
    }

    /// <summary>
    /// When the panel is already active this acts as a close. Otherwise it turns on Fight and turns
    /// off the other listed sub-panels, hides the main UI and activity hall, and hides all rank
    /// rows before they are refilled.
    /// </summary>
    public void OnOpenCampWarInfo()
    {
        if (gameObject.activeInHierarchy)
        {
            onCloseScriptWarInfo();
        }
        else
        {
            GUIManager.CopyGuidePanel.Simple.SetActive(false);
            GUIManager.CopyGuidePanel.Tower.SetActive(false);
            GUIManager.CopyGuidePanel.Point.SetActive(false);
            GUIManager.CopyGuidePanel.Battle.SetActive(false);
            GUIManager.CopyGuidePanel.Treasure.SetActive(false);
            GUIManager.CopyGuidePanel.Practice.SetActive(false);
            GUIManager.CopyGuidePanel.Pvp.SetActive(false);
            GUIManager.CopyGuidePanel.Fight.SetActive(true);
            GUIManager.CopyGuidePanel.ClanWar.SetActive(false);

            GUIManager.MainGUIPanel.HideMainUI();
            GUIManager.CopyGuidePanel.ShowPad(true);
            GUIManager.ActivityHallPanel.ShowPad(false);
      

            for (int i = 0; i < scoreRank.Length; i++)
            {
                scoreRank[i].gameObject.SetActive(false);
            }
            openCallback();
            OnPlayerIn();
        }
    }

    /// <summary>
    /// Resets _startTm only when the poll is not yet registered, so a reopen keeps the old
    /// schedule. It then refreshes the player's own rank and points and calls get_lvl_pvpinfo_pt at
    /// once.
    /// </summary>
    private void openCallback()
    {
        if (!_isRegProcess)
        {
            _isRegProcess = true;
            // Server milliseconds, as onScriptWarProcess compares: the next board request is 30 s away.
            _startTm = NetSocket.Connection.cur_server_tm;
            onScriptWarProcess();
        }
        _setSelfRank();
        _setSelfPt();
        GameDataManager.levelData.get_lvl_pvpinfo_pt();
    }

    /// <summary>
    /// Runs once per player-info reply and finds the cid in _infos for rank, points and side. Rows
    /// fill in reply order, not rank order, and stop at 10, so scoreRank needs at least ten slots.
    /// </summary>
    private void onGetPlayerInfoRes(uint cid, NetSocket.Request.s2c_query_ply_info_res data)
    {
        for (int i = 0; i < _infos.Count; i++)
        {
            if (cid == _infos[i].cid)
            {
                if (_num >= 10)
                {
                    return;
                }

                scoreRank[_num].InitRank(data.name, _infos[i].idx,_infos[i].pt, _infos[i].sideid);
                scoreRank[_num].gameObject.SetActive(true);
                _num++;
            }
        }   
        if(RemotePlayerManager.Instance.backActlist.ContainsKey(cid))
        {
            RemotePlayerManager.Instance.backActlist.Remove(cid);
        }
    }

    /// <summary>
    /// Replaces the board and numbers entries from 1 in list order. Earlier rows are not hidden
    /// here; incoming replies overwrite them from slot 0.
    /// </summary>
    public void UpdateWarPtRank(NetSocket.Request.s2c_lvl_pvpinfo_board_res info)
    {
        if (gameObject.activeInHierarchy)
        {
            _infos = info.infos;
            _num = 0;
            for (int i = 0; i < _infos.Count; i++)
            {
                _infos[i].idx = (uint)(i + 1);
                RemotePlayerManager.Instance.GetPlayerInfoByCid(_infos[i].cid, onGetPlayerInfoRes, 1);
            }
            _setSelfRank();     
        }
    }

    public void onScriptWarProcess()
    {
        // Server milliseconds; for example, _startTm 100000 and curtm 130000 give a delta of
        // 30000, which triggers a request.
        long curtm = NetSocket.Connection.cur_server_tm;
        long delta = curtm - _startTm;
        if (delta >= _space_get_tm)
        {
            _startTm = curtm;
            GameDataManager.levelData.get_lvl_pvpinfo_pt();
        }
        if (GUIManager.CopyGuidePanel._endTm > curtm / 1000)
        {
            // _endTm is in seconds; _endTm 2000 and curtm 1940500 give 1940, so 60 seconds are
            // shown.
            string timestr = UIUtility.get_time((uint)(GUIManager.CopyGuidePanel._endTm - curtm / 1000), true, true);
            timeLabel.text = timestr;
        }
    }   

    protected void _setSelfRank()
    {
        int rankIdx = GameDataManager.levelData.Get_self_campPt_rankIdx();
        // -1 means the player has no rank, shown as the noRank text.
        if (rankIdx == -1)
        {
            myRank.text = SystemManager.database.GetLanguagePark("rank_panel", "noRank");
        }
        else
        {
            myRank.text = rankIdx.ToString();
        }
    }

    protected void _setSelfPt()
    {
        int pt = GameDataManager.levelData.GetSelfPt();        
        mySorce.text = pt.ToString();        
    }

    public void UpdateSelfPt()
    {
        if (gameObject.activeInHierarchy)
        {
            _setSelfPt();
        }
    }

    public void OpenCampPt()
    {
        _setCampPt();
    }

    /// <summary>
    /// Side 1 writes GoodSide and side 2 writes BadSide; other sides are ignored, and a null level
    /// info leaves both labels unchanged.
    /// </summary>
    protected void _setCampPt()
    {
        NetSocket.Request.s2c_enter_lvl_res res = GameDataManager.levelData.get_curr_lvl_info();
        if (res != null)
        {
            if (res.sidept.Count > 0)
            {
                for (int i = 0; i < res.sidept.Count; i++)
                {
                    if (res.sidept[i].sideid == 1)
                    {
                        GoodSide.text = res.sidept[i].pt.ToString();
                    }
                    else if (res.sidept[i].sideid == 2)
                    {
                        BadSide.text = res.sidept[i].pt.ToString();
                    }
                }
            }
        }
    }

    public void UpdateCampPt()
    {
        if (gameObject.activeInHierarchy == false)
        {
            return;
        }
        _setCampPt();
    }

    public void CloseCampPt()
    {

    }

    public void OnClickExit()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
        // Uses the quitForce text; the level is left only from the dialog's callback.
        UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel","quitForce"), delegate()
        {
            GameDataManager.levelData.OutLevel();
        });
    }
}
