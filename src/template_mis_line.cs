/*
 * Handles one row of a mission list. Turning the row's toggle on sends the selection to the task
 * panel, chosen by mission type. Type 4 missions open one of two rmis views depending on
 * GetRmisType; other types show award data. UpdateMis titles the row and hides it when the title
 * contains the clan-task text.
 */
using System;
using UnityEngine;
using Cross;

public class template_mis_line : UnityEngine.MonoBehaviour
{
    public Cross.Variant misData;
    public UILabel title;

    public void OnClickLine()
    {
        // Acts only when the toggle that fired is now on. The click sound below plays either way.
        if (UIToggle.current.value)
        {
            if (misData != null)
            {
                if ((int)misData["type"] == 4)
                {
                    Cross.Variant config = LoadConfigManager.svrMissionConfig.get_mission_conf(
                        (uint)misData["tp"], PlayerManager.characterInfo.camp);
                    // A type 4 mission whose config lacks "rmis" opens nothing, but misId is still
                    // set.
                    if (config.ContainsKey("rmis"))
                    {
                        int type = GameDataManager.rmissionData.GetRmisType((int)config["rmis"]);
                        if (type == 3)
                            GUIManager.TaskPanel.onOpenRjRmis();
                        else
                            GUIManager.TaskPanel.onOpenRmis();
                    }                    
                }
                else
                    GUIManager.TaskPanel.SetAwardData((uint)misData["tp"]);
                GUIManager.TaskPanel.misId = (uint)misData["tp"];
            }
            else
            {
                // A row without data clears the reward view; UpdateMis below skips the config read.
                GUIManager.TaskPanel.ClearAward();
            }

            UpdateMis();
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
    }

    public void UpdateStar()
    {
    }

    public void UpdateMis()
    {
        Cross.Variant confData = misData == null ? null : LoadConfigManager.svrMissionConfig.get_mission_conf(
            (uint)misData["tp"], PlayerManager.characterInfo.camp);

        if (confData != null)
        {
            // Either name source has its "(%s/%s)" placeholder removed from the title.
            if (confData.ContainsKey("rmis"))
                title.text = SystemManager.database.GetLanguagePark(
                    "rmisName", confData["rmis"]._str).Replace("(%s/%s)", string.Empty);
            else
                title.text = LoadConfigManager.svrMissionConfig.getMisName((uint)misData["tp"]).Replace("(%s/%s)", string.Empty);

        }

        // With no misData the title keeps its earlier text, and that text is still tested here.
        if (title.text.Contains(SystemManager.database.GetLanguagePark("newpanel", "clantask")))
        {
            gameObject.SetActive(false);
        }
    }
}
