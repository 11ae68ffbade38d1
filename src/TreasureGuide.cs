/*
 * Drives the side panel of a treasure-collecting level. _setModeC fills the title, the collected
 * count and zeroed reward labels, and sends a level message. UpdateMonsRespawnTm lazily loads the
 * level's collectable monsters from the client config and merges incoming respawn times into that
 * list. Each active frame, Update slides the left container and, once the list exists, redraws the
 * box rows about once a second and refreshes the level countdown. Clicking a box row moves the
 * player to a random point in that box's collection area, unless the player already stands in it.
 */
using System.Collections.Generic;
using UnityEngine;
using Cross;
// 藏宝类型
public class TreasureGuide : MonoBehaviour
{
    public UILabel countLabel;
    public bool istreasure;
    public UILabel expLabel;
    public UILabel goldLabel;
    public UILabel skexpLabel;
    public UILabel timeLabel;
    /// <summary>
    /// One row per collectable entry; _setCollectMon indexes rows by entry position, so it needs at
    /// least as many rows as entries.
    /// </summary>
    public BoxItems[] Items;

	
    /// <summary>
    /// The maximum shown after the slash in countLabel.
    /// </summary>
    protected int _MaxCollect = 0;
    protected bool _isListenerModC = false;

    protected uint _gold = 0;
    protected int _exp = 0;
    protected int _skexp = 0;
    protected int _nobpt = 0;

    /// <summary>
    /// Entries with mid and, after updates, respawn_tm; UpdateMonsRespawnTm edits them in place.
    /// </summary>
    protected Variant _collect_mons;

    /// <summary>
    /// Refers to the same list as _collect_mons once the rows have been drawn; OnClickCollect
    /// returns early until then.
    /// </summary>
    protected Variant _collect_mons_arr;

    public GameObject LeftContainer1;
    /// <summary>
    /// 0 means idle, 1 slides right toward x 24, and 2 slides left toward -339.
    /// </summary>
    int leftState = 0;

    public GameObject btn_arrow;

    bool flag = false;
    public int count;

    public UILabel title;
    /// <summary>
    /// Set to 1 after settling at 24 and to 2 after settling at -339; it starts at 2 so the first
    /// toggle slides right.
    /// </summary>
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

    public void OnClickLeftFade()
    {
        if (before == 1) OnClickLeftFadeIn();
        else OnClickLeftFadeOut();
    }

    public void OnPlayerIn()
    {
        APP.Instance.timer.doOnce(4000, ()=>OnClickLeftFade());
        APP.Instance.timer.doOnce(8000, ()=>OnClickLeftFadeIn());
    }


    void Update()
    {
        if (this.gameObject.activeInHierarchy == true)
        {
            if (leftState == 1)
            {
                // Moves 10 units per frame; from -339 the 37th step reaches 31 and is snapped to
                // 24.
                LeftContainer1.transform.localPosition += new Vector3(10, 0, 0);
                var pos = LeftContainer1.transform.localPosition;
                if (pos.x >= 24)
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
                    btn_arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                    LeftContainer1.transform.localPosition = new Vector3(-339, 0, 0);
                }
            }
            _processForModeC();
        }
    }
	
	
   

    #region ModeC
    /// <summary>
    /// Only the labels are reset to 0 here; the running totals in _exp, _gold and _nobpt keep their
    /// values.
    /// </summary>
    public void _setModeC()
    {
        expLabel.text = "0";
        goldLabel.text = "0";
        skexpLabel.text = "0";
        GUIManager.CopyGuidePanel.Treasure.SetActive(true);
        Variant levlcnt = GameDataManager.levelData.GetLvlCollectCnt(GUIManager.CopyGuidePanel._curLvlData.ltpid);
        Variant data = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);
        // The level config's collect_cnt sets the maximum when present; otherwise the collected
        // count is used as the maximum too.
        if (data.ContainsKey("collect_cnt"))
            _MaxCollect = data["collect_cnt"];
        else _MaxCollect = levlcnt["collect_cnt"];
        title.text = SystemManager.database.GetLanguagePark("activity_view_xml", "a_" + data["tpid"]._str);
        // Shows collected over maximum, e.g. 3/10.
        countLabel.text = levlcnt["collect_cnt"]._int + "/" + _MaxCollect;
        count = levlcnt["collect_cnt"];
        // Sends message type 28, subtype 2, tagged with the current level instance id;
        // UpdateMonsRespawnTm sends the same message.
        var msg = new NetSocket.Request.c2s_ply_msg();
        msg.tp = 28;
        msg.subtp = 2;
        msg.self_level_iid = GUIManager.CopyGuidePanel._curLvlData.llid;
        NetworkManager.ClientHandle.Send(msg);
        flag = true;
        OnPlayerIn();
    }

    public void _updateGetEXP(int exp)
    {
        if (exp > 0) _exp += exp;
        expLabel.text = _exp.ToString();
    }

    public void _updateGetGold(uint gold)
    {
        if (gold > 0) _gold += gold;
        goldLabel.text = _gold.ToString();
    }

    public void _updateGetSkexp(int skexp)
    {
        // This total is only accumulated; no label shows it.
        if (skexp > 0) _skexp += skexp;
    }

    public void _updateGetNobpt(int nobpt)
    {
        if (nobpt > 0) _nobpt += nobpt;       
        // skexpLabel shows the nobpt total, not the skexp total.
        skexpLabel.text = _nobpt.ToString();
    }

    public bool _shouldRefreshUI()
    {
        // UI updates are skipped while the panel is inactive or before the current client config
        // and level data exist.
        if (this.gameObject.activeInHierarchy == false) return false;
        if (GUIManager.CopyGuidePanel._curClientConf == null || GUIManager.CopyGuidePanel._curLvlData == null)
            return false;
        return true;
    }
    
    public void _setCollectMon()
    {
        long now = NetSocket.Connection.cur_server_tm / 1000;
        // Nothing is drawn for an empty list, and _collect_mons_arr then stays unset.
        if (_collect_mons._arr.Count == 0) return;
        string b = string.Empty;
        List<int> coll = new List<int>();
        Variant mondata = null;
        uint curmap = GUIManager.CopyGuidePanel._getCurMap();
        _collect_mons_arr = _collect_mons;
        for (int i = 0; i < _collect_mons._arr.Count; i++)
        {
            Items[i].sprite.gameObject.SetActive(true);
            b = SystemManager.database.GetLanguagePark("monName", (string)_collect_mons._arr[i]["mid"]);
            Items[i].name.text = b;
            // The sprite is chosen by comparing the localized name with the localized names of two
            // fixed monName keys, falling back to a default sprite.
            if (b == SystemManager.database.GetLanguagePark("monName", "5703"))
            {
                Items[i].sprite.spriteName = "金箱";
            }
            else if (b == SystemManager.database.GetLanguagePark("monName", "5712"))
            {
                Items[i].sprite.spriteName = "银箱";
            }
            else
            {
                Items[i].sprite.spriteName = "宝箱1";
            }
            // The label's GameObject is renamed to the mid so OnClickCollect can parse the id back
            // from the clicked object's name.
            Items[i].name.gameObject.name = (string)_collect_mons._arr[i]["mid"];
            mondata = LoadConfigManager.svrMonsterConfig.get_monster_data(_collect_mons._arr[i]["mid"]);
            string t = string.Empty;
            // A future respawn_tm shows the remaining time; a missing or past one shows the
            // refresh text prefixed with an NGUI green colour tag.
            if (_collect_mons._arr[i].ContainsKey("respawn_tm")
                    && (long)_collect_mons._arr[i]["respawn_tm"] > now)
            {
                uint time = (uint)((long)_collect_mons._arr[i]["respawn_tm"] - now);
                t = UIUtility.get_time(time);
                Items[i].status.text = t;
            }
            else
            {
                Items[i].status.text = "[00ff00]" + SystemManager.database.GetLanguagePark("multiLvlInfo", "refresh");
            }
        }
    }

    /// <summary>
    /// Each collect entry takes the respawn time of the first monster with a matching id; entries
    /// without a match keep their old time. The level message is sent again even when mons is
    /// empty.
    /// </summary>
    public void UpdateMonsRespawnTm(List<monC> mons)
    {
        if (!_shouldRefreshUI()) return;
        // Loaded once from the client config; later calls reuse and update the same Variant.
        if (_collect_mons == null)
            _collect_mons = GUIManager.CopyGuidePanel._curClientConf["collect_mons"];
        if (mons.Count != 0)
        {
            for (int i = 0; i < _collect_mons._arr.Count; i++)
            {
                for (int j = 0; j < mons.Count; j++)
                {
                    if (_collect_mons._arr[i]["mid"]._uint == mons[j].mon_id)
                    {
                        _collect_mons._arr[i]["respawn_tm"] = new Variant();
                        _collect_mons._arr[i]["respawn_tm"] = (Variant)mons[j].respawn_tm;
                        break;
                    }
                }
            }
        }
        var msg = new NetSocket.Request.c2s_ply_msg();
        msg.tp = 28;
        msg.subtp = 2;
        msg.self_level_iid = GUIManager.CopyGuidePanel._curLvlData.llid;
        NetworkManager.ClientHandle.Send(msg);
    }

    float cacheTime = 0f;
    int _num = 0;

    protected void _processForModeC()
    {

        if (_collect_mons == null || _collect_mons._arr.Count == 0) return;
        // Row redraws are limited to about once per real-time second, while the countdown below
        // still updates every frame once the list exists.
        if (Time.realtimeSinceStartup - cacheTime > 1)
        {
            cacheTime = Time.realtimeSinceStartup;
            _setCollectMon();
        }

        long nowTm = NetSocket.Connection.cur_server_tm / 1000;
        if (GUIManager.CopyGuidePanel._endTm > nowTm)
        {
            string time = UIUtility.get_time((uint)(GUIManager.CopyGuidePanel._endTm - nowTm));
            timeLabel.text = time;
        }
    }

    /// <summary>
    /// Count updates for another level template are ignored; a matching count is stored in count as
    /// well as shown.
    /// </summary>
    public void OnCollectInlvl(Variant data)
    {
        if (!_shouldRefreshUI()) return;
        if (GUIManager.CopyGuidePanel._curLvlData.ltpid == (uint)data["ltpid"])
        {
            countLabel.text = (string)data["collect_cnt"] + "/" + _MaxCollect;
            count = data["collect_cnt"];
        }

    }

    //采集
    public void OnClickCollect(GameObject obj)
    {
        // The id comes from the object name set in _setCollectMon.
        int mid = obj.name.ToInt();
        if (_collect_mons_arr == null)
        {
            Debug.Log("_collect_mons_arr为空");
            return;
        }
        Variant setdata = null;
        Variant currmap = LoadConfigManager.svrGeneralConfig.getMapex(GUIManager.CopyGuidePanel._getCurMap());
        Variant area = null;
        uint areaid=0;
        for (int i = 0; i < _collect_mons_arr._arr.Count; i++)
        {
            if (_collect_mons_arr._arr[i]["mid"]._int == mid)
            {
                setdata = _collect_mons_arr._arr[i];
                break;
            }
        }
        // The collection area is the first colarea entry of the current map whose mid matches.
        for (int i = 0; i < currmap["colarea"]._arr.Count; i++)
        {
            if (currmap["colarea"]._arr[i]["mid"]._int == mid)
            {
                area = currmap["colarea"]._arr[i];
                areaid = currmap["colarea"]._arr[i]["id"];
                break;
            }
        }
        if (area == null)
        {
            Debug.Log("area为null");
            return;
        }

        // Area coordinates are divided by 100 and compared with the player's world x and z; e.g. x
        // 1200 and width 400 span world x 12 to 16. Standing inside the area shows a tip instead
        // of moving.
        if (PlayController.Instance.GetReadyBc().CacheTrans.position.x >= area["x"]._int / 100.0f &&
            PlayController.Instance.GetReadyBc().CacheTrans.position.x <= area["width"]._int / 100.0f + area["x"]._int / 100.0f &&
            PlayController.Instance.GetReadyBc().CacheTrans.position.z >= area["y"]._int / 100.0f &&
            PlayController.Instance.GetReadyBc().CacheTrans.position.z <= area["height"]._int / 100.0f + area["y"]._int / 100.0f)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "ClickBox"), PopTipMsgType.SYSMSG_TYPE_CENTER3);
            return;
        }

        #region 移动
        _num = 0;

        var tilesize = MapManager.Instance._mapInfo.param.tile_size;
        // The grid start is the area origin shifted by one tile in each direction.
        var mapGridPos = MapManager.Instance.getGPosByPPos(area["x"] + (int)tilesize, area["y"] + (int)tilesize);
        System.Random ran = new System.Random();
        float randomnumberx = ran.Next(0, 10000) / 10000f;
        System.Random ran1 = new System.Random();
        float randomnumbery = ran.Next(0, 10000) / 10000f;
        // Adds a random whole number of tiles within the area. With width 600, tile size 100 and a
        // random value of 0.5, 0.5 * 501 / 100 = 2.505, so 2 tiles are added.
        mapGridPos.x += (int)(randomnumberx * (area["width"] - tilesize + 1) / tilesize);
        mapGridPos.y += (int)(randomnumbery * (area["height"] - tilesize + 1) / tilesize);
        // The move request names the current map and the target grid cell, and the player's AI
        // manager runs it.
        Variant args = APP.createGroup(new object[] { "mpid", GUIManager.CopyGuidePanel._getCurMap(), "x", mapGridPos.x, "y", mapGridPos.y });
        AIActCrossMapMove ac = new AIActCrossMapMove(args);
        PlayController.Instance.components.aiMgr.doAct(ac);

        gobj = obj;

        #endregion
    }

    GameObject gobj;

    private void collectItem(uint areaid)
    {
        var msg = new NetSocket.Request.c2s_collect_itm();
        // The target is the monster found by the given id.
        msg.to_iid = MonsterManager.Instance.GetMonsterByMid(areaid).IID;
        NetworkManager.ClientHandle.Send(msg);
    }
	

    #endregion
    public  void OnClickExit()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);    
        // Leaving happens only in the confirm callback.
        UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel","quitBoxLvl"), () =>
        {
            GameDataManager.levelData.OutLevel();
        }, null, true, "确 定", "取 消");
    }
}

/// <summary>
/// Serializable so each row's labels and sprite can be assigned in the inspector.
/// </summary>
[System.Serializable]
public class BoxItems
{ 
    public UILabel name;
    public UILabel status;
    public UISprite sprite;
}
