// The game's missing tooltip manager: a pop tip label and an OK/cancel system tip dialog under the UI root.
using System;
using UnityEngine;

public class UIToolTipManager : MonoBehaviour
{
    public static UIToolTipManager Instance;
    UILabel popTip;
    GameObject systemTip;
    UILabel systemTipText;
    GameObject itemTip;
    UILabel itemTipName;

    void Awake() { Instance = this; }

    ToolTeamTip toolTeamTip;
    public ToolTeamTip ToolTeamTip { get { if (toolTeamTip == null) toolTeamTip = Child(gameObject, "ToolTeamTip").AddComponent<ToolTeamTip>(); return toolTeamTip; } }

    GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public void ShowPopTipMessage(string msg, PopTipMsgType type)
    {
        if (popTip == null) popTip = Child(gameObject, "PopTip").AddComponent<UILabel>();
        popTip.text = msg;
        popTip.gameObject.SetActive(true);
        CancelInvoke("HidePopTip");
        Invoke("HidePopTip", 2f);
    }

    void HidePopTip() { popTip.gameObject.SetActive(false); }

    public void ShowPopTipMessage(string msg, PopTipMsgType type, int delay, bool isTop) { ShowPopTipMessage(msg, type); }

    // The death dialog: who killed the player; respawn here or go back to the city.
    public void ShowDeathTip(string killer, Action onRespawn, Action onBack)
    {
        ShowDialogTip(DebugTrace.Printf(SystemManager.database.GetLanguagePark("deathtip", "msg"), killer), onRespawn, onBack, true,
            SystemManager.database.GetLanguagePark("deathtip", "respawn"), SystemManager.database.GetLanguagePark("deathtip", "back"));
    }

    public void ShowSystemTip(string msg, Action onOk, Action onCancel, string okText, string cancelText)
    {
        if (systemTip == null)
        {
            systemTip = Child(gameObject, "SystemTip");
            systemTipText = Child(systemTip, "Text").AddComponent<UILabel>();
            Child(Child(systemTip, "OK"), "Label").AddComponent<UILabel>();
            Child(Child(systemTip, "Cancel"), "Label").AddComponent<UILabel>();
        }
        systemTipText.text = msg;
        SetButton("OK", okText, onOk);
        SetButton("Cancel", cancelText, onCancel);
        systemTip.SetActive(true);
    }

    // A confirm dialog; hasCancel shows its Cancel button, the texts default to Yes/No.
    public void ShowDialogTip(string msg, Action onOk, Action onCancel = null, bool hasCancel = true, string okText = null, string cancelText = null)
    {
        ShowSystemTip(msg, onOk, onCancel, okText ?? SystemManager.database.GetLanguagePark("systembox", "btnyes"), cancelText ?? SystemManager.database.GetLanguagePark("systembox", "btnno"));
        systemTip.transform.Find("Cancel").gameObject.SetActive(hasCancel);
    }

    // The shop's buy confirmation: the item's name (its config's, else its text), count and price (its config's "gold" when usegold, else "yb", per item);
    // OK refuses when the player holds too little, else buys, and the server's answer runs the shop's buyCallback.
    public void ShowShopSecondPad(bool isShow, TempShop shop)
    {
        if (!isShow) { if (systemTip != null) systemTip.SetActive(false); return; }
        uint cnt = Math.Max(shop.cnt, 1u);
        string cur = shop.usegold ? "gold" : "yb";
        Cross.Variant conf = LoadConfigManager.svrItemConfig.get_item_conf(shop.tpid)?["conf"];
        uint price = (conf != null && conf.ContainsKey(cur) ? conf[cur]._uint : 0) * cnt;
        string name = conf != null && conf.ContainsKey("itemname") ? conf["itemname"]._str : SystemManager.database.GetLanguagePark("itemname", shop.tpid.ToString());
        ShowDialogTip(DebugTrace.Printf(SystemManager.database.GetLanguagePark("shopbuy", "buy"), name, cnt,
            DebugTrace.Printf(SystemManager.database.GetLanguagePark("shopbuy", cur), price)), () =>
        {
            if (price > (shop.usegold ? PlayerManager.characterInfo.gold : PlayerManager.characterInfo.yb))
            {
                ShowPopTipMessage(SystemManager.database.GetLanguagePark("shopbuy", "no" + cur), PopTipMsgType.SYSMSG_TYPE_RB1);
                return;
            }
            PlayerManager.bagPacks.buyBack = shop.buyCallback;
            PlayerManager.bagPacks.BuyItemNormal((int)shop.npcid, shop.tpid, cnt, (int)shop.mktp, shop.gift_cid);
        });
    }

    // The item info tip of a bag slot: the item's name, closed by its Close button.
    public void ShowPad(bool isShow, BagItem item)
    {
        if (itemTip == null)
        {
            itemTip = Child(gameObject, "ItemTip");
            itemTipName = Child(itemTip, "Name").AddComponent<UILabel>();
            UIEventListener.Get(Child(itemTip, "Close")).onClick = go => itemTip.SetActive(false);
        }
        if (isShow && item != null && item.info != null)
            itemTipName.text = SystemManager.database.GetLanguagePark("itemname", item.info.tpid.ToString());
        itemTip.SetActive(isShow);
    }

    // A text tip (rich tip, help text) shown in a label of its own until hidden.
    UILabel TextTip(string name, string text, bool show)
    {
        Transform t = transform.Find(name);
        UILabel label = t != null ? t.GetComponent<UILabel>() : Child(gameObject, name).AddComponent<UILabel>();
        label.text = text;
        label.gameObject.SetActive(show);
        return label;
    }

    // The dice board's tile tip (RichManTip, made on first use from its prefab), which hides the board's dice and piece while it shows.
    RichManTip richTip;
    public void ShowRichTip(bool isShow, string text)
    {
        if (richTip == null) (richTip = NGUITools.AddChild(gameObject, Resources.Load<GameObject>("UI/RichManTip")).GetComponent<RichManTip>()).name = "RichTip";
        if (isShow) richTip.ShowRichManTip(text); else richTip.CloseTip();
    }

    // The row of skill-use tips (a usable skill's icon to tap), made on first use from its prefab.
    UISKillUseTipManager skillUseTip;
    public UISKillUseTipManager ToolSkillUseTip
    {
        get
        {
            if (skillUseTip == null) skillUseTip = NGUITools.AddChild(gameObject, Resources.Load<GameObject>("UI/UISKillUseTipManager")).GetComponent<UISKillUseTipManager>();
            return skillUseTip;
        }
    }

    // The quest travel prompt (UIToolmissonTip), made on first use from its prefab.
    UIToolmissonTip missonTip;
    public UIToolmissonTip ToolMissonTip
    {
        get
        {
            if (missonTip == null) missonTip = NGUITools.AddChild(gameObject, Resources.Load<GameObject>("UI/UIToolmissonTip")).GetComponent<UIToolmissonTip>();
            return missonTip;
        }
    }

    // A skill's tip: its name.
    public void ShowPad(bool isShow, skillsInfo skill) { TextTip("SkillTip", SystemManager.database.GetLanguagePark("skillName", skill.skid.ToString()), isShow); }

    // A short text tip that hides itself after seconds.
    public void ShowQuickTip(string msg, float seconds) { TextTip("QuickTip", msg, true); CancelInvoke("HideQuickTip"); Invoke("HideQuickTip", seconds); }
    void HideQuickTip() { TextTip("QuickTip", string.Empty, false); }

    // The shop tip of an event's item: the buy confirmation.
    public class ShopTip { public void Show(TempShop shop) { Instance.ShowShopSecondPad(true, shop); } }
    public ShopTip ToolTipShop = new ShopTip();

    // The arena's buy-challenges tip: confirms buying one challenge at client_general challenge_lvl "costyb" ingots (without them, offers the shop), then shows the challenges the server's answer leaves.
    public class PvpBuyCountTip
    {
        public NetSocket.Request.s2c_olarena_ladder data;
        public void Show()
        {
            int price = LoadConfigManager.clientGeneralConfig.GetChallengelvl()["costyb"]._int;
            if (PlayerManager.characterInfo.yb < price)
                Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("firstcharge", "notenoughmoney"), () => { GUIManager.PadShop.SetCurrentToggle(2); GUIManager.PadShop.ShowPad(true); });
            else Instance.ShowDialogTip(DebugTrace.Printf(SystemManager.database.GetLanguagePark("activity_colosseum", "buycnt"), price), () => GameDataManager.activityData.SendChargeTimes(1));
        }
        public void refreshMaxChallengeTimes(NetSocket.Request.s2c_olarena_ladder d) { data = d; Instance.ShowPopTipMessage(DebugTrace.Printf(SystemManager.database.GetLanguagePark("activity_colosseum", "leftcnt"), d.count), PopTipMsgType.SYSMSG_TYPE_MIDMSG); }
    }
    public PvpBuyCountTip ToolPvpBuyCountTip = new PvpBuyCountTip();

    public void ShowHelpTip(string text) { TextTip("HelpTip", text, true); }

    // The item origin tip: where an item comes from, shown as the item's tip.
    public void ShowItemOrigian(bool isShow, BagItem item) { ShowPad(isShow, item); }

    // A forge chain's tip: the title, then the locked text or the current and next tiers.
    public void ShowBagLinkInfos(int index, string title, BagLinkInfo info, bool isShow, int needlvl, string text)
    {
        if (info != null) text = info.curlevel + "\n" + info.curAtt + info.nextlevel + "\n" + info.nextAtt;
        TextTip("BagLinkTip", title + "\n" + text, isShow);
    }

    public void SetToolTipsHide()
    {
        foreach (string name in new[] { "PopTip", "SystemTip", "ItemTip", "RichTip", "HelpTip" })
        {
            Transform t = transform.Find(name);
            if (t != null) t.gameObject.SetActive(false);
        }
    }

    void SetButton(string name, string text, Action act)
    {
        Transform button = systemTip.transform.Find(name);
        button.Find("Label").GetComponent<UILabel>().text = text;
        UIEventListener.Get(button.gameObject).onClick = go =>
        {
            systemTip.SetActive(false);
            if (act != null) act();
        };
    }
}
