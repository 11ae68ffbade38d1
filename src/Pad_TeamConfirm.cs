/*
 * Runs a team-ready confirmation pad. When it is shown, every member slot is marked as waiting
 * except the leader's, and a 20-step countdown starts on a 1000 ms looping timer. Set_Team_Confirm
 * fills the playerItems slots from a team list sorted so the leader comes first. Server handlers
 * then mark members ready or show error tips. The leader sees only the No button and members only
 * Yes. At zero the pad hides, the team panel opens, and a tip is shown for each filled slot whose
 * isRead is false.
 */
using UnityEngine;
using System.Collections.Generic;
using NetSocket.Request;

public class Pad_TeamConfirm : PadBase 
{
    public UILabel LableBackTime;
	public UISlider sliderValue;
    public UnityEngine.GameObject YesBtn;
    public UnityEngine.GameObject ReadyOk;
    public UnityEngine.GameObject NoBtn;
    public playerItem[] playerItems;
    private TimerHandler _timerHandle;
    /// <summary>
    /// Remaining countdown steps; -1 means no countdown is running, so timer ticks return at once.
    /// </summary>
    private long leastTime = -1;

    private uint enterCid;
    /// <summary>
    /// Kept in a field because onGetPlyNameInfoRes formats its message later, after an asynchronous
    /// name lookup.
    /// </summary>
    private int errID;

    List<team_teammate> _teamJoins;
            
    protected override void Awake()
    {
    }

    public override void ShowPad(bool isShow)
    {
        base.ShowPad(isShow);
        if (isShow)
        {
            // Order matters: every slot is first set to waiting, and only then is the leader's
            // slot cleared.
            SetTeamPlyState();
            SetTeamLeaderReadyOk();
            if(GameDataManager.teamData.team_leader == PlayerManager.characterInfo.cid)
            {
                YesBtn.SetActive(false);
                ReadyOk.SetActive(false);
                NoBtn.SetActive(true);
            }else
            {
                YesBtn.SetActive(true);
                ReadyOk.SetActive(false);
                NoBtn.SetActive(false);
            }
            leastTime = 20;
            // The previous handle is cleared before the new loop's handle is stored in its place.
            APP.Instance.timer.clearTimer(_timerHandle);
            _timerHandle = APP.Instance.timer.doLoop(1000, _updateTeampopTime) as TimerHandler;
        }else
        {
            // Hiding does not clear the timer; setting -1 only makes later ticks do nothing.
            leastTime = -1;
        }
    }

    public void _yes()
    {
        GameDataManager.teamData.AskTeamBack(true, PlayerManager.characterInfo.cid);
    }

    public void _no()
    {
        if (GameDataManager.teamData.team_leader == PlayerManager.characterInfo.cid)
        {
            // 把leader解散组队 
            GameDataManager.teamData.AskTeamBack(false);
        }
    }

    /// <summary>
    /// The leader answers AskTeamBack(true, cid) for each member confirmation received. If the
    /// confirmer is the local player, Yes is swapped for the ready mark.
    /// </summary>
    public void SendSvreCentPly(s2c_create_team_res data)      //收到队员确认消息
    {
        enterCid = data.cid;
        if (GameDataManager.teamData.team_leader == PlayerManager.characterInfo.cid)
        {
            GameDataManager.teamData.AskTeamBack(true, enterCid);
        }
        if (enterCid == PlayerManager.characterInfo.cid)
        {
            YesBtn.SetActive(false);
            ReadyOk.SetActive(true);
        }
        playerItem tempItem = _get_by_cidItem(enterCid);
        tempItem.SetWait(false);
    }

    /// <summary>
    /// For the local player the message placeholder is filled with the literal "您". For anyone else
    /// the name is fetched first and the tip is shown in the callback.
    /// </summary>
    public void SetErrLvl(s2c_lvl_err_msg data)
    {
        errID = data.res;
        int cid = data.cid;
        if (cid == PlayerManager.characterInfo.cid)
        {
            string msgStr = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ServerErrorCode", errID.ToString()),
                                               new string[] { "您" });

            UIToolTipManager.Instance.ShowPopTipMessage(msgStr, PopTipMsgType.SYSMSG_TYPE_RB1);
        }
        else
        {
            RemotePlayerManager.Instance.GetPlayerInfoByCid((uint)cid, onGetPlyNameInfoRes, 1, false, false);
        }
    }
    
    void onGetPlyNameInfoRes(uint cid, s2c_query_ply_info_res data)
    {
        string msgStr = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ServerErrorCode", errID.ToString()),
                                               new string[] { data.name });

        UIToolTipManager.Instance.ShowPopTipMessage(msgStr, PopTipMsgType.SYSMSG_TYPE_RB1);
        
        // After the tip is shown, the cid is dropped from backActlist if it is present.
        if (RemotePlayerManager.Instance.backActlist.ContainsKey(cid))
        {
            RemotePlayerManager.Instance.backActlist.Remove(cid);
        }
    }

    public void Set_Team_Confirm(List<team_teammate> teamJoins)                      //收到组队者确认消息
    {
        SotrTeamList(teamJoins);
        _teamJoins = teamJoins;
        // All slots are emptied first, so slots beyond teamJoins.Count stay without data.
        for (int i = 0; i < playerItems.Length; i++)       //清空数据
        {
            playerItems[i].SetPlayerData(null);
        }
        for (int i = 0; i < teamJoins.Count; i++ )
		{
            playerItems[i].SetPlayerData(teamJoins[i]);
		    // After SotrTeamList the leader sits at index 0, so only that slot gets the leader
		    // mark. Every other slot starts waiting.
		    if(i == 0)
		    {
                playerItems[i].SetTeamLeader(true);
		    }else
		    {
                playerItems[i].SetTeamLeader(false);
                playerItems[i].SetWait(true);
		    }
		    
		}
    }

    /// <summary>
    /// Gives the leader rank 0 and the others their list order, then sorts by rank. Example with
    /// leader L in [A,B,L,C]: A=1, B=2, L=0, C=3 (after L, i is used without +1), giving L,A,B,C.
    /// </summary>
    void SotrTeamList(List<team_teammate> TempList)
    {
        if (TempList != null && TempList.Count > 0)
        {
            bool isSwitch = false;
            for (int i = 0; i < TempList.Count; i++)
            {
                team_teammate temp = TempList[i];
                if (temp.idx > 0)
                {
                    // Clears any earlier rank so the leader's idx is 0 whatever it was before.
                    temp.idx = 0;
                }
                if (GameDataManager.teamData.team_leader == temp.cid)
                {
                    isSwitch = true;
                }
                else
                {
                    if (isSwitch)
                    {
                        temp.idx = i;
                    }
                    else
                    {
                        temp.idx = i + 1;
                    }
                }
            }

        }
        TempList.Sort((team_teammate a, team_teammate b) =>
            {
                return a.idx.CompareTo(b.idx);
            }
        );
    }

    void SetTeamLeaderReadyOk()
    {
        for (int i = 0; i < playerItems.Length; i++)
        {
            if (playerItems[i].data != null && playerItems[i].data.cid == GameDataManager.teamData.team_leader)
            {
                playerItems[i].SetWait(false);
                // Only the first slot matching the leader is cleared.
                return;
            }
        }
    }

    void SetTeamPlyState()
    {
        for (int i = 0; i < playerItems.Length; i++)
        {
            playerItems[i].SetWait(true);
        }
    }

    void SetTeamNoReadyTips()
    {
        for (int i = 0; i < playerItems.Length; i++)
        {
            if (playerItems[i].data != null && !playerItems[i].isRead)
            {
                // The local non-leader gets the bare text. Other unready members get their plname
                // prefixed.
                if (playerItems[i].data.cid == PlayerManager.characterInfo.cid && PlayerManager.characterInfo.cid != GameDataManager.teamData.team_leader)
                {
                    UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel", "teamconfirm1"), PopTipMsgType.SYSMSG_TYPE_RB1);
                }
                else
                {
                    UIToolTipManager.Instance.ShowPopTipMessage(playerItems[i].plname + SystemManager.database.GetLanguagePark("lan_panel", "teamconfirm1"), PopTipMsgType.SYSMSG_TYPE_RB1);
                }
            }
        }
    }

    playerItem _get_by_cidItem(uint cid)
    {
        for (int i = 0; i < playerItems.Length; i++)
        {
            if (playerItems[i].data != null && playerItems[i].data.cid == cid)
            {
                return playerItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Example: starting at 20, the first tick gives 19 and the slider shows 0.95. On the twentieth
    /// tick it reaches 0 and the pad closes. ShowPad(false) then sets -1, so the branch runs once.
    /// </summary>
    void _updateTeampopTime()
    {
        if (leastTime < 0)
            return;
		leastTime--;
		sliderValue.value = leastTime / 20f;
        // The remaining count is wrapped in green colour markup before the localized suffix.
        if (leastTime > 0)
            LableBackTime.text = "[00ff00]" + leastTime + "[-]" + SystemManager.database.GetLanguagePark("lan_panel", "chosecamp1");
        else if (leastTime == 0)
        {
            ShowPad(false);            
            GUIManager.Teampanel.ShowPad(true, 1);
            SetTeamNoReadyTips();
        }
    }
}
