/*
 * Gates entry into a level. ToEnterScript records the request in _tmpData, looks up the level
 * config, then runs checks in a fixed order: difficulty match, count cost, item cost, purchase,
 * team, and required items. Each check that shows a dialog or tip returns, so entry stops there.
 * Confirm callbacks later finish entry through to_lvl, which reads the request back from _tmpData,
 * or through to_DirectInlvl_costtp, which sends c2s_enter_lvl itself. Because _tmpData is one
 * shared instance that every call overwrites, a dialog confirmed after a newer request enters with
 * the newer values.
 */
using Cross;
using Torlevo.Unity;
using NetSocket.Request;
using UnityEngine;
using NetSocket;

public class GUIScriptEnter : PadBase
{
    
    public const int SINGLE = 0;
    public const int MULTI = 1;
    private uint _id;
    private uint _npcid;

    private uint _showtype;
    //缺省lvl是1
    private int _curlvl = 1;
    private Variant _tmpData = new Variant();
    public void EnterScript(uint id_test, uint npcid_test)
    {
        // Passes _curlvl as the difficulty, with every later option left at its default; the npc
        // id is narrowed to int.
        ToEnterScript(id_test,(int)npcid_test,_curlvl);
    }

    public void EnterScript_Ladder(uint ltpid, int npcid, int _curdif, int rank)
    {
        // Ladder entry keeps buy_enter_lvl and isOffline false, so the purchase step is skipped
        // and the required-item check still runs; rank is stored in _tmpData for to_lvl.
        ToEnterScript(ltpid, npcid, _curdif, false, false, rank);
    }

    //   _curdif  当前难度
    public void ToEnterScript(uint ltpid, int npcid = 0, int diff = (int)LevelManager.Difficulty.NORMAL, bool buy_enter_lvl = false, bool isOffline = false, int rank = -1, uint mapid = 0)
    {
        _tmpData["rank"] = rank;
        _tmpData["ltpid"] = ltpid;
        _tmpData["npcid"] = npcid;
        _tmpData["diff"] = diff;
        _tmpData["buy_enter_lvl"] = buy_enter_lvl;
        _tmpData["mapid"] = mapid;
        var levelData = LoadConfigManager.svrLevelConfig.get_level_data(ltpid);

        if (levelData == null)
        {
            // An unknown level id stops here with no tip, although _tmpData has already been
            // overwritten.
            return;
        }

        // Finding no entry whose lvl equals the requested difficulty shows the "not_match" tip and
        // stops entry.
        bool diffMatched = false;
        foreach (Variant item in levelData["diff_lvl"]._intDct)
        {
            if (item.ContainsKey("lvl") && (int)item["lvl"] == diff)
            {
                diffMatched = true;
                break;
            }
        }
        if (!diffMatched)
        {
            string tipstr = SystemManager.database.GetLanguagePark("scriptenter", "not_match");
            UIToolTipManager.Instance.ShowPopTipMessage(tipstr, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }
        //属性消耗 -- 次数消耗
        if (costtp_to_lvl(ltpid, levelData["lmtp"], (uint)diff, buy_enter_lvl, mapid))
        {
            // costtp_to_lvl returns true once its confirm dialog is open; that dialog's callback
            // handles entry, so this call stops.
            return;
        }

        //道具消耗 -- 物品消耗
        if (costitm_to_lvl(ltpid, levelData["lmtp"]))
        {
            return;
        }

        //可购买格斗场挑战次数，需进行消耗确认
        if (buy_enter_lvl)
        {
            // Reached only when neither cost dialog opened; buy_to_lvl returns false while
            // attempts remain or when purchase is not configured, letting entry continue.
            if (buy_to_lvl((int)ltpid, levelData["lmtp"], diff))
                return;
        }

        // For team levels, a player without a team gets a dialog whose confirm calls
        // creatTeam, and entry stops there.
        if (levelData["lmtp"]._int32 == (int)LevelManager.LevelType.TEAM)
        {
            if (!GameDataManager.teamData.selfHasTeam)//没有队伍
            {
                string innerlvlerror1 = SystemManager.database.GetLanguagePark("scriptenter", "teamNeed");
                UIToolTipManager.Instance.ShowDialogTip(innerlvlerror1, GUIManager.Teampanel.creatTeam, null, true, "确 定", "取 消");
                return;
            }
            //查看是否有副本,判断需要的打开时间 _curtm
            msg_lvls lvldata = GameDataManager.levelData.get_lvl_llid(ltpid);
            if (lvldata == null)
            {
                // A team level with no existing instance stops for leader and member alike; only
                // the tip wording differs.
                if (!GameDataManager.teamData.isLeader)
                {
                    string innerlvlerror2 = SystemManager.database.GetLanguagePark("scriptenter", "not_created");
                    UIToolTipManager.Instance.ShowPopTipMessage(innerlvlerror2, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                }
                else
                {
                    string innerlvlerror3 = SystemManager.database.GetLanguagePark("scriptenter", "to_created");
                    UIToolTipManager.Instance.ShowPopTipMessage(innerlvlerror3, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                }
                //没有副本并且不是队长，提示
                return;
            }
        }

        var lvlinfo = GameDataManager.levelData.get_lvl_llid(levelData["tpid"]);
        // Collects every item tpid that the chosen difficulty consumes or requires, indexing
        // diff_lvl by diff.
        Variant diffdata = GetDiffCost(diff, levelData["diff_lvl"]);

        if (diffdata.Count > 0 && !isOffline)
        {
            uint ibit = 0;
            foreach (uint tpid in diffdata._arr)
            {
                uint hasnum = PlayerManager.bagPacks.pkg_get_item_count_bytpid(tpid);
                // hasnum is unsigned, so <= 0 means a count of zero; a tpid of 0 is ignored, and
                // the first missing item ends the scan.
                if (hasnum <= 0 && tpid > 0)
                {
                    ibit = tpid;
                    break;
                }
            }

            if (ibit > 0)
            {
                // Entry stops whenever an item is missing; a shop pad for one unit opens only when
                // the bag has no data for that item at all.
                var bagitm = PlayerManager.bagPacks.GetItemDataBytpid(ibit);
                if (bagitm == null)
                {
                    TempShop tmpdata = new TempShop();
                    tmpdata.buyType = "shop";
                    tmpdata.tpid = ibit;
                    tmpdata.npcid = 0;
                    tmpdata.mktp = 1;
                    tmpdata.gift_cid = -1;
                    tmpdata.cnt = 1;
                    tmpdata.buydata = null;
                    UIToolTipManager.Instance.ShowShopSecondPad(true, tmpdata);
                    return;
                }
                return;
            }
        }

        // Every check passed, or offline entry skipped the item check, so the level is entered
        // with no cost type.
        to_lvl();
    }

    //获取当前难度数据
    public Variant GetDiffCost(int lvl, Variant diffArr)
    {
        // Returns an empty Variant when diffArr is null, has no entry at lvl, or that entry has no
        // cost. Only cost[0] is read, with consumed items first and then required ones; for
        // example, expenditm [{tpid:101}] and reqitm [{tpid:205}] give [101, 205].
        Variant costitm = new Variant();
        if (diffArr != null && diffArr[lvl] != null)
        {
            Variant diff = diffArr[lvl];
            if (diff.ContainsKey("cost"))
            {
                costitm = new Variant();
                Variant cost = diff["cost"][0];
                if (cost.ContainsKey("expenditm"))
                {
                    foreach (Variant item in cost["expenditm"]._arr)
                    {
                        costitm.pushBack(item["tpid"]);
                    }
                }
                if (cost.ContainsKey("reqitm"))
                {
                    foreach (Variant item in cost["reqitm"]._arr)
                    {
                        costitm.pushBack(item["tpid"]);
                    }
                }
            }
        }
        return costitm;
    }


    //属性扣除--次数消耗
    private bool costtp_to_lvl(uint tpid, uint lmtp, uint diff = (uint)LevelManager.Difficulty.NORMAL, bool buy_enter_lvl = false, uint mapid = 0)
    {
        // Any free attempt for this level and difficulty skips the paid prompt, returning false so
        // ToEnterScript moves on.
        int free_cnt = (int)GameDataManager.playerEnterData.GetLevelCntInfo(tpid, (int)diff)["free_cnt"];//计算免费次数
        if (free_cnt > 0)//免费次数
            return false;
        Variant matData = UIUtility.GetLevelCostTp(tpid, diff);
        // Missing cost data also returns false, so entry continues as if no cost applied.
        if (matData == null)
            return false;
        uint costTp = 0;
        costTp = (uint)matData["cost_tp"];
        var lvlname = SystemManager.database.GetLanguagePark("levelName", tpid.ToString());

        string tipstr = SystemManager.database.GetLanguagePark("scriptenter", "costtpToLvl");
        Variant levelData = LoadConfigManager.svrLevelConfig.get_level_data(tpid);
        string monneystr = (string)matData["str"];
        // With canbuy_enter_lvl_conf, the money text becomes the common "yb" text filled with
        // yb_num; otherwise matData's own str is shown.
        if (levelData.ContainsKey("canbuy_enter_lvl_conf"))//计算物品的数量
        {
            int yb_num = (int)levelData["canbuy_enter_lvl_conf"][0]["costyb"];
            if (levelData["canbuy_enter_lvl_conf"][0].ContainsKey("level_sell_plan_id"))
            {
                // With a sell plan, the price comes from get_plan_buy_cnt. It is given max_cnt
                // minus matData cnt, where max_cnt is 1 + buycnt, plus vipbuycnt for VIP players.
                // Example: a VIP with buycnt 3, vipbuycnt 2 and cnt 4 gets max_cnt 6 and passes 2.
                uint max_cnt = 0;
	            if (PlayerManager.characterInfo.isVip)
	            {
		            max_cnt = 1u + levelData["canbuy_enter_lvl_conf"][0]["vipbuycnt"]._uint + levelData["canbuy_enter_lvl_conf"][0]["buycnt"]._uint;
		            yb_num = (int)LoadConfigManager.svrGeneralConfig.get_plan_buy_cnt(tpid, max_cnt - matData["cnt"]._uint, 1, 1);
	            }
	            else
	            {
                    max_cnt = 1u + levelData["canbuy_enter_lvl_conf"][0]["buycnt"]._uint;
                    yb_num = (int)LoadConfigManager.svrGeneralConfig.get_plan_buy_cnt(tpid, max_cnt - matData["cnt"]._uint, 1, 1);
	            }
            }
            monneystr = DebugTrace.Printf(SystemManager.database.GetLanguagePark("common", "yb"), new string[] { yb_num.ToString() });
        }
        // Placeholders are filled in order: price text, level name, then matData cnt.
        tipstr = DebugTrace.Printf(tipstr, new string[] { monneystr, lvlname, (string)matData["cnt"] });

        //单人副本
        msg_lvls  lvldata = GameDataManager.levelData.get_lvl_llid(tpid);
        Variant mdata = new Variant();
        // An existing instance is entered directly through to_DirectInlvl_costtp; otherwise the
        // confirm goes through to_lvl_costtp and the shared _tmpData.
        if (lvldata != null)
        {
            mdata = APP.createGroup(new object[] 
            {
                "tp",(int)LevelManager.LevelType.SINGLE,
                "npcid",0, //暂时屏蔽
                "llid",lvldata.llid,
                "diff_lvl",lvldata.diff_lvl, 
                "cost_tp",costTp,
                "mapid",mapid
            });
            if (buy_enter_lvl)
            {
                mdata["buy_enter_lvl"] = buy_enter_lvl;
            }

            //副本元宝消耗判断
            UIToolTipManager.Instance.ShowDialogTip(tipstr, () => to_DirectInlvl_costtp(mdata), null, true, "确 定", "取 消");
        }
        else
        {
            mdata = APP.createGroup(new object[] 
            {
                "lmtp",lmtp,
                "cost_tp",costTp
            });
            if (buy_enter_lvl)
            {
                mdata["buy_enter_lvl"] = buy_enter_lvl;
            }
            UIToolTipManager.Instance.ShowDialogTip(tipstr, () => to_lvl_costtp(mdata), null, true, "确 定", "取 消");
        }
        // Returns true on both branches, which tells ToEnterScript that a dialog now owns the
        // entry.
        return true;
    }

    private void to_lvl_costtp(Variant data)
    {
        //扣除物品
        if ((int)data["lmtp"] == (int)LevelManager.LevelType.TEAM && !GameDataManager.teamData.selfHasTeam)//需要创建队伍
        {
            // The team is requested first, and to_lvl is called right after in the same step with
            // the stored cost type.
            GUIManager.Teampanel.creatTeam();
        }
        to_lvl((int)data["cost_tp"]);
    }

    private void to_DirectInlvl_costtp(Variant data)
    {
        /**
         * 1.单人副本发送进入副本
         * 2.多人副本需要添加判断条件，是否存在队伍。
         * */
        c2s_enter_lvl sendMsg = new c2s_enter_lvl();
        sendMsg.tp = (uint)LevelManager.LevelType.SINGLE;
        sendMsg.npcid = 0;
        // Type and npcid are fixed, and diff_lvl comes from the existing instance rather than the
        // requested difficulty.
        sendMsg.llid = (uint)data["llid"];
        sendMsg.diff_lvl =(uint)data["diff_lvl"];
        sendMsg.cost_tp = (uint)data["cost_tp"];
        if (data.ContainsKey("buy_enter_lvl"))
        {
            // buy_enter_lvl is present only when it was true, while costtp_to_lvl's instance
            // branch always adds mapid.
            sendMsg.buy_enter_lvl = data["buy_enter_lvl"];
        }
        if (data.ContainsKey("mapid"))
        {
            sendMsg.goto_map = data["mapid"];
        }
        NetworkManager.ClientHandle.Send(sendMsg);
    }


    //道具消耗
    private bool costitm_to_lvl(uint tpid, int lmtp)
    {
        msg_lvls lvldata = GameDataManager.levelData.get_lvl_llid(tpid);
        // An existing instance costs no items, so entry continues.
        if (lvldata != null)//已经进入副本
            return false;
        Variant leveldata = LoadConfigManager.svrLevelConfig.get_level_data(tpid);//计算物品的数量
        if (!leveldata.ContainsKey("costitm") || leveldata["costitm"]["length"] == null)
            return false;
        Variant costitm = leveldata["costitm"];
        string itemlistname = string.Empty;

        // Any item with no config, or with too few in the bag, returns false, so ToEnterScript
        // continues without this prompt; the dialog opens only when every item is affordable.
        foreach (Variant item in costitm._arr)
        {
            int hasnum = PlayerManager.bagPacks.GetItemCount((int)item["tpid"]);
            Variant itemid = LoadConfigManager.svrItemConfig.get_item_conf(item["tpid"]);
            if (itemid == null || itemid["conf"] == null)
                return false;
            if (hasnum < item["cnt"]._int)
            {
                return false;
            }
            else
            {
                string itemname = SystemManager.database.GetLanguagePark("itemname", (string)item["tpid"]);
                // Builds a space-separated list such as "Name*2 Other*1 " for the tip.
                itemlistname += itemname + "*" + (string)item["cnt"] + " ";
                
                

            }
        }
        var lvlname = SystemManager.database.GetLanguagePark("levelName", tpid.ToString());
        string tipstr = SystemManager.database.GetLanguagePark("scriptenter", "costitmToLvl");
        tipstr = DebugTrace.Printf(tipstr, new string[] { itemlistname, lvlname });
        UIToolTipManager.Instance.ShowDialogTip(tipstr, () => to_lvl_costitm(lmtp), null, true, "确 定", "取 消");
        return true;
    }

    private void to_lvl_costitm(int lmtp)
    {
        if (lmtp == (int)LevelManager.LevelType.TEAM && !GameDataManager.teamData.selfHasTeam) //是否需要开队伍
        {
            GUIManager.Teampanel.creatTeam();  //创建队伍协议
        }
        to_lvl(); //进入副本
    }

    //暂时屏蔽VIP判断
    //    购买次数
    private bool buy_to_lvl(int tpid, int lmtp, int diff = (int)LevelManager.Difficulty.NORMAL)
    {
        Variant leveldata = LoadConfigManager.svrLevelConfig.get_level_data((uint)tpid);
        int ctpid = tpid;
        if (leveldata.ContainsKey("sharereptpid")) //当前副本是购买副本
        {
            // A level with sharereptpid counts its attempts and purchases against that shared
            // level.
            ctpid = (int)leveldata["sharereptpid"];
        }
        // While attempts remain, no purchase is needed, so entry continues.
        if (GameDataManager.levelData.get_lvl_residue_cnt((uint)ctpid) > 0)
            return false;
        if (!leveldata.ContainsKey("canbuy_enter_lvl_conf"))//表示不可以购买
            return false;
        // Base price for the tip, shown with canbuynum, plus the first consumed item of this
        // difficulty when one exists.
        int yb_num = (int)leveldata["canbuy_enter_lvl_conf"][0]["costyb"];//计算物品的数量
        Variant diffdata = leveldata["diff_lvl"][diff];
        string sname = string.Empty;
        int snum = 0;
        if (diffdata != null && diffdata.ContainsKey("cost") && diffdata["cost"][0].ContainsKey("expenditm"))
        {
            sname = SystemManager.database.GetLanguagePark("itemname", (string)diffdata["cost"][0]["expenditm"][0]["tpid"]);
            snum = (int)diffdata["cost"][0]["expenditm"][0]["cnt"];
        }
        int canbuynum = GameDataManager.levelData.GetCanBuyCnt((uint)ctpid);
        string tipstr = string.Empty;
        // snum stays 0 when the difficulty consumes no item, which selects the tip without an item
        // part.
        if (snum == 0)
        {
            tipstr = SystemManager.database.GetLanguagePark("scriptenter", "viptolvltip");
            tipstr = DebugTrace.Printf(tipstr, new string[] { yb_num.ToString(), canbuynum.ToString() });

        }
        else
        {
            tipstr = SystemManager.database.GetLanguagePark("scriptenter", "viptolvltip_itm");
            tipstr = DebugTrace.Printf(tipstr, new string[] { yb_num.ToString(), sname + "*" + snum, canbuynum.ToString() });
        }

        UIToolTipManager.Instance.ShowDialogTip(tipstr, () => to_lvl_vip(lmtp), null, true, "确 定", "取 消");
        return true;
    }

    private void to_lvl_vip(int lmtp)
    {
        if (lmtp == (int)LevelManager.LevelType.TEAM && !GameDataManager.teamData.selfHasTeam)//需要创建队伍
        {
            GUIManager.Teampanel.creatTeam();
        }
        to_lvl(); //进入副本
    }

   

    private void to_lvl(int costtp = 0)
    {
        // Reads the whole request back from _tmpData, so it reflects the latest ToEnterScript
        // call; costtp is 0 unless to_lvl_costtp passes one.
        GameDataManager.levelData.enter_scritp(_tmpData["ltpid"], _tmpData["npcid"], _tmpData["diff"], false,
            costtp, _tmpData["buy_enter_lvl"], _tmpData["rank"],_tmpData["mapid"]);
    }
}
