/*
 * Drives the side panel of a practice-mode level. Each frame while it is active, it refreshes the
 * level countdown, walks the battle guide's timed triggers to derive the current round, and slides
 * a left container between two x positions. _setModeF must run first: it fills the title, goal,
 * kill count, experience and item icon, and schedules the automatic slide. After that, other code
 * feeds _updateGetEXP and levelKill. The slide state lives in leftState and before, which together
 * let one button toggle the panel.
 */
using UnityEngine;
using Cross;
// 闭关
public class PracticeGuide : MonoBehaviour 
{
	public UILabel monsterNumLabel;
    public UILabel expLabel;
    public UILabel targetLabel;
    public UILabel processLabel;
    public UILabel timeLabel;
    /// <summary>
    /// 0 means no slide is running, 1 moves the container right toward x 24, and 2 moves it left
    /// toward x -339.
    /// </summary>
    int leftState = 0;
    public GameObject LeftContainer1;
    public GameObject btn_arrow;

    public GuiBagItem guibagitem;

    public UILabel title;
    public UILabel Desc;
    /// <summary>
    /// Set to 1 after the container settles at x 24 and to 2 after it settles at -339; starting at
    /// 2 makes the first toggle slide right.
    /// </summary>
    int before = 2;
    /// <summary>
    /// Starts a rightward slide only when the container sits exactly at -339, so presses made
    /// during a slide are ignored.
    /// </summary>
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
    /// Picks the direction from the last end reached: after reaching 24 it slides back left,
    /// otherwise it slides right.
    /// </summary>
    public void OnClickLeftFade()
    {
        if (before == 1) OnClickLeftFadeIn();
        else OnClickLeftFadeOut();
    }


    /// <summary>
    /// Schedules a toggle at 4000 and a leftward slide at 8000 on the app timer; the second call
    /// does nothing unless the container is then at 24.
    /// </summary>
    public void OnPlayerIn()
    {
        APP.Instance.timer.doOnce(4000, ()=>OnClickLeftFade());
        APP.Instance.timer.doOnce(8000, ()=>OnClickLeftFadeIn());
    }

    void Update()
    {
        if (this.gameObject.activeInHierarchy == true)
        {
            _processForModeF();
            if (leftState == 1)
            {
                // Moves 10 units per frame. From -339 this takes 37 frames: 36 steps reach 21 and
                // the 37th reaches 31, which is snapped back to 24 so the exact-position checks in
                // the click handlers match again.
                LeftContainer1.transform.localPosition += new Vector3(10, 0, 0);
                var pos = LeftContainer1.transform.localPosition;
                if (pos.x >= 24)
                {
                    leftState = 0;
                    before = 1;
                    // The arrow is at 0 degrees when the panel is out at 24 and is turned 180
                    // degrees when it is back at -339.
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
                    btn_arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                    LeftContainer1.transform.localPosition = new Vector3(-339, 0, 0);
                }
            }
        }
    }

    protected int _expF = 0;
    private int _curModeFRound1 = 0;

    public void _processForModeF()
    {
        // Server time is divided by 1000 to compare it with the whole-second end and trigger
        // times.
        var nowTm = NetSocket.Connection.cur_server_tm / 1000;
        // Once the end time is reached the label is no longer written and keeps its last text.
        if (GUIManager.CopyGuidePanel._endTm > nowTm)
        {
            string time = UIUtility.get_time((uint)(GUIManager.CopyGuidePanel._endTm - nowTm));
            timeLabel.text = time;
        }
        if (GUIManager.CopyGuidePanel._battleGuide._current_tmtrig != null)
        {
            // Trigger show ids 100, 39, 40 and 41 map to rounds 1 to 4; any other id leaves the
            // previous round in place.
            if (GUIManager.CopyGuidePanel._battleGuide._current_tmtrig["showid"]._int == 100)
            {
                _curModeFRound1 = 1;
            }
            else if (GUIManager.CopyGuidePanel._battleGuide._current_tmtrig["showid"]._int == 39)
            {
                _curModeFRound1 = 2;
            }
            else if (GUIManager.CopyGuidePanel._battleGuide._current_tmtrig["showid"]._int == 40)
            {
                _curModeFRound1 = 3;
            }
            else if (GUIManager.CopyGuidePanel._battleGuide._current_tmtrig["showid"]._int == 41)
            {
                _curModeFRound1 = 4;
            }
            setModeFCurPro();
            // When the trigger's tm has passed, the guide advances to its next trigger, so the
            // round shown follows the trigger sequence over time.
            if (nowTm > GUIManager.CopyGuidePanel._battleGuide._current_tmtrig["tm"]._int)
                {
                GUIManager.CopyGuidePanel._battleGuide.nextTmtrig();
            }      

        }
        else {
            // With no current trigger, the guide index is reset to 0 and advanced; this repeats
            // every frame until a trigger is available.
            GUIManager.CopyGuidePanel._battleGuide._num = 0;      
            GUIManager.CopyGuidePanel._battleGuide.nextTmtrig();
        }

     
     

    }

    public void _setModeF()
    {
        expLabel.text = "0";
        GUIManager.CopyGuidePanel.Practice.SetActive(true);
        // The title key is built from the level's config tpid, e.g. tpid 7 gives key a_7.
        Variant lvlData = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);
        title.text = SystemManager.database.GetLanguagePark("activity_view_xml", "a_" + lvlData["tpid"]._str);
        _expF = 0;
        string target = SystemManager.database.GetLanguagePark("scriptenter", "lvl_goal_xiulian");
        targetLabel.text = target;

        refreModeFCurKillMonNum();
        setModeFCurPro();
        guibagitem.SetActive(true);
        // The experience item id comes from the general config and drives both this icon and
        // BuyItem.
        uint id = (uint)LoadConfigManager.clientGeneralConfig.GetCommonConf("exp_item");
        guibagitem.SetValue((int)id);
        // Called last so the automatic slide begins after the panel contents are filled.
        OnPlayerIn();
        Desc.text = SystemManager.database.GetLanguagePark("newpanel", "emodescribe");
    }

    public void _updateGetEXP(int exp)
    {
        // Non-positive amounts are ignored, but the label is still redrawn with the running total.
        if (exp > 0) _expF += exp;
        expLabel.text = _expF.ToString();
    }

    protected void refreModeFCurKillMonNum()
    {
        NetSocket.Request.s2c_enter_lvl_res lvlInfo = GameDataManager.levelData.get_curr_lvl_info();
        // The count is looked up by the template id of the level the player is currently in.
        int num = GameDataManager.levelData.get_level_kilmon_count(lvlInfo.ltpid);

        monsterNumLabel.text = num.ToString();
    }

    public void levelKill()
    {
        refreModeFCurKillMonNum();
    }

    public void setModeFCurPro()
    {
        var a = SystemManager.database.GetLanguagePark("leveldesc", "mode_g_pro");
        // The round number is placed in front of the localized suffix, so round 2 shows "2"
        // followed by that text.
        processLabel.text = _curModeFRound1 + SystemManager.database.GetLanguagePark("newpanel", "Montimes");
    }


    public void AutoGame()
    {
        GUIManager.MainGUIPanel.OnClickAutoGame();
    }

    public void BuyItem()
    {
        uint itemid = (uint)LoadConfigManager.clientGeneralConfig.GetCommonConf("exp_item");
        Variant v = LoadConfigManager.svrItemConfig.get_item_conf(itemid);
        // No purchase pad opens when the item has no server config.
        if (v == null) return;

        // Describes a single shop purchase of the experience item for the second-step purchase
        // pad.
        TempShop itemdata = new TempShop();
        itemdata.buyType = "shop";
        itemdata.tpid = itemid;
        itemdata.mktp = 1;
        itemdata.npcid = 0;
        itemdata.gift_cid = -1;
        itemdata.cnt = 1;
        itemdata.buydata = null;

        UIToolTipManager.Instance.ShowShopSecondPad(true, itemdata);
    }

    public  void OnClickExit()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);    
        // Leaving the level happens only in the confirm callback; cancel has no action.
        UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel", "quitPra"), () =>
        {
            GameDataManager.levelData.OutLevel();
        }, null, true, "确 定", "取 消");
    }
}
