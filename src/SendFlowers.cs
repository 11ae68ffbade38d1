/*
 * Drives a panel for sending flower items to a partner. OpenFlowerPanel fills the popup with the
 * given item ids as quality-coloured, localized names. PopuplistChange maps the selected name back
 * to an id in curTpid, and SetItemCout derives the quantity and cost from the bag and the item
 * config. The add, minus and max handlers change number against the cached price, and OnClickSend
 * submits curTpid, number and the auto-buy flag to the marriage data. The background texture is
 * loaded on enable and released on disable.
 */
using UnityEngine;
using System.Collections.Generic;
public class SendFlowers : MonoBehaviour
{
    public GuiBagItem NeedItem;
    public UILabel LoverName;
    public UILabel CurItemName;
    public UILabel Number;
    public UIToggle Autobuy;
    public UIPopupList PopupList;
    public UITexture bg;
    public UILabel Yb;

    /// <summary>
    /// _autoBuy mirrors the toggle, number is the quantity to send, and price is the per-item yb
    /// cost cached by SetItemCout.
    /// </summary>
    private bool _autoBuy;
    private int number;
    private int price;

    private int curTpid;
    private List<uint> flowers;

    #region 打开鲜花赠送界面
    public void OpenFlowerPanel(List<uint> flowerid, string name)
    {
        // A null list or an empty name makes the call do nothing.
        if (flowerid != null && !string.IsNullOrEmpty(name))
        {
            init();
            SetLoverName(name);
            flowers = flowerid;
            PopupList.items = new List<string>();
            for (int i = 0; i < flowerid.Count; i++)
            {
               string itemcolorstr= UIUtility.GetItemColorbyQual(LoadConfigManager.svrItemConfig.get_item_conf(flowers[i])["conf"]["qual"]._int,false);
               string Goname = itemcolorstr+SystemManager.database.GetLanguagePark("itemname", flowerid[i].ToString());
                // The first entry becomes the selection, so PopuplistChange resolves to
                // flowerid[0]; an empty list keeps the previous selection and curTpid.
                if (i == 0)
                {
                    PopupList.value = Goname;
                }
                PopupList.items.Add(Goname);
            }
            PopuplistChange();
        }
    }
    #endregion

    #region 初始化数据
    private void init()
    {
        // Auto-buy is switched on each time the panel opens, and _autoBuy is read back from the
        // toggle so the two agree.
        Autobuy.value = true;
        gameObject.SetActive(true);
        _autoBuy = Autobuy.value;
        number = 1;
    }
    #endregion

    #region 设置对方名称
    public void SetLoverName(string txt)
    {
        LoverName.text = txt;
    }
    #endregion

    #region 设置自动购买
    public void OnClickAutobuy()
    {
        if (Autobuy != null)
        {
            // The send and max buttons read only _autoBuy, so it has to be synced here from the
            // toggle.
            _autoBuy = Autobuy.value;
        }
    }
    #endregion

    #region 选择道具切换道具显示
    public void PopuplistChange()
    {
        CurItemName.text = PopupList.value;
        // If two ids build the same string, the later one wins; if none matches, curTpid keeps its
        // previous id.
        for (int i = 0; i < flowers.Count;i++ )
        {
            string itemcolorstr = UIUtility.GetItemColorbyQual(LoadConfigManager.svrItemConfig.get_item_conf(flowers[i])["conf"]["qual"]._int, false);
            string Goname = itemcolorstr + SystemManager.database.GetLanguagePark("itemname", flowers[i].ToString());
            // Rebuilds the entry (colour prefix plus localized name) as OpenFlowerPanel does and
            // compares it to the selected value.
            if (PopupList.value == Goname)
            {
                curTpid = (int)flowers[i];
            }
           
        }
        NeedItem.SetValue(curTpid);
        SetItemCout();
    }

    public void SetItemCout()
    {
        int count = PlayerManager.bagPacks.GetItemCount(curTpid);
        // The quantity starts at the owned count, or at 1 when none are owned; for example, 3 in
        // the bag gives 3.
        number = count <= 0 ? 1 : count;
        Number.text =number.ToString();
        Cross.Variant data=LoadConfigManager.svrItemConfig.get_item_conf((uint)curTpid);
        // Items with no yb entry cost 0; with 3 items at 20 each, the label reads the need text
        // followed by 60.
        if (data["conf"].ContainsKey("yb"))
        {
            price =data["conf"]["yb"]._int;
        }
        else
        {
            price=0;
        }
        Yb.text = SystemManager.database.GetLanguagePark("newpanel", "need") + (number * price).ToString() ;
    }
    #endregion

    #region 赠送按钮事件
    public void OnClickSend()
    {
        // Sends the chosen id and quantity, the auto-buy flag and the partner id from the
        // character info.
        GameDataManager.marryData.SendFlowers((uint)curTpid, (uint)number, _autoBuy, PlayerManager.characterInfo.mate_cid);
    }
    #endregion

    #region 增减都会
    public void OnClickAdd()
    {
        // There is no upper bound, and the cost uses the price cached by the last SetItemCout.
        number++;
        Number.text = number.ToString();
        Yb.text = SystemManager.database.GetLanguagePark("newpanel", "need") + (number * price).ToString();
    }

    public void OnClickMinus()
    {
        // Keeps number at 1 or more.
        if (number > 1)
        {
            number--;
            Number.text = number.ToString();
            Yb.text = SystemManager.database.GetLanguagePark("newpanel", "need") + (number * price).ToString();
        }
    }

    public void OnClickMax()
    {
        // With auto-buy, the count is how many the yb balance affords by integer division, for
        // example 250 / 20 gives 12; without it, the count resets to the owned amount.
        if (_autoBuy)
        {
            Cross.Variant data = LoadConfigManager.svrItemConfig.get_item_conf((uint)curTpid);
            if (data["conf"].ContainsKey("yb"))
            {
                number = (int)PlayerManager.characterInfo.yb / data["conf"]["yb"]._int;
                Number.text = number.ToString();
                Yb.text = SystemManager.database.GetLanguagePark("newpanel", "need") + (number * price).ToString();
            }
        }
        else
        {
            SetItemCout();
        }
    }
    #endregion
    #region 关闭界面
    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }
    #endregion

    #region 贴图管理
    public void OnEnable()
    {
        // The texture arrives through a callback, and _setTexture skips a null result so bg keeps
        // its old texture; OnDisable releases the same key.
        LuaHelper.LoadTexture("axbj", _setTexture);
    }
    public void OnDisable()
    {
        LuaHelper.UnloadObject("axbj", false);
    }
    void _setTexture(Texture2D texture)
    {
        if (texture != null)
        {
            bg.mainTexture = texture;
        }
    }
    #endregion
}
