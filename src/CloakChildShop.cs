/*
 * Fills one shop row from a config entry and handles its buy click. SetData reads the item id and
 * shows the name in its quality color. It switches the row into cloak-compose or rebate-exchange
 * layout according to flags that CloakConvert.initShopData writes onto the entry, and stores the
 * looked-up recipe on the entry as recipeObj. onMouseClkBuy later reads the same cached entry: a
 * cloak entry goes through cloarConvert's chapter and material checks, while a rebate entry goes
 * straight to an exchange panel; both end in Cloakexchange.SetConvrtInfo.
 */
using UnityEngine;

/// <summary>
/// 斗篷转化子类
/// </summary>
public class CloakChildShop : MonoBehaviour
{
    //物品名称
    public UILabel ItemName;
    //购买所需条件（不够的话显示红色）
    public UILabel NeeditemCnt;
    public UILabel NeedLevel;
    public GuiBagItem guibagitem;

    //BUG-11121端游我们这里的特殊处理，涉及到几个控件显示位置的问题
    public GameObject  Cloakpage;
    public GameObject  Lottypage;
    public UILabel  LottyNum;

    /// <summary>
    /// 当前数据缓存
    /// </summary>
    private Cross.Variant _curdata;
    public UILabel ItemNum;
    private bool _isComposeCallBack = false;

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="_data"></param>
    public void SetData(Cross.Variant _data)
    {
        _curdata = _data;
        Cross.Variant conf;

        // The id is taken from itemid first, then tpid, then item_id; an entry with none of these
        // keys shows item 0.
        uint tpid = 0;
        if (_data.ContainsKey("itemid"))
        {
            tpid = _data["itemid"];
        }
        else if (_data.ContainsKey("tpid"))
        {
            tpid = _data["tpid"];
        }
        else if (_data.ContainsKey("item_id"))
        {
            tpid = _data["item_id"];
        }
        guibagitem.SetValue((int)tpid);
        //斗篷转换
        conf = LoadConfigManager.svrItemConfig.get_item_conf(tpid);
        Cross.Variant sotreConf = conf["conf"];

        string info = string.Empty;
        string col = "[ffffff]";
        // The quality color tag replaces the white default and is put in front of the localized
        // item name.
        col = UIUtility.GetItemColorbyQual(sotreConf["qual"], false);
        setItemName(col + SystemManager.database.GetLanguagePark("itemname", sotreConf["id"]));

        if (_data.ContainsKey("isCloakConvert") && _data["isCloakConvert"])
        {
            CloakModel();
            // The recipe is cached on the entry as recipeObj so cloarConvert and
            // Cloakexchange.SetConvrtInfo can reuse it; when no recipe is found the count labels
            // keep whatever text the row showed before.
            Cross.Variant coposeconf = LoadConfigManager.svrItemConfig.getComposeItemData(_data["recipe"]);
            _data["recipeObj"] = new Cross.Variant();
            _data["recipeObj"] = coposeconf;
            if (coposeconf != null)
            {
                // Only the first cost item of the recipe is shown. Example: cnt 10 with 4 owned
                // shows 4 owned and a red 10; with 12 owned the 10 turns green.
                Cross.Variant itmCosCfg = coposeconf["cost_itm"][0];
                int ownedCnt = PlayerManager.bagPacks.GetItemCount(itmCosCfg["itmid"]);
                setItemNum((ownedCnt).ToString());
                if (itmCosCfg["cnt"] > ownedCnt)
                {
                    setNeeditemCnt("[FF0000]" + itmCosCfg["cnt"]._str);
                }
                else
                {
                    setNeeditemCnt("[00FF00]" + itmCosCfg["cnt"]._str);
                }
            }
        }

        //设置最后显示的文本
        if (_data.ContainsKey("chater"))
        {
            info = SystemManager.database.GetLanguagePark("cloak", "need_town_lvl_" + _data["chater"]._str);
            if (_data.ContainsKey("lvlmisComplete")&& _data["lvlmisComplete"])
            {
                setNeedLevel("[2c7400]" + info);
            }
            else
            {
                setNeedLevel("[FF0000]" + info);
            }
        }
        else if (_data.ContainsKey("isLotexptConvert") && _data["isLotexptConvert"])
        {
            // Rebate rows switch to the rebate layout and show the lotexpt price from the entry.
            LottyModel();
            int datatype = PlayerManager.characterInfo.lotexpt;
            setLottyNum(_data["lotexpt"]);
        }
    }

    /// <summary>
    /// 设置物品名
    /// </summary>
    /// <param name="txt"></param>
    private void setItemName(string txt)
    {
        if (ItemName != null)
        {
            ItemName.text = txt;
        }
    }

    /// <summary>
    /// 设置购买需要物品的数量
    /// </summary>
    /// <param name="txt"></param>
    private void setNeeditemCnt(string number)
    {
        if (NeeditemCnt != null)
        {
            NeeditemCnt.text = number;
        }
    }

    /// <summary>
    /// 设置购买所需要的等级
    /// </summary>
    /// <param name="txt"></param>
    private void setNeedLevel(string txt)
    {
        if (NeedLevel != null)
        {
            NeedLevel.text = txt;
        }
    }

    /// <summary>
    /// 设置物品拥有数量
    /// </summary>
    /// <param name="txt"></param>
    private void setItemNum(string txt)
    {
        if (ItemNum != null)
        {
            ItemNum.text = txt;
        }
    }
    /// <summary>
    /// 给itme对应的格子赋值
    /// </summary>
    /// <param name="id"></param>
    private void setItem(int id)
    {
        if (guibagitem != null)
        {
            guibagitem.SetValue(id);
        }
    }
    /// <summary>
    /// 显示酒币兑换的数量
    /// </summary>
    private void setLottyNum(int number)
    {
        if(LottyNum!=null)
        {
            LottyNum.text = number.ToString();
        }
    }
    /// <summary>
    /// 调整为斗篷模式
    /// </summary>
    private void CloakModel()
    {
        // Each mode sets its own icon offset, shows its own page object and hides the other, so
        // calling one fully replaces the other's layout.
        guibagitem.transform.localPosition = new Vector3(-69f, -12.2f, 0f);
        Cloakpage.SetActive(true);
        Lottypage.SetActive(false);
    }
    /// <summary>
    /// 调整为酒券兑换模式
    /// </summary>
    private void LottyModel()
    {
        guibagitem.transform.localPosition = new Vector3(-1.5f, -1.4f, 0f);
        Cloakpage.SetActive(false);
        Lottypage.SetActive(true);
    }
    /// <summary>
    /// 鼠标点击购买按钮回调方法
    /// </summary>
    public void onMouseClkBuy()
    {
        // Without a prior SetData there is nothing to act on, and no click sound plays.
        if (_curdata == null)
        {
            return;
        }

        if (_curdata.ContainsKey("isCloakConvert") && _curdata["isCloakConvert"])
        {
            cloarConvert(_curdata);
        }
        else if(_curdata.ContainsKey("isLotexptConvert") && _curdata["isLotexptConvert"])
        {
            _buyItemBack();
        }
        // The click sound plays whenever an entry is cached, even if neither flag is set.
        GameManager.audioManager.PlayAndCacheSoundWithName("jm_ty_1");
    }
    /// <summary>
    /// 显示购买数量面板
    /// </summary>
    public void _buyItemBack()
    {
        if (_curdata == null)
        {
            return;
        }

        // CloakConvertPanel is checked first, so when both panels are active its exchange panel
        // gets the entry.
        if (GUIManager.CloakConvertPanel.gameObject.activeSelf)
        {
            GUIManager.CloakConvertPanel.exchangePanel.SetConvrtInfo(_curdata);
        }
        else if (GUIManager.LotteryPanel.gameObject.activeSelf)
        {
            GUIManager.LotteryPanel.exchangePanel.SetConvrtInfo(_curdata);
        }
    }
    /// <summary>
    /// 斗篷合成
    /// </summary>
    protected void cloarConvert(Cross.Variant data)
    {
        if (data == null)
        {
            return;
        }
        // Entries that SetData did not treat as cloak composes have no recipeObj and stop here.
        if (!data.ContainsKey("recipeObj"))
        {
            return;
        }

        string info;
        // BUG-17932/17508  也可能是副本得到的斗篷碎片，不需要判断时机地址是否满足条件
        if (data.ContainsKey("lvlmisComplete") && !data["lvlmisComplete"] && data.ContainsKey("chater"))
        {
            info = SystemManager.database.GetLanguagePark("cloak", ("waring_text_" + data["chater"]._str));
            UIToolTipManager.Instance.ShowDialogTip(info, () =>
            {
                GUIManager.pad_CopyMap.ShowPad(true);
            }, null, true, "确 定", "取 消");
            return;
        }

        Cross.Variant data1 = data["recipeObj"];
        if (data1 == null)
        {
            return;
        }
        // Only the first cost item is checked, matching what SetData displays; its colored name
        // fills the shortage warning.
        Cross.Variant item1 = data1["cost_itm"][0];

        int numItem1 = item1["itmid"];
        int count1 = PlayerManager.bagPacks.GetItemCount(numItem1);

        string itemname1 = SystemManager.database.GetLanguagePark("itemname", numItem1.ToString());

        Cross.Variant conf1 = LoadConfigManager.svrItemConfig.get_item_conf(item1["itmid"]);
        string col = UIUtility.GetItemColorbyQual(conf1["conf"]["qual"], false);
        //对应物品数量没有道具了
        if (count1 < item1["cnt"])
        {
            info = SystemManager.database.GetLanguagePark("compose", "cloak_conver_twaring_text");
            info = DebugTrace.Printf(info, new string[] {col, itemname1});
            UIToolTipManager.Instance.ShowDialogTip(info, () =>
            {
                GUIManager.pad_CopyMap.ShowPad(true);
            }, null, true, "确 定", "取 消");
            return;
        }

        // The exchange panel is filled only while hidden, so clicking another row while it is open
        // leaves the current entry in place.
        if (!GUIManager.CloakConvertPanel.exchangePanel.gameObject.activeSelf)
        {
            GUIManager.CloakConvertPanel.exchangePanel.SetConvrtInfo(data);
        }

    }
}
