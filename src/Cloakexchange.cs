/*
 * Shows the chosen shop entry with a count stepper and sends the exchange. SetConvrtInfo caches
 * the entry, sets the maximum count from what the player holds and resets the count to 1. minus,
 * plus, plusToMax and ExchangeItem move the count within that range. SendMSG then either sends one
 * compose request built by addToCostItem, leaving the rest of the count for later requests, or
 * buys the rebate item in a single call and closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 展示商品兑换物品信息面板
/// </summary>
public class Cloakexchange : MonoBehaviour
{

    //物品名称
    public UILabel name;
    //碎片物品实例
    public GuiBagItem guibagitem;
    //输入购买碎片个数的面板
    public UIInput ItemCnt;
    //描述
    public UILabel Desc;

    /// <summary>
    /// 当前数据缓存
    /// </summary>
    private Cross.Variant _curdata;
    /// <summary>
    /// 当前显示合成的最大次数
    /// </summary>
    private int _curComposeMaxNum = 0;
    /// <summary>
    /// 当前显示合成的次数
    /// </summary>
    private int _curComposeNum = 0;
    /// <summary>
    /// Stacks and amounts to consume, rebuilt for each compose request by addToCostItem.
    /// </summary>
    private List<msg_modcnts> _cost_itmsArr;
    private bool _isCanCompose = false;

    #region 界面和UI信息基础设置

    /// <summary>
    /// 显示这个读取碎片和商城物品信息
    /// </summary>
    /// <param name="data"></param>
    public void SetConvrtInfo(Cross.Variant data)
    {
        _curdata = data;
        string info = string.Empty;
        Cross.Variant conf;
        Cross.Variant compose_conf;
        string p_Name = string.Empty, i_Name = string.Empty,p_col=string.Empty,i_col=string.Empty;
        int tpid = 0;

        if (data.ContainsKey("isCloakConvert") && data["isCloakConvert"])
        {
            // recipeObj is put on the entry by CloakChildShop.SetData, so this branch needs that
            // call to have run on the same entry.
            Cross.Variant coposeconf = data["recipeObj"];
            Cross.Variant itmCosCfg = coposeconf["cost_itm"][0];
            int needid = itmCosCfg["itmid"];
            conf = LoadConfigManager.svrItemConfig.get_item_conf((uint)needid);
            compose_conf = LoadConfigManager.svrItemConfig.get_item_conf(data["itemid"]);
            // If either item has no config, the panel keeps its previous contents and is not
            // shown.
            if (conf == null || compose_conf == null)
            {
                return;
            }
            conf = conf["conf"];
            compose_conf = compose_conf["conf"];
            p_Name = SystemManager.database.GetLanguagePark("itemname",itmCosCfg["itmid"]);
            i_Name = SystemManager.database.GetLanguagePark("itemname", data["itemid"]);

            p_col = UIUtility.GetItemColorbyQual(conf["qual"],false);
            i_col = UIUtility.GetItemColorbyQual(compose_conf["qual"],false);

            tpid = needid;

            //最大出售数量为拥有该物品的数量除以要求材料
            int count = PlayerManager.bagPacks.GetItemCount(tpid);
            // Integer division gives the number of whole composes affordable: 7 owned at 3 each
            // gives 2; with fewer than 3 owned, the 0 is raised to 1 so the stepper still shows 1.
            _curComposeMaxNum = count / itmCosCfg["cnt"];
            if (_curComposeMaxNum == 0)
            {
                _curComposeMaxNum = 1;
            }
            _curComposeNum = 1;
            info = SystemManager.database.GetLanguagePark("compose","cloak_convert_text");
            // Placeholder values go in this order: result color and name, material color and name,
            // material count.
            info = DebugTrace.Printf(info, new string[] { i_col, i_Name, p_col, p_Name, itmCosCfg["cnt"] });
            guibagitem.SetValue(data["itemid"]);
            _setTitleName(i_Name);
            _setNum(_curComposeNum);
            _setDesc(info);
        }
        else if(data.ContainsKey("isLotexptConvert") && data["isLotexptConvert"])
        {
            tpid = data["item_id"];
            info = SystemManager.database.GetLanguagePark("compose", "lotexp_convert_text");
            conf = LoadConfigManager.svrItemConfig.get_item_conf((uint)tpid);
            if (conf == null || conf["conf"] == null)
            {
                return;
            }
            conf = conf["conf"];
            p_Name = SystemManager.database.GetLanguagePark("itemname", tpid.ToString());
            i_col = UIUtility.GetItemColorbyQual(conf["qual"],false);


            // The price is compared with the player's lotexpt balance: 250 held at 100 each gives
            // a maximum of 2.
            int count = PlayerManager.characterInfo.lotexpt;
            _curComposeNum = 1;
            _curComposeMaxNum = count / data["lotexpt"];
            if (_curComposeMaxNum == 0)
            {
                _curComposeMaxNum = 1;
            }
            // The rebate text gets the item color, the item name and the price; the same name
            // becomes the title.
            info = DebugTrace.Printf(info, new string[] { i_col, p_Name, data["lotexpt"] });
            guibagitem.SetValue(tpid);
            _setTitleName(p_Name);
            _setNum(_curComposeNum);
            _setDesc(info);
        }

        // An entry with neither flag still opens the panel, showing the previous contents.
        gameObject.SetActive(true);
    }
    /// <summary>
    /// 标题名称
    /// </summary>
    /// <param name="txt"></param>
    private void _setTitleName(string txt)
    {
        if (name != null)
        {
            name.text = txt;
        }
    }
    /// <summary>
    /// 数量显示
    /// </summary>
    /// <param name="txt"></param>
    private void _setNum(int number)
    {
        if (ItemCnt != null)
        {
            ItemCnt.value = number.ToString();
        }
    }
    /// <summary>
    /// 描述显示
    /// </summary>
    /// <param name="txt"></param>
    private void _setDesc(string txt)
    {
        if (Desc != null)
        {
            Desc.text = txt;
        }
    }
    
    #endregion

    #region 界面按钮控制面板
    /// <summary>
    /// 减少兑换数量
    /// </summary>
    public void minus()
    {
        // The count never drops below 1 here, and plus stops at _curComposeMaxNum.
        if (_curComposeNum > 1)
        {
            _curComposeNum--;
        }
        _setNum(_curComposeNum);
        GameManager.audioManager.PlayAndCacheSoundWithName("jm_ty_1");
    }
    /// <summary>
    /// 增加兑换数量
    /// </summary>
    public void plus()
    {
        if (_curComposeNum < _curComposeMaxNum)
        {
            _curComposeNum++;
        }
        _setNum(_curComposeNum);
        GameManager.audioManager.PlayAndCacheSoundWithName("jm_ty_1");
    }
    /// <summary>
    /// 增加兑换数量到最大
    /// </summary>
    public void plusToMax()
    {
        if (_curComposeNum < _curComposeMaxNum)
        {
            _curComposeNum = _curComposeMaxNum;
        }
        _setNum(_curComposeNum);
        GameManager.audioManager.PlayAndCacheSoundWithName("jm_ty_1");
    }

    /// <summary>
    /// 兑换操作
    /// </summary>
    public void ExchangeItem()
    {
        // Non-numeric text makes Convert.ToInt32 throw. Only the upper bound is applied, so a
        // typed 0 or negative value leads SendMSG to send nothing.
        int v = System.Convert.ToInt32(ItemCnt.value);
        if (v > _curComposeMaxNum)
        {
            v = _curComposeMaxNum;
        }
        _curComposeNum = v;
        _setNum(_curComposeNum);

        SendMSG();
        GameManager.audioManager.PlayAndCacheSoundWithName("jm_ty_1");
    }

    /// <summary>
    /// 发包
    /// </summary>
    public void SendMSG()
    {
        if (_curdata != null)
        {
            if (_curdata.ContainsKey("isCloakConvert") && _curdata["isCloakConvert"])
            {
                if (_curComposeNum >= 1)
                {
                    // One compose request is sent per call, decrementing the remaining count; the
                    // item store sends the next on each success answer.
                    _curComposeNum--;
                    // Storing this recipe as cur_recipe is what lets the check in sendComposeMsg
                    // pass.
                    PlayerManager.bagPacks.cur_recipe = _curdata["recipe"];
                    sendComposeMsg();
                }
            }
            else if (_curdata.ContainsKey("isLotexptConvert") && _curdata["isLotexptConvert"])
            {
                buyLotexpItem(_curdata);
            }
        }
    }

    protected void buyLotexpItem(Cross.Variant data)
    {
        // The whole count is bought in one request, after which the panel closes.
        if (_curComposeNum >= 1)
        {
            int tpid = data["item_id"];
            PlayerManager.bagPacks.BuyItemNormal(0, (uint)tpid, (uint)_curComposeNum, 9, -1);
            Close();
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
        GameManager.audioManager.PlayAndCacheSoundWithName("jm_ty_1");
    }
    #endregion

    #region 带消耗的发包

    /// <summary>
    /// 发送带材料的合成包
    /// </summary>
    public void sendComposeMsg()
    {
        // With no cached entry, the stored recipe is reset to -1 and nothing is sent.
        if (_curdata == null)
        {
            PlayerManager.bagPacks.cur_recipe = -1;
            return;
        }
        Cross.Variant coposeconf = _curdata["recipeObj"];
        //处理合成材料
        addToCostItem(coposeconf["cost_itm"]._arr);
        // The request goes out only when the stored recipe matches this entry's recipe or is -1.
        if (PlayerManager.bagPacks.cur_recipe == (long)_curdata["recipe"]._uint || PlayerManager.bagPacks.cur_recipe == -1)
            GUIManager.ComposePanel.itm_merge(_curdata["recipe"], null, _cost_itmsArr);
    }
    /// <summary>
    /// 算出哪些组哪些消耗物品和消耗数量
    /// </summary>
    /// <param name="arr"></param>
    protected void addToCostItem(List<Cross.Variant> arr)
    {
        // For each cost item, bound stacks are used before unbound ones. Example: needing 5 with
        // bound stacks of 3 and 4 takes 3 from the first and 2 from the second and leaves unbound
        // stacks alone; with one bound stack of 3, it takes 3 and then 2 from unbound stacks.
        int len = arr.Count;
        // A new list each call, so entries from an earlier compose are not carried over.
        _cost_itmsArr = new List<msg_modcnts>();
        for (int i = 0; i < len; i++)
        {
            //============计算消耗品=============
            Cross.Variant itemconf = LoadConfigManager.svrItemConfig.get_item_conf(arr[i]["itmid"]);
            List<BagItem> arrItem = PlayerManager.bagPacks.getItemarrByTpid(arr[i]["itmid"]);
            int costNum = arr[i]["cnt"];
            //绑定的优先消耗
            List<BagItem> arrBindItem = new List<BagItem>();//材料所有绑定物品
            List<BagItem> arrNotBindItem = new List<BagItem>();//材料所有非绑定物品
            for (int j = 0; j < arrItem.Count; j++)
            {
                BagItem item = arrItem[j];
                if (item.info.bnd)
                {
                    arrBindItem.Add(item);
                }
                else
                {
                    arrNotBindItem.Add(item);
                }
            }
            //计算绑定物品消耗信息
            bool hadenough = false;
            for (int j = 0; j < arrBindItem.Count; j++)
            {
                BagItem item = arrBindItem[j];
                if (costNum > item.info.cnt)
                {
                    msg_modcnts t;
                    t = new msg_modcnts();
                    t.cnt = item.info.cnt;
                    t.id = item.info.id;
                    _cost_itmsArr.Add(t);
                    costNum -= (int)item.info.cnt;
                }
                else
                {
                    msg_modcnts t;
                    t = new msg_modcnts();
                    t.cnt = (uint)costNum;
                    t.id = item.info.id;
                    _cost_itmsArr.Add(t);
                    hadenough = true;
                    break;
                }
            }
            // When all stacks together hold less than cnt, every stack found is listed at its full
            // count.
            if (!hadenough)
            {
                for (int j = 0; j < arrNotBindItem.Count; j++)
                {
                    BagItem item = arrNotBindItem[j];
                    if (costNum > item.info.cnt)
                    {
                        msg_modcnts t;
                        t = new msg_modcnts();
                        t.cnt = item.info.cnt;
                        t.id = item.info.id;
                        _cost_itmsArr.Add(t);
                        costNum -= (int)item.info.cnt;
                    }
                    else
                    {
                        msg_modcnts t;
                        t = new msg_modcnts();
                        t.cnt = (uint)costNum;
                        t.id = (uint)item.info.id;
                        _cost_itmsArr.Add(t);
                        break;
                    }
                }
            }
        }
    }

    #endregion

}
