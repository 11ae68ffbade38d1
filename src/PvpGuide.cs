/*
 * Shows a level's remaining time and, once the loading screen is hidden, a three-second ready
 * countdown. During the countdown the joystick is hidden and the static InPvpReadyTime flag is set
 * for other code to read. The countdown restarts whenever the component is disabled and enabled
 * again, because OnDisable clears endTm and restores player control.
 */
using UnityEngine;
using Cross;

//关卡UI
public class PvpGuide : MonoBehaviour
{
    //正邪倒计时
    public static bool InPvpReadyTime;

    public UILabel timeText;

    public UILabel time321;

    private long now_tm ;
    private string time32 ;

    public bool isNeedStart = true;

    private long endTm ;
    private long nowTm ;
    private long oldTm ;

    private void OnEnable()
    {
        time32 = "[timer3]";
    }

    private void OnDisable()
    {
        // Clearing endTm makes the next onPointProcess start a fresh three-second countdown.
        endTm = 0;
        InPvpReadyTime = false;
        ChangePlayMoveState(true);
    }

    public void OnClickExit()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);  
        UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel","quitCurLvl"), () =>
        {
            GameDataManager.levelData.OutLevel();
        }, null, true, "确 定", "取 消");
    }

    void Update()
    {
        if (this.gameObject.activeInHierarchy == true)
            onPointProcess();
    }

    /// <summary>
    /// 改变玩家操作状态
    /// </summary>
    /// <param name="isActivate">true为启用玩家操作;false为禁用玩家操作</param>
    public void ChangePlayMoveState(bool isActivate)
    {
        // Nothing changes while GUIManager.Instance is null.
        if(GUIManager.Instance != null)
        {
            WorldManager.Instance.ShowJoyStick(isActivate);
        }
    }

    //倒计时
    public void onPointProcess()
    {
        now_tm = NetSocket.Connection.cur_server_tm / 1000;
        if (GUIManager.CopyGuidePanel._endTm > now_tm)
        {
            string time = UIUtility.get_time((uint)GUIManager.CopyGuidePanel._endTm - (uint)now_tm);
            timeText.text = time;
        }

        if (SystemManager.Loading.gameObject.activeSelf == false)
        {
            if (endTm == 0)
            {
                // Set once, on the first frame after loading ends. For example, at server second
                // 100 endTm becomes 103: seconds 100, 101 and 102 show [timer3], [timer2] and
                // [timer1], 103 shows [kai][shi] and restores control, and later seconds clear the
                // text.
                endTm = NetSocket.Connection.cur_server_tm / 1000 + 3;
                InPvpReadyTime = true;
                if (isNeedStart)
                    ChangePlayMoveState(false);
            }
            if (endTm > now_tm)
            {
                if (endTm - now_tm == 3)
                {
                    time32 = "[timer3]";
                }
                else if (endTm - now_tm == 2)
                {
                    time32 = "[timer2]";
                }
                else if (endTm - now_tm == 1)
                {
                    time32 = "[timer1]";
                }
                nowTm = endTm - now_tm;
            }
            else if (endTm == now_tm)
            {
                time32 = "[kai][shi]";
                InPvpReadyTime = false;
                if (isNeedStart)
                    ChangePlayMoveState(true);
            }
            else
            {
                time32 = string.Empty;
                // Control is restored here too, in case the frame for the exact end second was
                // skipped.
                if (InPvpReadyTime)
                {
                    InPvpReadyTime = false;
                    if (isNeedStart)
                        ChangePlayMoveState(true);
                }
                setTimeText(time32);
            }
            if(oldTm != nowTm)
            {
                oldTm = nowTm;
            }
            if (time32 != string.Empty)
                setTimeText(time32);

        }
    }

    private void setTimeText(string text)
    {
        // With isNeedStart false the countdown label stays blank, though the timing still runs.
        if (isNeedStart)
            time321.text = text;
        else
            time321.text = string.Empty;
    }

}
