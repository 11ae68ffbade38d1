/*
 * Drives an in-level guide panel that shows the level's remaining time, boss respawn states and
 * boss award icons. Every frame, onPointProcess compares GUIManager.CopyGuidePanel._endTm with
 * server time, and it can send one paid add-time request when auto-buy is on. Every five seconds,
 * _setBossState rebuilds one clickable label per boss. _setModeD is the entry point: it activates
 * the panel and builds the award icons, and SetAward then schedules a timed slide of the left
 * container. That slide uses leftState and before, which the click handlers set and Update
 * animates between x -339 and 24.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CrossBossGuide : MonoBehaviour
{
    public UnityEngine.Transform ItemParent;
    /// <summary>
    /// Built by SetAward with one item per boss entry; SetBagItem indexes it by data position, so
    /// data must not be longer than this array.
    /// </summary>
    private GuiBagItem[] bagitems;
    private string BossName;
    public UILabel[] BossBlood;
    public UILabel num;
    public UILabel timeText;
    public UILabel timeText1;

    /// <summary>
    /// 0 is idle, 1 slides right toward x 24, and 2 slides left toward x -339; the click handlers
    /// set it and Update resets it to 0 when an end is reached.
    /// </summary>
    private int leftState;
    public GameObject LeftContainer1;
    public GameObject btn_arrow;

    bool isPoint;
    public UILabel missDesc;

    string misid = null;
    string[] mission;
    /// <summary>
    /// 1 after the container last stopped at x 24, 2 after it stopped at x -339; OnClickLeftFade
    /// uses it to pick the direction, and its start value 2 makes the first toggle slide right.
    /// </summary>
    int before = 2;

    
    public GameObject bg;

    public GameObject title;

    public UILabel needMoneyLabel;
    public double _startTm = 0f;
    /// <summary>
    /// Holds realtimeSinceStartup of the last boss refresh; it starts at 0, so the first refresh
    /// waits until five seconds after application start.
    /// </summary>
    float gap;
    private int _expF;

    /// <summary>
    /// Unticks the auto-buy toggle each time the panel is enabled; isAutoBuy itself changes only
    /// through ValueChanged.
    /// </summary>
    void OnEnable()
    {
        autoBuy.Set(false);
    }

    /// <summary>
    /// Reads the first add_time entry of the current level's config; for example, costyb "20" gives
    /// "(20" plus the perYb text plus ")". Without add_time the label is emptied.
    /// </summary>
    void CheckMoneyLabel()
    {
        Cross.Variant data = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);
        if (data.ContainsKey("add_time") == false)
        {
            needMoneyLabel.text = string.Empty;
            return;
        }
        Cross.Variant v = data["add_time"][0];
        needMoneyLabel.text = "(" + v["costyb"]._str + SystemManager.database.GetLanguagePark("newpanel","perYb") + ")";
    }

     /// <summary>
     /// Starts a slide only from the exact resting x that Update snaps to, so clicks during an
     /// animation are ignored.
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
         // Starting from x -339, the toggle at 4 s slides the container out to 24, and the call at
         // 8 s slides it back, so it shows for about four seconds.
         APP.Instance.timer.doOnce(4000, OnClickLeftFade);
         APP.Instance.timer.doOnce(8000, OnClickLeftFadeIn);
    }
    
    private void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            onPointProcess();
            // The boss rows are rebuilt at most once per five seconds of real time, while the
            // countdown updates every frame.
            if(Time.realtimeSinceStartup - gap > 5f)
            {
                gap = Time.realtimeSinceStartup;
                _setBossState();
            }            
        }

        if (leftState == 1)
        {
            // Moves 10 units per frame; from -339 it passes 21 and reaches 31 after 37 frames, and
            // it is then snapped back to exactly 24.
            LeftContainer1.transform.localPosition += new Vector3(10, 0, 0);
            if (LeftContainer1.transform.localPosition.x >= 24)
            {
                leftState = 0;
                before = 1;
                // The arrow is unrotated when the container is out at 24 and turned 180 degrees
                // when it is back at -339.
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

    public void onPointProcess()
    {
        // The server time is in milliseconds and _endTm is compared in seconds, so the time is
        // divided by 1000 first.
        long curtm = NetSocket.Connection.cur_server_tm / 1000;
        if (GUIManager.CopyGuidePanel._endTm > curtm)
        {
            // The uint subtraction is positive because _endTm > curtm was checked; for example,
            // _endTm 1000 and curtm 940 show 60 seconds.
            string timestr = UIUtility.get_time((uint)GUIManager.CopyGuidePanel._endTm - (uint)curtm, true, true);
            timeText.text = timestr;
            timeText1.text = SystemManager.database.GetLanguagePark("newpanel","endTimer") + timestr;
            if (isAutoBuy)
            {
                // Fires at exactly 30 seconds left, and autoBuyTick records that second, so the
                // many frames inside it send one request.
                if ((uint)GUIManager.CopyGuidePanel._endTm - (uint)curtm == 30 && autoBuyTick != curtm)
                {
                    autoBuyTick = curtm;
                    Cross.Variant data = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);
                    if (data.ContainsKey("add_time") == false)
                    {
                        return;
                    }
                    Cross.Variant v = data["add_time"][0];
                    // With too little yb the auto purchase is skipped silently, unlike
                    // BuyDelayTimeBtn, which offers the shop.
                    if (PlayerManager.characterInfo.yb >= v["costyb"]._int)
                    {
                        NetSocket.Request.c2s_ply_msg msg = new NetSocket.Request.c2s_ply_msg();
                        msg.tp = (int)MessageCollection.C2S_LIST.c2s_user_req_add_level_time;
                        msg.subtp = 1;
                        msg.add_time_id = v["id"]._uint;
                        msg.buy_cnt = 1;
                        NetworkManager.ClientHandle.Send(msg);
                    }
                }
            }
        }
    }

    public void SetKillCnt(string txt)
    {
        if (num != null)
        {
            num.text = txt;
        }
    }

    public void _updateGetEXP(int exp)
    {
        
    }

    /// <summary>
    /// Fills BossBlood slot i from boss entry i and clears slots past the data count; a null entry
    /// leaves its label active with the text it had.
    /// </summary>
    private void _setBossState()
    {
        Cross.Variant data = GUIManager.crossServiceHall._bossDataArr;
        for (int i = 0; i < BossBlood.Length; i++)
        {
            if (i < data.Count)
            {
                BossBlood[i].gameObject.SetActive(true);
                Cross.Variant boss = data[i];
                if (boss == null)
                    continue;
                uint getTm;
                string state = string.Empty;
                long crt;
                int deltaTm = 0;
                // When no respawn record exists, deltaTm stays 0, so the boss is shown with the
                // alive text.
                boss_spawn bs = GUIManager.GetTreasure.GetBossReviveTime(boss["mid"]._uint);
                if (bs != null)
                {
                    getTm = bs.respawntm;
                    crt = NetSocket.Connection.cur_server_tm / 1000;
                    // For example, respawntm 5000 and server second 4880 give 120, shown as a
                    // countdown; 0 or a negative value means alive.
                    deltaTm = (int)((long)getTm - crt);
                }

                if (deltaTm > 0)
                {
                    state = UIUtility.get_time((uint)deltaTm, true, true);
                }
                else if(bs == null || deltaTm <= 0)
                {
                    state = SystemManager.database.GetLanguagePark("worldBosssLvl", "alive");
                }

                string colorStr = string.Empty;

                string name = SystemManager.database.GetLanguagePark("monName", (string)boss["mid"]);
                string st = state;
                int x = boss["_x"]._int;
                int y = boss["_y"]._int;
                // The NGUI url tag encodes autokillmon_<map id>_<x>_<y> with the boss coordinates;
                // colorStr is empty here, so the green color block wraps no text.
                BossBlood[i].text = "  [u][url=autokillmon_" + MapManager.Instance.currentId + '_' + x + '_' + y + "][00ff00]" + colorStr + "[-][ffff00]" + name + "[-][/url][/u]  " + st;
            }
            else
            {
                BossBlood[i].text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Fills the bag items from the drop list only when it is a non-empty array.
    /// </summary>
    void _setBossDrop()
    {
        Cross.Variant v = GUIManager.CopyGuidePanel._getDropItem();
        if (v.isArr && v.Count > 0)
        {
            List<Cross.Variant> Vs = v._arr;
            if (Vs != null)
            {
                SetBagItem(Vs);
            }
        }
    }

    /// <summary>
    /// Shows one bag item per entry, keyed by its tpid.
    /// </summary>
    public void SetBagItem(List<Cross.Variant> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            bagitems[i].SetActive(true);
            bagitems[i].SetValue(data[i]["tpid"]._int32);
        }
    }

    /// <summary>
    /// Destroys the previous icons and creates one item per boss entry. Each item shows the tpid of
    /// the first item of that boss's first award group, so every entry needs a nested awds array.
    /// It then schedules the container slide.
    /// </summary>
    void SetAward()
    {
        Cross.Variant data = GUIManager.crossServiceHall._bossDataArr;
        if (data != null)
        {
            int len = data.Length;
            ItemParent.transform.DestroyChildren();
            bagitems = null;
            if (bagitems == null)
            {
                bagitems = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent.transform, len, 76f);
            }
            for (int i = 0; i < len; i++)
            {
                bagitems[i].gameObject.SetActive(true);
                bagitems[i].SetValue(data._arr[i]["awds"]._arr[0]._arr[0]["tpid"]._int);
            }
        }
        OnPlayerIn();
    }

    public void flushBossSpawn(uint data)
    {
        if (gameObject.activeInHierarchy)
        {
            // Refreshes only when the spawned id equals the boss id in the current client config.
            if (data == GUIManager.CopyGuidePanel._curClientConf["boss"]._uint)
            {
                _setBossState();
            }
        }
    }

    /// <summary>
    /// Entry point for this mode. It resets the panel, builds the award icons, fills the boss rows
    /// and places the title. Because misid is null here, the title ends at y 76 and no mission text
    /// is built.
    /// </summary>
    public void _setModeD()
    {
        gameObject.SetActive(true);
        missDesc.gameObject.SetActive(false);
        _expF = 0;
        SetAward();
        _setBossState();
        title.transform.localPosition = new Vector3(-348, 129f, 0);
        misid = null;
        if (misid != null)
        {
            mission = misid.split(",");
            _setMission(PlayerManager.Instance.mission._content);
        }
        else
        {
            title.transform.localPosition = new Vector3(-348, 76f, 0);
        }
    }

    /// <summary>
    /// Num counts the (entry, mission id) pairs whose tp does not match. Matched entries rewrite
    /// missDesc, and missDesc is hidden when nothing matched (for example, 3 entries and 2 ids give
    /// num 6) or when num is 0.
    /// </summary>
    public void _setMission(List<Cross.Variant> content)
    {
        if (misid == null)
            return;
        int num = 0;
        if (!string.IsNullOrEmpty(misid))
        {
            for (int i = 0; i < content.Count; i++)
            {
                for (int j = 0; j < mission.Length; j++)
                {
                    if (content[i]["tp"]._str == mission[j])
                    {
                        string str1 = content[i]["str"]._str;
                        // Looks up the mission text with its [/url] tag removed; if that text
                        // occurs in the entry's text, it is swapped for the _cur variant.
                        string str2 = SystemManager.database.GetLanguagePark("treasureMission", GUIManager.CopyGuidePanel._curLvlData.ltpid + "_" + mission[j]).Replace("[/url]", string.Empty);
                        string str3 = SystemManager.database.GetLanguagePark("treasureMission", GUIManager.CopyGuidePanel._curLvlData.ltpid + "_" + mission[j] + "_cur");

                        if (str1.IndexOf(str2) > -1)
                        {
                            string finalStr = str1.Replace(str2, str3);
                            missDesc.gameObject.SetActive(true);
                            missDesc.text = finalStr;
                            missDesc.ResizeCollider();
                        }
                        else if (str1.IndexOf(SystemManager.database.GetLanguagePark("mission_manager", "talk_npc_title")) > -1)
                        {
                            // Everything from the talk-NPC title to the end of the text is
                            // replaced by the completeMis text.
                            int pos = str1.IndexOf(SystemManager.database.GetLanguagePark("mission_manager", "talk_npc_title"));
                            string tempStr = str1.Substring(pos);
                            string finalStr = str1.Replace(tempStr, SystemManager.database.GetLanguagePark("newpanel","completeMis"));
                            missDesc.gameObject.SetActive(true);
                            missDesc.text = finalStr;
                        }
                    }
                    else
                    {
                        num++;
                    }
                }
            }
        }

        if (num == 0 || num == content.Count * mission.Length)
        {
            missDesc.gameObject.SetActive(false);
            title.transform.localPosition = new Vector3(-348, 76f, 0);
        }
    }


    /// <summary>
    /// Button names "1" to "4" map to monsterArr indexes 0 to 3; other names do nothing.
    /// </summary>
    public void GotoKillBoss(GameObject btn)
    {
        if (btn.name == "1")
        {
            GotoKill(GUIManager.GetTreasure.monsterArr[0]["x"]._uint, GUIManager.GetTreasure.monsterArr[0]["y"]._uint);
        }
        else if (btn.name == "2")
        {
            GotoKill(GUIManager.GetTreasure.monsterArr[1]["x"]._uint, GUIManager.GetTreasure.monsterArr[1]["y"]._uint);
        }
        else if (btn.name == "3")
        {
            GotoKill(GUIManager.GetTreasure.monsterArr[2]["x"]._uint, GUIManager.GetTreasure.monsterArr[2]["y"]._uint);
        }
        else if (btn.name == "4")
        {
            GotoKill(GUIManager.GetTreasure.monsterArr[3]["x"]._uint, GUIManager.GetTreasure.monsterArr[3]["y"]._uint);
        }
    }

    public void GotoKill(uint x, uint y)
    {
        uint tmpid = GUIManager.CopyGuidePanel._getCurMap();
        // Sends the auto-kill order for the current map at the given coordinates.
        GUIManager.CopyGuidePanel.autokillmon(tmpid, (uint)x, (uint)y);
    }

    /// <summary>
    /// Refreshes the boss rows for each entering monster whose mid equals bossid parsed as an int;
    /// several matches in one batch refresh once per match.
    /// </summary>
    public void _onAddMon(NetSocket.Request.s2c_monster_enter_zone data)
    {
        if (gameObject.activeInHierarchy)
        {
            for (int i = 0; i < data.monsters.Count; i++)
            {
                if (data.monsters[i].mid == bossid.ToInt())
                {
                    _setBossState();
                }
            }
        }
    }

    public void OnClickExit()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
        // The level is left only from the dialog's callback.
        UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel","quitCurLvl"), delegate()
        {
            GameDataManager.levelData.OutLevel();
        });
    }
   

    private static Action aia;

    string bossid;

    /// <summary>
    /// Uses the first add_time entry. The confirm text is formatted with its cost, and yb is
    /// checked inside the callback, so the balance is read at confirm time. Too little yb opens a
    /// second dialog leading to shop tab 2; enough yb sends the same request as auto-buy.
    /// </summary>
    public void BuyDelayTimeBtn()
    {
        Cross.Variant data = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);
        if (data.ContainsKey("add_time") == false)
        {
            return;
        }
        Cross.Variant _curAddConf = data["add_time"][0];
       
        string text = SystemManager.database.GetLanguagePark("multiLvlInfo", "buyTmDesc");
        text = DebugTrace.Printf(text, new string[] { _curAddConf["costyb"]._str });
        UIToolTipManager.Instance.ShowDialogTip(text, delegate()
        {
            if (PlayerManager.characterInfo.yb < _curAddConf["costyb"]._int)
            {
                string text1 = SystemManager.database.GetLanguagePark("firstcharge", "notenoughmoney");
                UIToolTipManager.Instance.ShowDialogTip(text1, delegate()
                {
                    GUIManager.PadShop.SetCurrentToggle(2);
                    GUIManager.PadShop.ShowPad(true);
                }
                );
            }
            else
            {
                NetSocket.Request.c2s_ply_msg msg = new NetSocket.Request.c2s_ply_msg();
                msg.tp = (int)MessageCollection.C2S_LIST.c2s_user_req_add_level_time;
                msg.subtp = 1;
                msg.add_time_id = _curAddConf["id"]._uint;
                msg.buy_cnt = 1;
                NetworkManager.ClientHandle.Send(msg);
            }
        }
     
        ); 
    }

    bool isAutoBuy = false;
    /// <summary>
    /// Starts at -1, so it matches no server second before the first auto purchase.
    /// </summary>
    long autoBuyTick = -1;
    public UIToggle autoBuy;
    public void ValueChanged()
    {
        isAutoBuy = autoBuy.value;
    }
}
