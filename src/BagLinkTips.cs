/*
 * Shows three link buttons and the tooltip each one opens; ids 0, 1 and 2 stand for streng, inlay
 * and soul. CreateChainTile must run first. It parses the server rows into _TipDatas and stores
 * the role and the self flag, and _setData picks each button's sprite by comparing needlvl with
 * the role's level. A click sets index, and HandleChainSystemMouseCallBack asks GetChainTipsText
 * for a marker-delimited string. That string is built from the role's equipment total levels and
 * the item config tiers, and Search_string cuts it into a BagLinkInfo. GetChainTipsText leaves
 * _notopen set, and the callback reads it straight afterwards to choose the locked or the detailed
 * tooltip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Cross;

public class BagLinkTips : MonoBehaviour {


	public GameObject StrengthenTip;
	public GameObject InlayTip;
	public GameObject SoulTip;

    public UISprite StrengthenBg;
    public UISprite InlayBg;
    public UISprite SoulBg;
    /// <summary>
    /// Maps the keys "streng", "inlay" and "soul" to the sprite name _setData chose for that
    /// button. It is replaced on each CreateChainTile, so _setData's Add calls start from an empty
    /// dictionary.
    /// </summary>
    private Dictionary<string, string> IconName = new Dictionary<string, string>(); //图标合集

    /// <summary>
    /// Tooltip titles, looked up with the same 0/1/2 index as the buttons.
    /// </summary>
    private List<string> TitleStrs = new List<string>(new string[]{"强化连锁","镶嵌连锁","附魂连锁"});

	/// <summary>
	/// Rows keep the order of the server array, while clicks look them up by button position. Row i
	/// is therefore the one shown for button i, whatever its id.
	/// </summary>
	private List<BagLinkTipInfo> _TipDatas; // 当前被点击的信息
    /// <summary>
    /// The role shown in the tooltip when _isself is false. CreateChainTile sets it to the
    /// selfPlayer it is given.
    /// </summary>
    private RoleInfo otherinfo;
    /// <summary>
    /// Written by GetChainTipsText on each call and read by HandleChainSystemMouseCallBack right
    /// after that call.
    /// </summary>
    private bool _notopen = false;       // 是否未开启   true 未开启  false 已开启
    private int curlevel;
    private bool _isself = true;
    /// <summary>
    /// Set by the click handlers before the tooltip is built. It selects the _TipDatas row and the
    /// title, and is passed on to ShowBagLinkInfos.
    /// </summary>
    private int index = -1;

    #region LifeCircle
	/// <summary>
	/// All three buttons share OnClickChain, which tells them apart by GameObject name. The objects
	/// must keep the names StrengthenTip, InlayTip and SoulTip.
	/// </summary>
	public void Awake(){
		UIEventListener.Get(StrengthenTip).onClick+=OnClickChain;
		UIEventListener.Get(InlayTip).onClick+=OnClickChain;
		UIEventListener.Get(SoulTip).onClick+=OnClickChain;
	}
    #endregion

    #region Public Method

    /// <summary>
    /// s must be a key added by _setData. The Dictionary indexer throws KeyNotFoundException for
    /// any other key, including before CreateChainTile has run, because IconName starts empty
    /// rather than null.
    /// </summary>
    public string GetIcon(string s)
    {
        if (IconName != null)
        {
            return IconName[s];
        }
        return string.Empty;
    }

    /// <summary>
    /// A null or empty array returns early and keeps the previous rows, role and icons. Each row
    /// must carry id, name, needlvl, tipswidth and icon fields.
    /// </summary>
    public void CreateChainTile(Cross.Variant tileDataArray,RoleInfo selfPlayer,bool isself)
    {
        if (tileDataArray == null || tileDataArray.Count == 0)
        {
            return;
        }
        otherinfo = new RoleInfo();
        _TipDatas = new List<BagLinkTipInfo>();
        // A fresh dictionary lets _setData add the three keys again without a duplicate-key
        // exception from an earlier call.
        IconName = new Dictionary<string, string>();
        for (int i = 0; i < tileDataArray.Count; i++)
        {
            BagLinkTipInfo _TipData = new BagLinkTipInfo();
            var _data = tileDataArray[i];
            _TipData.id = _data["id"]._int;
            _TipData.name = _data["name"]._str;
            _TipData.needlvl = _data["needlvl"]._int;
            _TipData.tipswidth = _data["tipswidth"]._int;
            _TipData.icon = _data["icon"]._str;

            _TipDatas.Add(_TipData);
        }
        otherinfo = selfPlayer;
        _isself = isself;
        _setData(_TipDatas, selfPlayer);
    }

    #endregion

    #region Private Method

    /// <summary>
    /// For each row, id 0, 1 or 2 picks the button, and rows with any other id are ignored. When
    /// needlvl is above the role's level, a fixed grey sprite replaces the row's icon. Example:
    /// needlvl 40 with level 35 gives "streng_grey", while level 40 gives the row's icon. Two rows
    /// with the same id make the second Add throw ArgumentException.
    /// </summary>
    private void _setData(List<BagLinkTipInfo> data, RoleInfo selfPlayer)
    {
        if (data == null || data.Count == 0)
        {
            return;
        }
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].id == 0)
            {
                if (data[i].needlvl > selfPlayer.level)
                {
                    StrengthenBg.spriteName = "streng_grey";
                }
                else
                {
                    StrengthenBg.spriteName = data[i].icon;

                }
                IconName.Add("streng", StrengthenBg.spriteName);
            }
            else if (data[i].id == 1)
            {
                if (data[i].needlvl > selfPlayer.level)
                {
                    InlayBg.spriteName = "inlay_grey";
                }
                else
                {
                    InlayBg.spriteName = data[i].icon;
                }
                IconName.Add("inlay", InlayBg.spriteName);
            }
            else if (data[i].id == 2)
            {
                if (data[i].needlvl > selfPlayer.level)
                {
                    SoulBg.spriteName = "soul_grey";
                }
                else
                {
                    SoulBg.spriteName = data[i].icon;

                }
                IconName.Add("soul", SoulBg.spriteName);
            }
        }
    }
    #endregion
    #region CallBack
    /// <summary>
    /// These three entry points pass no role, so the tooltip always uses
    /// PlayerManager.characterInfo whatever _isself holds. _TipDatas needs at least index+1 rows.
    /// </summary>
    public void OnClickChainStrengthen()
    {
        index = 0;
        if (_TipDatas == null || _TipDatas.Count == 0)
        {
            return;
        }
		HandleChainSystemMouseCallBack(_TipDatas[index]);
    }

    /// <summary>
    /// Same as OnClickChainStrengthen, for the second row.
    /// </summary>
    public void OnClickChainInlay()
    {
        index = 1;
        if (_TipDatas == null || _TipDatas.Count == 0)
        {
            return;
        }
		HandleChainSystemMouseCallBack(_TipDatas[index]);
    }

    /// <summary>
    /// Same as OnClickChainStrengthen, for the third row.
    /// </summary>
    public void OnClickChainSoul()
    {
        index = 2;
        if (_TipDatas == null || _TipDatas.Count == 0)
        {
            return;
        }
		HandleChainSystemMouseCallBack(_TipDatas[index]);
    }

	/// <summary>
	/// Maps the clicked object's name to index 0, 1 or 2. When the tip belongs to another role,
	/// otherinfo is passed so the tooltip reflects that role's totals.
	/// </summary>
	public void OnClickChain(GameObject go){
		index = -1;
		switch (go.name) {
		case "StrengthenTip":
			index = 0;
			break;
		case "InlayTip":
			index = 1;
			break;
		case "SoulTip":
			index = 2;
			break;
		default:
			break;
		}
		if (_TipDatas == null || _TipDatas.Count == 0) {
			return;
		}
		if (_isself)
        {
            HandleChainSystemMouseCallBack(_TipDatas[index]);
        }
        else
        {
            HandleChainSystemMouseCallBack(_TipDatas[index], otherinfo);
        }
	}

	/// <summary>
	/// A null role falls back to the local player. Empty tip text, which GetChainTipsText returns
	/// for missing data, role or config, shows nothing.
	/// </summary>
	private void HandleChainSystemMouseCallBack(BagLinkTipInfo tile,RoleInfo _roleinfo = null)
    {
        if (tile == null)
        {
            return;
        }
        if(_roleinfo==null){
            _roleinfo = PlayerManager.characterInfo;
        }
        // With isSelf true the result is either the locked text or the marker form that
        // Search_string expects.
        string tipText = GetChainTipsText(_roleinfo, tile, false,true);
        if (tipText == string.Empty)
        {
            return;
        }
        // Locked case: the raw locked text is shown and no BagLinkInfo is built.
        if (_notopen)
        {
            UIToolTipManager.Instance.ShowBagLinkInfos(index,
                                                      TitleStrs[index],
                                                      null,
                                                      true,
                                                      tile.needlvl,
                                                      tipText);
        }
        else
        {
            // Cuts the marker string into four parts. Example: "cur12curAttAnext20nextAttBend"
            // yields curlevel "12", curAtt "A", nextlevel "20" and nextAtt "B".
            BagLinkInfo _bagInfo = new BagLinkInfo();
            _bagInfo.curlevel = Search_string(tipText, "cur", "curAtt");
            _bagInfo.curAtt = Search_string(tipText, "curAtt", "next");
            _bagInfo.nextlevel = Search_string(tipText, "next", "nextAtt");
            _bagInfo.nextAtt = Search_string(tipText, "nextAtt","end");
            UIToolTipManager.Instance.ShowBagLinkInfos(index,
                                                      TitleStrs[index],
                                                       _bagInfo,
                                                      true,
                                                      tile.needlvl,
                                                      string.Empty);
        }
    }

    //更改显示
    private string Search_string(string s,string s1,string s2)
    {
        // Returns the text between the first s1 and the next s2 after it. When either one is
        // missing, the whole input comes back unchanged. Example: for "cur12curAtt…" with s1 "cur"
        // and s2 "curAtt", "cur" is at 0, so fromindex is 3; "curAtt" is found at 5, and the
        // result is "12".
        int fromindex = s.IndexOf(s1, 0)+s1.Length;
        int toindex = s.IndexOf(s2, fromindex);
        if (s.IndexOf(s1, 0) == -1 || toindex == -1)
        {
            return s;
        }
        else{
            string str = s.Substring(fromindex, toindex - fromindex);
            return str;
        }
    }

    /// <summary>
    /// Returns one of four things. It returns empty when the data, role or config is missing, and
    /// the locked text when the role's level is below needlvl. At the top tier it returns
    /// "cur&lt;total&gt;curAtt&lt;current attributes&gt;next&lt;empty&gt;nextAtt&lt;congratulations
    /// title&gt;end". Otherwise, for self, it returns "cur&lt;total&gt;curAtt&lt;current
    /// attributes&gt;next&lt;next tier min&gt;nextAtt&lt;next attributes&gt;end", and for other
    /// roles a plain current-tier text.
    /// </summary>
    private string GetChainTipsText(RoleInfo selfplayer, BagLinkTipInfo tiledata, bool hasTitle,bool isSelf)
    {
        if (tiledata == null || tiledata.name == null)
        {
            return string.Empty;
        }
        if (selfplayer == null)
        {
            return string.Empty;
        }
        SvrItemsConfig itemconf = LoadConfigManager.svrItemConfig;
        if (itemconf == null)
        {
            return string.Empty;
        }
        string iconText = string.Empty;//图标
        // Reset before the level check. The earlier empty returns leave it untouched, but the
        // caller stops on empty text and never reads it then.
        _notopen = false;
        if (selfplayer.level < tiledata.needlvl)
        {
            if (tiledata.name == "streng")
            {
                iconText = SystemManager.database.GetLanguagePark("qianghua", "1");
            }
            else if (tiledata.name == "inlay")
            {
                iconText = SystemManager.database.GetLanguagePark("xiangqian", "1");
            }
            else if (tiledata.name == "soul")
            {
                iconText = SystemManager.database.GetLanguagePark("fushu", "1");
            }
            // The locked text takes needlvl as its argument. For example, needlvl 30 is filled
            // into the entry chosen by the name.
            iconText = DebugTrace.Printf(iconText, tiledata.needlvl.ToString());
            _notopen = true;
            return iconText;
        }
        _notopen = false;

        string hasList = string.Empty;
        string titleText = string.Empty;
        string currentLvText = string.Empty;
        string currentTitleCur = string.Empty;
        string currentAttText = string.Empty;
        string hasCurLevelText = string.Empty;
        string nextLevelText = string.Empty;
        string goalDesText = string.Empty;
        string nextattText = string.Empty; // 下一级属性text
        // Localised name of this chain type, looked up with the key "tips_type_" plus the row
        // name. It is used in every title and description below.
        string typeName = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_type_" + tiledata.name);
        if (hasTitle)
        {
            titleText = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_hastitle");
            titleText = DebugTrace.Printf(titleText, typeName, typeName);
        }
        else
        {
            titleText = string.Empty;
        }

        Cross.Variant currentSvrData = null;
        // A null result means there is no tier after the role's current one; the else branch
        // handles that top-tier case.
        Cross.Variant serverConfg = getChainServerConfig(selfplayer, tiledata.name); // 当前的符合线下一级的配置信息
        if (serverConfg != null)
        {
            goalDesText = getChainGoalDesc(tiledata.name, typeName, selfplayer, serverConfg);

            nextattText = getChainAttributeString(serverConfg); // 生成属性字符串 根据当前的符合线下一级的配置信息 方法的入口
            if (tiledata.name == "streng")
            {
                // hasCurLevelText is the next tier's "min" total, which becomes the "next" field.
                // currentLvText is the role's matching total, such as eqp_flvl_total_lvl for
                // streng.
                hasCurLevelText = serverConfg["min"]._str;
                currentLvText = selfplayer.eqp_flvl_total_lvl.ToString();
            }
            else if (tiledata.name == "inlay")
            {
                hasCurLevelText = serverConfg["min"]._str;
                currentLvText = selfplayer.eqp_stone_total_lvl.ToString();
            }
            else if (tiledata.name == "soul")
            {
                hasCurLevelText = serverConfg["min"]._str;
                currentLvText = selfplayer.eqp_fh_total_lvl.ToString();
            }
        }
        else
        { // 达到上限

            if (tiledata.name == "streng")
            {
                // At the top tier, the current tier's attributes are shown in the current slot.
                currentSvrData = itemconf.get_eqp_flvl_total_lvl_conf((int)selfplayer.eqp_flvl_total_lvl);
                currentLvText = selfplayer.eqp_flvl_total_lvl.ToString();
            }
            else if (tiledata.name == "inlay")
            {
                currentSvrData = itemconf.get_eqp_stone_total_lvl_conf((int)selfplayer.eqp_stone_total_lvl);
                currentLvText = selfplayer.eqp_stone_total_lvl.ToString();
            }
            else if (tiledata.name == "soul")
            {
                currentSvrData = itemconf.get_eqp_fh_total_lvl_conf((int)selfplayer.eqp_fh_total_lvl);
                currentLvText = selfplayer.eqp_fh_total_lvl.ToString();
            }
            hasCurLevelText = string.Empty;
            titleText = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_congratulation");
            titleText = DebugTrace.Printf(titleText, typeName);

            nextattText = getChainAttributeString(currentSvrData);

            // The "next" field stays empty and the congratulations title takes the place of the
            // next-tier attributes.
            hasList = "cur"+currentLvText+"curAtt" + nextattText+"next" + hasCurLevelText+"nextAtt"+ titleText+"end";
            return hasList;

        }

        // The current tier can be null or have no id below the first tier. The current title and
        // attribute text then stay empty.
        Cross.Variant currentConfg = getChainCurrentServerConfig(itemconf, selfplayer, tiledata.name); // 获取当前的属性信息
        if (currentConfg != null && currentConfg["id"] != null)
        {
            currentTitleCur = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_cur_att");
            // The tier id is turned into words by NumberToChar before it is filled into the
            // current-attribute title.
            currentTitleCur = DebugTrace.Printf(currentTitleCur, typeName, NumberToChar(currentConfg["id"]._int));
            currentAttText = getChainAttributeString(currentConfg); // 生成属性字符串 根据当前的符合线信息
            
        }
        if (isSelf)
        {
            //自己
            hasList = "cur" + currentLvText + "curAtt" + currentAttText + "next" + hasCurLevelText + "nextAtt" + nextattText + "end";
        }
        else
        {//其他人
            // Another role's text has no markers. When that role has no current tier, the
            // "tips_nochain_add" text is shown instead.
            hasList = currentTitleCur + currentAttText;//下一级别没有
            if (hasList == string.Empty)
            {
                hasList = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_nochain_add");
                hasList = DebugTrace.Printf(hasList, typeName );
            }
        }

        return hasList;
    }

    /// <summary>
    /// Looks up the tier config for the role's total of the given type. An unknown type returns
    /// null.
    /// </summary>
    private Cross.Variant getChainCurrentServerConfig(SvrItemsConfig svrItemConf, RoleInfo selfplayer, string type)
    {
        Cross.Variant serverConfg = null;
        if (type == "streng")
        {
            serverConfg = svrItemConf.get_eqp_flvl_total_lvl_conf((int)selfplayer.eqp_flvl_total_lvl);
        }
        else if (type == "inlay")
        {
            serverConfg = svrItemConf.get_eqp_stone_total_lvl_conf((int)selfplayer.eqp_stone_total_lvl);
        }
        else if (type == "soul")
        {
            serverConfg = svrItemConf.get_eqp_fh_total_lvl_conf((int)selfplayer.eqp_fh_total_lvl);
        }
        return serverConfg;
    }

    // 获取服务器所配置的信息
    private Cross.Variant getChainServerConfig(RoleInfo selfplayer, string type)
    {
        // Finds the tier after the role's current one. It looks up the current tier by total
        // level, then requests id+1, or id 1 when there is no current tier. Example: a total that
        // maps to tier id 3 requests get_next_…_conf(4). A null role falls back to the local
        // player.
        Cross.Variant currentServerConfg = null;
        Cross.Variant nextServerConfg = null;

        if (selfplayer == null)
        {
            selfplayer = PlayerManager.characterInfo;
        }
        // Not null-checked here; GetChainTipsText checks the same config before calling.
        SvrItemsConfig svrItemConf = LoadConfigManager.svrItemConfig;
        if (type == "streng")// 强化连锁
        {
            currentServerConfg = svrItemConf.get_eqp_flvl_total_lvl_conf((int)selfplayer.eqp_flvl_total_lvl);
            if (currentServerConfg == null || currentServerConfg["id"] == null)
            {
                nextServerConfg = svrItemConf.get_next_eqp_flvl_total_lvl_conf(1);
            }
            else
            {
                nextServerConfg = svrItemConf.get_next_eqp_flvl_total_lvl_conf(currentServerConfg["id"]._int + 1);
            }
        }
        else if (type == "inlay") // 镶嵌连锁
        {
            currentServerConfg = svrItemConf.get_eqp_stone_total_lvl_conf((int)selfplayer.eqp_stone_total_lvl);
            if (currentServerConfg == null || currentServerConfg["id"] == null)
            {
                nextServerConfg = svrItemConf.get_next_eqp_stone_total_lvl_conf(1);
            }
            else
            {
                nextServerConfg = svrItemConf.get_next_eqp_stone_total_lvl_conf(currentServerConfg["id"]._int + 1);
            }
        }
        else if (type == "soul")// 附魂连锁
        {
            currentServerConfg = svrItemConf.get_eqp_fh_total_lvl_conf((int)selfplayer.eqp_fh_total_lvl);
            if (currentServerConfg == null || currentServerConfg["id"] == null)
            {
                nextServerConfg = svrItemConf.get_next_eqp_fh_total_lvl_conf(1);
            }
            else
            {
                nextServerConfg = svrItemConf.get_next_eqp_fh_total_lvl_conf(currentServerConfg["id"]._int + 1);
            }
        }

        return nextServerConfg;
    }

    /// <summary>
    /// Joins two formatted texts. The first takes the next tier's id in words. The second takes
    /// typeName, the tier's "min", the role's current total and "min" again. Example: tier id 4
    /// with min 60 and current total 52 fills in NumberToChar(4), then typeName, "60", "52", "60".
    /// </summary>
    private string getChainGoalDesc(string type, string typeName, RoleInfo selfPlayer, Cross.Variant serverConf)
    {
        if (type == null || typeName == null || selfPlayer == null || serverConf == null)
        {
            return string.Empty;
        }

        uint id = 0;//阶数
        string number = string.Empty ;//数字
        string goalDesText = string.Empty; // 最终的text
        string title = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_desc_cur"); // 现在已达到
        string goal = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_desc_reach");
        uint goallvl = 0;//阶数
        uint currentlvl = 0;//等级

        //获取阶数
        if (type == "streng")
        {
            currentlvl = selfPlayer.eqp_flvl_total_lvl;
            goallvl = serverConf["min"]._uint;
        }
        else if (type == "inlay")
        {
            currentlvl = selfPlayer.eqp_stone_total_lvl;
            goallvl = serverConf["min"]._uint;
        }
        else if (type == "soul")
        {
            currentlvl = selfPlayer.eqp_fh_total_lvl;
            goallvl = serverConf["min"]._uint;
        }

        id = serverConf["id"]._uint; // 拿到名次
        number = NumberToChar((int)id);
        goalDesText = DebugTrace.Printf(title, number) + DebugTrace.Printf(goal, typeName, goallvl.ToString(), currentlvl.ToString(), goallvl.ToString());
        return goalDesText;
    }

    /// <summary>
    /// Builds a number from the entries tips_level_0 to tips_level_10. For 0–10 it is the entry
    /// itself, so 7 gives entry 7. For 11–19 it is entry 10 then the units entry, so 15 gives 10+5.
    /// For a multiple of ten it is the tens entry then entry 10, so 20 gives 2+10. Otherwise it is
    /// tens, 10 and units, so 23 gives 2+10+3. Negative input returns empty, and num/10 must stay
    /// within the list, which covers 0 to 109.
    /// </summary>
    public string NumberToChar(int num)
    {
        if (num < 0)
        {
            return string.Empty;
        }
        string szResult = string.Empty;
        List<string> levelList = new List<string>();
        // The eleven entries are fetched again on every call.
        for (int i = 0; i < 11; i++)
        {
            levelList.Add(SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_level_" + i));
        }
        if (num <= 10)
            szResult = levelList[num];
        else
            if (num < 20 && num > 0)
                szResult = levelList[10] + levelList[num % 10];
            else
                if (num % 10 == 0)
                    szResult = levelList[num / 10] + levelList[10];
                else
                    szResult = levelList[num / 10] + levelList[10] + levelList[num % 10];
        return szResult;

    }

    // 生成属性字符串
    private string[] cacheorderStr;

    /// <summary>
    /// Lists the attributes of servConf["att"][0] in the order given by the "chain_att_order"
    /// config, one line per attribute, each formatted with its base_attr_name text and "+value".
    /// Example: order "a,b" with only b present gives just b's line. The order list is read once
    /// and cached in cacheorderStr for later calls.
    /// </summary>
    private string getChainAttributeString(Cross.Variant servConf)
    {
        string szResult = string.Empty;
        if (servConf == null)
        {
            return string.Empty;
        }
        if (cacheorderStr == null)
        {
            cacheorderStr = LoadConfigManager.clientGeneralConfig.GetCommonConf("chain_att_order")._str.split(",");
        }

        string attStr = string.Empty;
        for (int i = 0; i < cacheorderStr.Length; i++)
        {
            attStr = cacheorderStr[i];
            // Only the first element of "att" is consulted, and keys missing from it are skipped.
            if (servConf["att"][0].ContainsKey(attStr))
            {
                string langStr = SystemManager.database.GetLanguagePark("base_attr_name", attStr);
                string attText = DebugTrace.Printf(langStr, "+" + (string)servConf["att"][0][attStr]);
                szResult = szResult + attText + "\n";
            }
        }
        return szResult;
    }
    #endregion  
}

/// <summary>
/// The default id of -999 matches none of the ids 0, 1 and 2 that _setData handles.
/// </summary>
public class BagLinkTipInfo{
	public int id =-999;
	public string name = string.Empty;
	public int needlvl =-999;
	public int tipswidth;
	public string icon = string.Empty;
	public BagLinkTipInfo(){
	}
}

/// <summary>
/// Holds the four slices cut from the marker string, which are passed to ShowBagLinkInfos.
/// </summary>
public class BagLinkInfo{
	public string curlevel;
	public string curAtt;
	public string nextlevel;
	public string nextAtt;
	public string curtitle;
}
