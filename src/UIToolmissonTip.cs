/*
 * Popup that either offers to send the player to the NPC that completes a mission, or shows a
 * generic confirmation with sure and cancel callbacks and an optional countdown. A CountTime of -1
 * means no countdown is running. Update ticks the countdown down and runs the sure callback when
 * it runs out. Closing either way plays the same sound and restores the joystick when no pad panel
 * is active.
 */
using UnityEngine;
using System;

public class UIToolmissonTip : MonoBehaviour
{
    public UILabel Desc;
    public UILabel timelabel;
    private uint curId;
    private System.Action SureAction;
    private System.Action cancelAction;
    public float CountTime = -1;

    /// <summary>
    /// Mission mode builds the text from the transmit language entry, formatted with the map name
    /// of the mission's talk NPC; goal_npc stays 0 when the mission has no goal.talknpc. Clearing
    /// SureAction makes the sure button go to the NPC.
    /// </summary>
    public void Show(uint id, bool isshow)
    {
        if (isshow)
        {
            Desc.alignment = NGUIText.Alignment.Automatic;
            curId = id;
            string text = SystemManager.database.GetLanguagePark("tranmission", "transmit");
            uint goal_npc =0;
            Cross.Variant mission_conf = LoadConfigManager.svrMissionConfig.get_mission_conf(id, PlayerManager.characterInfo.camp); 
            if (mission_conf.ContainsKey("goal") && mission_conf["goal"].ContainsKey("talknpc"))
            {
                goal_npc = mission_conf["goal"]["talknpc"]._uint;
            }
            
            
            uint mapid = LoadConfigManager.svrMapConfig.get_npc_map_id(goal_npc);
            string mapname = SystemManager.database.GetLanguagePark("mapName", mapid.ToString());
            text = DebugTrace.Printf(text, new string[] { mapname });
            Desc.text = text;
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        SureAction = null;
        CountTime = -1;
        timelabel.gameObject.SetActive(false);
    }

    public void ShowTips(string text, System.Action sure, System.Action cancel, float time)
    {
        Desc.text = text;
        Desc.alignment = NGUIText.Alignment.Center;
        // A countdown that is already running is kept rather than restarted.
        if (CountTime == -1)
        {
            CountTime = time;
        }
        SureAction = sure;
        cancelAction = cancel;
        if (time > 0)
        {
            timelabel.gameObject.SetActive(true);
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// With no sure callback the popup is in mission mode, so it goes to the mission NPC instead.
    /// </summary>
    public void OnCklickSure()
    {
        if (SureAction == null)
        {
            GameDataManager.missionData.go_toNpc(curId);
            gameObject.SetActive(false);
            if (PadBase.activePadBaseListClone == null || PadBase.activePadBaseListClone.Count==0)
            {
                if(WorldManager.Instance!=null)
                   WorldManager.Instance.ShowJoyStick(true);
            }
        }
        else
        {
            SureAction();
            SureAction = null;
            CountTime = -1;
            gameObject.SetActive(false);
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
    }

    /// <summary>
    /// The label shows whole seconds truncated, so 2.7 s left reads 2s. The second branch also
    /// fires at -1, so a ShowTips call with a time of zero or less runs its sure callback on the
    /// next frame.
    /// </summary>
    void Update()
    {
        if (CountTime > 0)
        {
            CountTime -= Time.deltaTime;
            timelabel.text = ((int)CountTime).ToString() + "s";
        }
        else if (CountTime <= 0 && SureAction != null)
        {
            SureAction();
           SureAction = null;
            CountTime = -1;
            timelabel.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs the cancel callback at most once, then resets the same state a confirmation does.
    /// </summary>
    public void Close()
    {
        if (cancelAction != null)
        {
            cancelAction();
            cancelAction = null;
        }
        CountTime = -1;
        timelabel.gameObject.SetActive(false);
        SureAction = null;
        gameObject.SetActive(false);
        if (PadBase.activePadBaseListClone == null || PadBase.activePadBaseListClone.Count == 0)
        {
            if(WorldManager.Instance!=null)
                WorldManager.Instance.ShowJoyStick(true);
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
    }
}
