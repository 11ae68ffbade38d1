/*
 * Drives one item slot in an NGUI grid. It binds child widgets found by name and takes item data
 * through the SetValue overloads: an item id goes through BagItem.Create and Init, then into
 * SetValue(BagItem). From the item and its config it picks the icon, name, bind lock, star, order
 * label and a red restriction cover, then UpdateBagItemShow repaints the background, icon, count,
 * quality frame, lock and the strengthen and soul labels. Optional overlays are created on first
 * need as child objects and cached in fields for reuse. Because SetValue first calls
 * InitAllBinding, which clears state and click callbacks, callers must assign callbacks after each
 * SetValue.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Cross;

public class GuiBagItem : MonoBehaviour
{

    /// <summary>
    /// Static and shared by every slot; when true, SetValue skips the attchk comparison against the
    /// player's carr, camp and sex, so no red cover appears.
    /// </summary>
    public static bool NoCheckCarr = false;

    /// <summary>
    /// Item last passed to SetValue(BagItem); ShowQual, Showstrengthen, ShowAddSoul and the tooltip
    /// read it, and InitAllBinding resets it to null.
    /// </summary>
    public BagItem bagItem;
    /// <summary>
    /// Atlas used by the background (unless defaultEquipAtlas is set) and by every overlay this
    /// class builds itself: quality frame, star, lock and red cover.
    /// </summary>
    public UIAtlas defaultAtlas;
    public UIAtlas OrderAtlas;
    /// <summary>
    /// Used if item Atlas is different from this one.
    /// </summary>
    private UIAtlas defaultEquipAtlas = null;

    /// <summary>
    /// The name of item
    /// </summary>
    [HideInInspector]
    public string name;
    /// <summary>
    /// The name of icon
    /// </summary>
    [HideInInspector]
    public string iconName;
    /// <summary>
    /// The item num
    /// </summary>
    uint itemNum = 0;
    /// <summary>
    /// When nonzero, ShowItemNum switches to "have / need" text, with a different color tag when
    /// have is below need; set only through SetItemNum.
    /// </summary>
    uint itemNeed = 0;
    /// <summary>
    /// Prefix put in front of the plain count text in ShowItemNum.
    /// </summary>
    string countColor;
    /// <summary>
    /// The name of qual icon.
    /// </summary>
    [HideInInspector]
    public string qualName;

    /// <summary>
    /// Mirrors the last SetSelected value; UpdateBagItemShow and InitAllBinding both reset it to
    /// false.
    /// </summary>
    [HideInInspector]
    public bool isSelected;
    GameObject doSelected;
    /// <summary>
    /// Drives the bind-lock sprite in SetLock(); copied from bi.info.bnd and unrelated to _isLock,
    /// which only swaps the background sprite.
    /// </summary>
    [HideInInspector]
    public bool isLock;
    [HideInInspector]
    public bool isShowStar;
    [HideInInspector]
    public bool isShowUp;
    [HideInInspector]
    public bool isShowDown;


    /// <summary>
    /// Sprite name applied to tfSpriteBg by ShowBackground; InitAllBinding does not reset it, so a
    /// name set by SetLock(bool) or SetBackground survives later SetValue calls.
    /// </summary>
    [HideInInspector]
    public string backgroundName = "物品框";


    /// <summary>
    /// When false, ShowQual returns at once, so the quality frame is neither created nor updated.
    /// </summary>
    [HideInInspector]
    public bool isShowQual = true;

    [HideInInspector]
    public bool isShowstrengthenLevel;


    /// <summary>
    /// When false, ShowIcon blanks and disables the icon whatever iconName holds; InitAllBinding
    /// sets it back to true on every SetValue.
    /// </summary>
    [HideInInspector]
    public bool isShowIcon = true;


    /// <summary>
    /// Stored only when SetValue receives a non-null skillsInfo, so a null argument leaves the
    /// earlier value in place.
    /// </summary>
    [HideInInspector]
    public skillsInfo _skillinfo;

    /// <summary>
    /// Copied from the BagItem in SetValue and reset to None by InitAllBinding.
    /// </summary>
    public PositionType posType = PositionType.None;
    /// <summary>
    /// Bound on first need from the child "SpriteBg", either in InitAllBinding or in
    /// ShowBackground.
    /// </summary>
    private UISprite tfSpriteBg;
    /// <summary>
    /// May be assigned in the inspector; otherwise ShowQual creates a 72×72 frame at depth 6 the
    /// first time it runs.
    /// </summary>
    public UISprite uiQual;
    private UISprite uiSpriteIcon;
    /// <summary>
    /// Bound from child "LabelCount"; it is also the template cloned for the strengthen and soul
    /// labels and the font source for the order label.
    /// </summary>
    private UILabel uilabelLabelCount;

    /// <summary>
    /// Either an existing child named "flvl" or a clone of LabelCount given that name, so repeated
    /// InitStrengthen calls reuse one label.
    /// </summary>
    private UILabel uilabelStrengthLvl;
    /// <summary>
    /// Cloned from LabelCount the first time an item with fh above 0 is shown, then reused.
    /// </summary>
    private UILabel uilabelAddSoulLvl;
    public GameObject lvlBg;

    /// <summary>
    /// Shown only when the count exceeds 1 or when ShowSpecialNum sets custom text.
    /// </summary>
    private Transform tfSpriteCountBg;

    /// <summary>
    /// The UI sprite select.
    /// </summary>
    public UISprite uiSpriteSelect;

    /// <summary>
    /// The tf sprite bnd.
    /// </summary>
    private UISprite bndSprite;

    /// <summary>
    /// The equipment up.
    /// </summary>
    public UISprite equipmentUp;
    /// <summary>
    /// 设置物品是否上锁
    /// </summary>
    bool _isLock = false;

    /// <summary>
    /// The orser labl.
    /// </summary>
    UILabel orderLabl;

    /// <summary>
    /// Created on the first config item whose star value is 1; each config-item SetValue hides it
    /// before checking the new item.
    /// </summary>
    UISprite starSprite;
    /// <summary>
    /// Hidden by every SetValue; SetUpSpriteName changes its sprite, position and size but never
    /// shows it.
    /// </summary>
    public UISprite upSprite;

    [HideInInspector]
    public string upSpriteName;

    /// <summary>
    /// Animated frame for strengthen levels above 6, parented under the strengthen label so it
    /// hides along with that label.
    /// </summary>
    public UISpriteAnimation eff_lvl;
    /// <summary>
    /// Animated frame for fh of 6 or more, parented under the soul label, so hiding the label also
    /// hides it.
    /// </summary>
    public UISpriteAnimation eff_SoulLvl;

    /// <summary>
    /// Red cover built on the first failed restriction check; alpha 0 hides it, 1 shows it, and
    /// both SetValue and InitAllBinding reset it to 0.
    /// </summary>
    UISprite ColorCover;


    /// <summary>
    /// Reset to null by InitAllBinding along with ActionOnClick.
    /// </summary>
    [System.NonSerialized]
    public System.Action<GuiBagItem> ActionOnDoubleClick;
    /// <summary>
    /// Invoked by OnClickItem; while null a click opens the tooltip instead. SetValue(BagItem)
    /// clears it through InitAllBinding, so set it after SetValue.
    /// </summary>
    [System.NonSerialized]
    public System.Action<GuiBagItem> ActionOnClick;

    /// <summary>
    /// Binds children, resets display state and registers the click handler before the slot is
    /// first used.
    /// </summary>
    void Awake()
    {
        InitAllBinding();
        InitListener();
    }
    /// <summary>
    /// Runs the same setup as Awake for callers that build the slot themselves; calling it again
    /// resets state and callbacks.
    /// </summary>
    public void Maincreat()
    {
        InitAllBinding();
        InitListener();
    }
    void OnEnable()
    {
    }
    /// <summary>
    /// Toggles only the selection sprite; SetSelected also records isSelected.
    /// </summary>
    public void SetSelect(bool slct)
    {
        if (this.uiSpriteSelect != null)
            this.uiSpriteSelect.gameObject.SetActive(slct);
    }

    /// <summary>
    /// Expects children named SpriteBg, LabelCount, SpriteCountBg and SpriteIcon, since Find
    /// returning null makes the chained GetComponent throw; each lookup runs only while its field
    /// is null.
    /// </summary>
    private void InitAllBinding()
    {
        if (this.tfSpriteBg == null)
            this.tfSpriteBg = transform.Find("SpriteBg").GetComponent<UISprite>();
        if (this.uilabelLabelCount == null)
            this.uilabelLabelCount = transform.Find("LabelCount").GetComponent<UILabel>();

        if (this.tfSpriteCountBg == null)
            this.tfSpriteCountBg = transform.Find("SpriteCountBg");
        if (this.uiSpriteIcon == null)
            this.uiSpriteIcon = transform.Find("SpriteIcon").GetComponent<UISprite>();

        // Hides a star left by a previous item, so reused slots start without one.
        if (starSprite != null)
        {
            starSprite.cachedGameObject.SetActive(false);
        }

        if (orderLabl != null)
        {
            orderLabl.cachedGameObject.SetActive(false);
        }

        // Resets every display flag and data field, so each SetValue starts from a blank slot
        // instead of carrying values over from the last item.
        this.isLock = false;
        this.isShowStar = false;
        this.isShowUp = false;
        this.isShowDown = false;
        this.isShowstrengthenLevel = false;
        this.isShowIcon = true;
        this.SetSelected(false);
        this.posType = PositionType.None;
        this.name = string.Empty;
        this.iconName = string.Empty;
        this.itemNum = 0;
        this.itemNeed = 0;
        this.bagItem = null;
        // Clearing both callbacks here means callers must reassign them after every SetValue.
        this.ActionOnClick = null;
        this.ActionOnDoubleClick = null;

        if (ColorCover != null)
            ColorCover.alpha = 0;
    }

    /// <summary>
    /// Sets the value. 添加物品默认count index 
    /// </summary>
    /// <param name="itemId">Item identifier.</param>
    public void SetValue(int itemId)
    {
        // Shorthand for a Generic item with no skill info.
        SetValue(itemId, BagItemType.Generic, null, null);
    }

    /// <summary>
    /// Builds a Skill-type BagItem and stores the given skillsInfo in _skillinfo.
    /// </summary>
    public void SetSkillValue(int itemId, skillsInfo obj)
    {
        SetValue(itemId, BagItemType.Skill, obj, null);
    }

    /// <summary>
    /// Sets the value. 添加物品 不带count index 
    /// </summary>
    /// <param name="itemId">Item identifier.</param>
    public void SetValue(int itemId, BagItemType bitype)
    {
        SetValue(itemId, bitype, null, null);
    }

    /// <summary>
    /// Sets the value.物品添加带回调
    /// </summary> 
    public void SetValue(int itemId, BagItemType bitype, skillsInfo obj, System.Action OnClickBgAct)
    {
        // Creates the BagItem through the type factory, inits it with the id cast to uint and
        // hands it to SetValue(BagItem); a negative id wraps, so -1 becomes 4294967295.
        BagItem bagitem = BagItem.Create(bitype);
        if (obj != null)
        {
            this._skillinfo = obj;
        }
        bagitem.Init((uint)itemId);
        this.SetValue(bagitem);
    }

    /// <summary>
    /// 基于物品显示 添加值
    /// 
    /// 物品数据由tp 和 cfg 组成
    /// </summary>
    public void SetValue(BagItem bi = null)
    {
        // Runs first so every call starts from reset state, which also drops bagItem and both
        // click callbacks.
        InitAllBinding();

        // A null item leaves an empty slot: icon cleared and repainted, count blank, selection and
        // up sprite hidden; bagItem is already null, so ShowQual dims the frame.
        if (bi == null)
        {
            this.iconName = string.Empty;
            this.UpdateBagItemShow();

            this.uilabelLabelCount.text = string.Empty;
            this.itemNeed = 0;

            this.SetSelect(false);

            if (upSprite != null)
            {
                upSprite.cachedGameObject.SetActive(false);
            }
            return;
        }

        this.bagItem = bi;
        this.posType = bi.posType;

        // Without info the count stays 0 and isLock keeps the false set by InitAllBinding.
        if (bi.info == null)
            itemNum = 0;
        else
        {
            itemNum = bi.info.cnt;
            this.isLock = bi.info.bnd;
        }

        // Fallback icon, kept when the config lacks a sprite name or the skill config has no icon
        // for the item.
        this.iconName = "defaulticon";

        // find in cfg
        if (bi.GetBaseItemTempValue("spritename") != null)
        {// phy-item
            // An empty spritename keeps the fallback icon and leaves name as reset; name changes
            // only if conf also holds an itemname key.
            if (!string.IsNullOrEmpty(bi.GetBaseItemTempValue("spritename")._str))
            {
                if (bi.baseItemTemp["conf"].ContainsKey("itemname"))
                    this.name = bi.GetBaseItemTempValue("itemname")._str; // item name
                this.iconName = bi.GetBaseItemTempValue("spritename")._str;
            }
            // The up and star sprites are hidden before the star test so a reused slot does not
            // keep the previous item's overlays.
            if (upSprite != null)
            {
                upSprite.cachedGameObject.SetActive(false);
            }

            if (this.starSprite != null)
            {
                starSprite.cachedGameObject.SetActive(false);
            }
            //星 - phy item
            if (bi.GetBaseItemTempValue("star") != null && bi.GetBaseItemTempValue("star")._int == 1)
            {
                // Built on first need at local (-22, 22) with depth 12, above the quality frame's
                // depth 6.
                if (this.starSprite == null)
                {
                    GameObject go = new GameObject();
                    NGUITools.SetLayer(go, 23);

                    go.transform.parent = this.transform;
                    go.transform.localPosition = new Vector3(-22, 22, 0);
                    go.transform.localScale = Vector3.one;

                    go.name = "Star";
                    this.starSprite = go.AddComponent<UISprite>();
                    starSprite.atlas = this.defaultAtlas;
                    starSprite.spriteName = "星星1";
                    starSprite.width = 22;
                    starSprite.height = 22;
                    starSprite.depth = 12;
                }
                // Reapplies atlas and sprite for every star item; MakePixelPerfect then sizes it
                // from the sprite, replacing the 22×22 set at creation.
                if (this.starSprite != null)
                {
                    starSprite.atlas = this.defaultAtlas;
                    starSprite.spriteName = "星星1";
                    starSprite.MakePixelPerfect();
                    this.starSprite.cachedGameObject.SetActive(true);
                }
            }
            // The order text is trimmed and shown only when something is left; otherwise the order
            // label stays hidden as InitAllBinding left it.
            if (bi.GetBaseItemTempValue("order") != null)
            {
                string order_str = bi.GetBaseItemTempValue("order")._str.Trim();
                if (!string.IsNullOrEmpty(order_str))
                {
                    SetOrderMessage(order_str);
                }
            }
        }
        else
        {
            // Items with no spritename entry are looked up as skills: name becomes the tpid text,
            // and the icon changes only when the skill config returns a non-null name.
            if (bi.info != null)
            {
                name = bi.info.tpid.ToString(); // 给个默认图标标识和数值
                string tp = LoadConfigManager.svrSkillConfig.GetSkillIconName((int)bi.info.tpid);
                if (tp != null)
                {
                    iconName = tp;
                }
            }
        }

        // Repaints only after all fields are set, since each Show method reads them.
        this.UpdateBagItemShow();


        // Hides any cover from the previous item before the restrictions are checked again.
        if (ColorCover != null)
            ColorCover.alpha = 0;
        //判断是否需要展示 禁用框
        Variant cfg = bi.info != null ? LoadConfigManager.svrItemConfig.get_item_conf(bi.info.tpid) : null;
        // Runs only when NoCheckCarr is off and the item's config has conf.attchk; items without
        // info get a null config and are skipped.
        if (!NoCheckCarr && cfg != null && cfg.ContainsKey("conf") && cfg["conf"].ContainsKey("attchk"))
        {
            List<Variant> item_list = UIUtility.GetAttchkData(bi.baseItemTemp["conf"], cfg["conf"]["attchk"], bi);
            //找各种可能符的值
            int carrNum = -1;
            int campNum = -1;
            int sexNum = -1;
            for (int i = 0; i < item_list.Count; i++)
            {
                if ("carr" == (string)item_list[i]["name"] && item_list[i].ContainsKey("equal") && item_list[i]["equal"]._int32 > 0)
                {
                    carrNum = item_list[i]["equal"]._int;
                }
                if ("camp" == (string)item_list[i]["name"] && item_list[i].ContainsKey("equal") && item_list[i]["equal"]._int32 > 0)
                {
                    campNum = item_list[i]["equal"]._int;
                }
                if ("sex" == (string)item_list[i]["name"] && item_list[i].ContainsKey("equal"))
                {
                    sexNum = item_list[i]["equal"]._int;
                }
            }
			// && binds tighter than ||, so this reads (carr set and different) or (camp set and
			// different) or (sex set and different); for example carrNum 2 with player carr 3
			// shows the cover.
			if (carrNum != -1 && PlayerManager.characterInfo.carr != carrNum || (campNum != -1 && (uint)campNum != PlayerManager.characterInfo.camp) || (sexNum != -1 && sexNum != (int)PlayerManager.characterInfo.sex))//需要判断carr角色职业判定 camp阵营判定 sex性别
            {
                // Reuses the existing cover by raising its alpha; otherwise builds a 66×66
                // red-tinted sprite at the slot centre with depth 12.
                if (ColorCover != null)
                    ColorCover.alpha = 1;
                else
                {
                    var areaTerGo = new GameObject();
                    areaTerGo.layer = 23;

                    areaTerGo.transform.parent = this.transform;
                    areaTerGo.transform.localPosition = Vector3.zero;
                    areaTerGo.transform.localScale = Vector3.one;
                    areaTerGo.name = "RedColor";
                    ColorCover = areaTerGo.AddComponent<UISprite>();
                    ColorCover.atlas = this.defaultAtlas;
                    ColorCover.spriteName = "区分装备";
                    ColorCover.width = 66;
                    ColorCover.height = 66;
                    ColorCover.depth = 12;
                    ColorCover.color = new Color(1f, 0, 0, 1);
                }

            }
        }
    }

    /// <summary>
    /// Builds the label on first call at (-20, 27), borrowing the count label's bitmap font, then
    /// on every call shows it and sets the text; ResizeFreely with MakePixelPerfect sizes it to the
    /// text, and depth 13 puts it above the 12-depth overlays.
    /// </summary>
    public void SetOrderMessage(string str)
    {
        if (this.orderLabl == null)
        {
            GameObject go = new GameObject();
            NGUITools.SetLayer(go, 23);
            go.transform.parent = this.transform;
            go.transform.localPosition = new Vector3(-20, 27, 0);
            go.transform.localScale = Vector3.one;
            go.name = "order";
            this.orderLabl = go.AddComponent<UILabel>();
            this.orderLabl.bitmapFont = this.uilabelLabelCount.bitmapFont;
            this.orderLabl.effectStyle = UILabel.Effect.Outline;
            this.orderLabl.effectColor = new Color(129 / 255f, 16 / 255f, 16 / 255f, 180 / 255f);
            this.orderLabl.applyGradient = true;
            this.orderLabl.gradientTop = new Color(255 / 255f, 237 / 255f, 180 / 255f, 255 / 255f);
            this.orderLabl.gradientBottom = new Color(223 / 255f, 143 / 255f, 0 / 255f, 255 / 255f);

            this.orderLabl.overflowMethod = UILabel.Overflow.ResizeFreely;
        }
        this.orderLabl.cachedGameObject.SetActive(true);
        this.orderLabl.text = str;
        this.orderLabl.MakePixelPerfect();
        this.orderLabl.depth = 13;
    }

    /// <summary>
    /// Sets up sprite name.
    /// </summary>
    /// <param name="spriteName">Sprite name.</param>
    public void SetUpSpriteName(string spriteName)
    {
        // Does nothing if upSprite is unassigned; otherwise it fixes the sprite at (24, -20),
        // 32×46, each call, leaving its visibility as is.
        if (this.upSprite != null)
        {
            this.upSprite.spriteName = spriteName;
            upSprite.transform.localPosition = new Vector3(24, -20, 0);
            upSprite.width = 32;
            upSprite.height = 46;
        }
    }

    /// <summary>
    /// Updates the sprite.
    /// </summary>
    public void UpdateBagItemShow()
    {
        if (this.transform == null)//ngui的空引用
        {
            return;
        }
        // Repaints in a fixed order, then clears selection and gray, so SetSelected or
        // SetIconSpriteGray must be called after any repaint to persist.
        ShowBackground();

        ShowIcon();

        ShowItemNum();

        ShowEffect();

        ShowQual();

        SetLock();

        ShowStar();

        ShowUp();

        ShowDown();

        //Init State
        SetSelected(false);
        SetIconSpriteGray(false);

        Showstrengthen();

        ShowAddSoul();
    }
    /// <summary>
    /// Shows the background.显示背景
    /// </summary>
    public void ShowBackground()
    {
        // Binds on first need so it also works when called before InitAllBinding.
        if (this.tfSpriteBg == null)
            this.tfSpriteBg = transform.Find("SpriteBg").GetComponent<UISprite>();

        // Once SetBackground stores an equip atlas it stays in use for all later backgrounds,
        // including those set by SetLock(bool).
        if (this.defaultEquipAtlas != null)
        {
            this.tfSpriteBg.atlas = this.defaultEquipAtlas;
        }
        else
        {
            this.tfSpriteBg.atlas = this.defaultAtlas;
        }
        this.tfSpriteBg.spriteName = this.backgroundName;
        // Sizes the background to the sprite's own dimensions.
        this.tfSpriteBg.MakePixelPerfect();
    }
    /// <summary>
    /// Shows the item number.  显示物品个数
    /// </summary>
    public void ShowItemNum()
    {
        // Worked cases: have 3 need 5 gives the short-color "3 / 5"; 5 of 5 gives the met color;
        // need 0 with 150000 gives "15" plus the suffix; 99999 prints in full.
        if (this.itemNum > 1)
        {
            if (itemNeed > 0)
            {
                if (itemNum < itemNeed)
                    this.uilabelLabelCount.text = "[f90808]" + itemNum + " / " + itemNeed;
                else
                    this.uilabelLabelCount.text = "[ffffff]" + itemNum + " / " + itemNeed;
            }
            else
            {
                this.uilabelLabelCount.text = countColor + this.itemNum;
                // Integer division drops the remainder, so 123456 shows as 12 followed by the
                // suffix.
                if (this.itemNum >= 100000)
                {
                    this.uilabelLabelCount.text = countColor + (this.itemNum / 10000) + "万";
                }
            }

            this.tfSpriteCountBg.gameObject.SetActive(true);
        }
        else
        {
            // Counts of 0 or 1 show nothing unless a need is set, and the count background stays
            // hidden even in "have / need" mode.
            if (itemNeed > 0)
            {
                if (itemNum < itemNeed)
                    this.uilabelLabelCount.text = "[f90808]" + itemNum + " / " + itemNeed;
                else
                    this.uilabelLabelCount.text = "[ffffff]" + itemNum + " / " + itemNeed;
            }
            else
            {
                this.uilabelLabelCount.text = string.Empty;
            }

            this.tfSpriteCountBg.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shows arbitrary text with the count background; the next ShowItemNum, through SetValue or
    /// SetItemNum, overwrites it.
    /// </summary>
    public void ShowSpecialNum(string str)
    {
        this.uilabelLabelCount.text = str;
        this.tfSpriteCountBg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the icon.显示物品icon图标
    /// </summary>
    public void ShowIcon()
    {
        //先将icon 归位
        this.uiSpriteIcon.transform.localPosition = Vector3.zero;
        // Only an exact empty string disables the icon; any other name goes to the texture loader.
        if (isShowIcon)
        {
            if (iconName == string.Empty)
            {
                this.uiSpriteIcon.spriteName = iconName;
                this.uiSpriteIcon.enabled = false;
            }
            else
            {
                this.uiSpriteIcon.enabled = true;
                GUIManager.Instance._LoadTexture(iconName, this.uiSpriteIcon);
                // After GUIManager loads the sprite, the icon is sized to it.
                this.uiSpriteIcon.MakePixelPerfect();
            }
        }
        else
        {
            this.uiSpriteIcon.enabled = true;
            this.uiSpriteIcon.spriteName = string.Empty;
            this.uiSpriteIcon.enabled = false;

        }

    }
    /// <summary>
    /// Sets the icon show.
    /// </summary>
    public void SetIconShow(bool show)
    {
        // The flag persists for later repaints but InitAllBinding sets it back to true, so a
        // SetValue shows the icon again.
        isShowIcon = show;
        ShowIcon();
    }
    /// <summary>
    /// Sets the item number.
    /// </summary>
    public void SetItemNum(int num, int max = 0)
    {
        // Casting to uint wraps negatives: -1 becomes 4294967295, which passes the 100000 test and
        // shows as 429496 plus the suffix.
        this.itemNum = (uint)num;
        this.itemNeed = (uint)max;
        this.ShowItemNum();
    }
    /// <summary>
    /// Sets the name of the icon.
    /// </summary>
    /// <param name="name">Name.</param>
    public void SetIcon(string name)
    {
        // Changes only the icon; the next SetValue replaces iconName.
        iconName = name;
        ShowIcon();
    }

    /// <summary>
    /// Sets the selected.
    /// </summary>
    /// <param name="selected">If set to <c>true</c> selected.</param>
    public void SetSelected(bool selected)
    {
        // Records the state and toggles the selection sprite through SetSelect.
        this.isSelected = selected;
        SetSelect(this.isSelected);
    }
    /// <summary>
    /// Shows the qual.
    /// </summary>
    public void ShowQual()
    {//将icon 外框 显示优先级提到最高，否则会被遮住
        if (!this.isShowQual)
            return;
        // Built on first call unless assigned in the inspector.
        if (this.uiQual == null)
        {
            GameObject go = new GameObject();
            go.layer = 23;
            go.transform.parent = this.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.name = "qual";

            this.uiQual = go.AddComponent<UISprite>();
            this.uiQual.atlas = this.defaultAtlas;
            this.uiQual.width = 72;
            this.uiQual.height = 72;
            this.uiQual.depth = 6;

        }
        // An empty slot gets a nearly transparent frame with no sprite; an item takes its sprite
        // name from GetItemQualColorName applied to info.qual.
        if (this.bagItem == null || this.bagItem.info == null)
        {
            this.uiQual.alpha = 0.02f;
            this.qualName = string.Empty;
        }
        else
        {
            this.uiQual.alpha = 1f;
            // Reads the quality from bagItem.info.
            this.qualName = UIUtility.GetItemQualColorName((int)this.bagItem.info.qual);
        }
        this.uiQual.spriteName = this.qualName;
    }
    /// <summary>
    /// Sets the lock.
    /// </summary>
    public void SetLock(bool islock)
    {
        // Swaps only the background between two sprite names; the bind-lock icon is driven
        // separately by SetLock() and isLock.
        this._isLock = islock;
        if (this._isLock)
        {
            this.backgroundName = "未开启框";
        }
        else
        {
            this.backgroundName = "物品框";
        }

        ShowBackground();
    }

    /// <summary>
    /// Sets the background.
    /// </summary>
    /// <param name="bgname">Bgname.</param>
    public void SetBackground(string bgname, UIAtlas Atlas = null)
    {
        // A null atlas keeps any equip atlas set earlier instead of going back to defaultAtlas.
        this.backgroundName = bgname;
        if (Atlas != null)
        {
            this.defaultEquipAtlas = Atlas;
        }
        ShowBackground();
    }

    /// <summary>
    /// Shows the effect.
    /// </summary>
    public void ShowEffect()
    {
    }

    /// <summary>
    /// Sets the bnd.
    /// </summary>
    public void SetLock()
    {
        // The lock sprite is built only when first needed, so an unlocked slot creates nothing;
        // after that every call just toggles it.
        if (this.bndSprite == null)
        {
            if (!isLock)
                return;
            GameObject obj = new GameObject();
            obj.layer = 23;
            obj.name = "lock";
            // This local shadows the component's transform, so the parent is set through
            // this.transform.
            Transform transform = obj.transform;
            transform.parent = this.transform;
            transform.localPosition = new Vector3(-22, -19, 0); ;
            transform.localScale = Vector3.one;
            this.bndSprite = obj.AddComponent<UISprite>();
            this.bndSprite.atlas = this.defaultAtlas;
            this.bndSprite.spriteName = "绑定锁";
            this.bndSprite.width = 19;
            this.bndSprite.height = 24;
            this.bndSprite.depth = 12;
        }
        bndSprite.cachedGameObject.SetActive(isLock);
    }
    public void ShowStar()
    {

    }

    public void ShowUp()
    {
    }

    public void ShowDown()
    {
    }

    /// <summary>
    /// Hides and blanks the label first, so items without fh or without an item show no soul level.
    /// </summary>
    void ShowAddSoul()
    {
        if (uilabelAddSoulLvl != null)
        {
            uilabelAddSoulLvl.gameObject.SetActive(false);
            uilabelAddSoulLvl.text = string.Empty;
        }
        if (bagItem != null && bagItem.info != null && bagItem.info.fh > 0)
        {
            if (uilabelAddSoulLvl == null)
            {
                // The clone copies the count label's font and settings; its text is replaced
                // below.
                uilabelAddSoulLvl = (UnityEngine.Object.Instantiate(transform.Find("LabelCount").GetComponent<UILabel>()) as UILabel);
                uilabelAddSoulLvl.gameObject.layer = 23;
                uilabelAddSoulLvl.transform.parent = this.transform;
                uilabelAddSoulLvl.name = "soulLvl";
                uilabelAddSoulLvl.transform.localPosition = new Vector3(29, 24, 0);
                uilabelAddSoulLvl.transform.localScale = Vector3.one;
                uilabelAddSoulLvl.width = 60;
                uilabelAddSoulLvl.height = 16;
                uilabelAddSoulLvl.pivot = UIWidget.Pivot.TopRight;
                uilabelAddSoulLvl.effectStyle = UILabel.Effect.Outline;
                uilabelAddSoulLvl.effectColor = Color.black;
                uilabelAddSoulLvl.applyGradient = true;
                uilabelAddSoulLvl.gradientTop = Color.yellow;
                uilabelAddSoulLvl.gradientBottom = Color.red;
            }
            uilabelAddSoulLvl.text = "+" + bagItem.info.fh.ToString();
            uilabelAddSoulLvl.gameObject.SetActive(true);
            // Effect tiers by fh: 6, 7, 8, 9 to 10, then 11 and up each get their own name prefix;
            // for example fh 10 takes the 9 branch.
            if (bagItem.info.fh >= 6)
            {
                if (eff_SoulLvl == null)
                {
                    GameObject eobj = new GameObject();
                    eobj.layer = 23;
                    UISprite eff = eobj.AddComponent<UISprite>();
                    eff.atlas = GUIManager.Instance.GetPreloadedAtlas("ItemFrameEffect_Atlas");
                    eff.depth = 12;
                    eff.cachedTransform.parent = uilabelAddSoulLvl.transform;
                    eff.cachedTransform.localPosition = new Vector3(-28f, -28f, 0);
                    eff_SoulLvl = eobj.AddComponent<UISpriteAnimation>();
                    eff_SoulLvl.framesPerSecond = 6;
                }
                eff_SoulLvl.gameObject.SetActive(true);
                eff_SoulLvl.gameObject.layer = 23;
                if (bagItem.info.fh >= 11)
                {
                    eff_SoulLvl.namePrefix = "品阶_黄_";

                }
                else if (bagItem.info.fh >= 9)
                {
                    eff_SoulLvl.namePrefix = "品阶_橙_";
                }
                else if (bagItem.info.fh >= 8)
                {
                    eff_SoulLvl.namePrefix = "品阶_紫_";
                }
                else if (bagItem.info.fh >= 7)
                {
                    eff_SoulLvl.namePrefix = "品阶_蓝_";
                }
                else if (bagItem.info.fh >= 6)
                {
                    eff_SoulLvl.namePrefix = "品阶_绿_";
                }
                // RebuildSpriteList collects frames for the new prefix, and ResetToBeginning
                // restarts the animation from the first of them.
                eff_SoulLvl.RebuildSpriteList();
                eff_SoulLvl.ResetToBeginning();
                eff_SoulLvl.Play();
            }
            else
            {
                if (eff_SoulLvl != null)
                    eff_SoulLvl.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Reuses an existing "flvl" child when there is one, so rebinding never stacks duplicate
    /// labels.
    /// </summary>
    void InitStrengthen()
    {

        if (uilabelStrengthLvl == null)
        {
            if (transform.Find("flvl") == null)
            {
                uilabelStrengthLvl = (UnityEngine.Object.Instantiate(transform.Find("LabelCount").GetComponent<UILabel>()) as UILabel);
                uilabelStrengthLvl.gameObject.layer = 23;
                uilabelStrengthLvl.transform.parent = this.transform;
                uilabelStrengthLvl.name = "flvl";
                uilabelStrengthLvl.transform.localPosition = new Vector3(29, 29, 0);
                uilabelStrengthLvl.transform.localScale = Vector3.one;
                uilabelStrengthLvl.width = 60;
                uilabelStrengthLvl.height = 16;
                uilabelStrengthLvl.pivot = UIWidget.Pivot.TopRight;
            }
            else
            {
                uilabelStrengthLvl = transform.Find("flvl").GetComponent<UILabel>();
            }
        }
    }
    /// <summary>
    /// Shows "+flvl" when flvl is above 0; above 6 it adds the animated frame, tiered at 7 to 8, 9
    /// to 10, 11, 12 and 13 and up, so flvl 10 takes the 9 branch.
    /// </summary>
    public void Showstrengthen()
    {
        InitStrengthen();

        if (bagItem != null && bagItem.info != null)
        {
            if (bagItem.info.flvl > 0)
            {
                uilabelStrengthLvl.gameObject.SetActive(true);
                uilabelStrengthLvl.text = "+" + bagItem.info.flvl.ToString();
                if (bagItem.info.flvl > 6)
                {
                    if (eff_lvl == null)
                    {
                        GameObject eobj = new GameObject();
                        eobj.layer = 23;
                        UISprite eff = eobj.AddComponent<UISprite>();
                        eff.depth = 12;
                        eff.cachedTransform.parent = uilabelStrengthLvl.transform;
                        eff.cachedTransform.localPosition = new Vector3(-28f, -28f, 0);
                        eff_lvl = eobj.AddComponent<UISpriteAnimation>();
                        eff_lvl.framesPerSecond = 6;
                    }
                    // Unlike the soul effect, the atlas is reassigned on every call, not only at
                    // creation.
                    eff_lvl.GetComponent<UISprite>().atlas = GUIManager.Instance.GetPreloadedAtlas("ItemFrameEffect_Atlas");
                    eff_lvl.gameObject.SetActive(true);
                    eff_lvl.gameObject.layer = 23;
                    if (bagItem.info.flvl >= 13)
                    {
                        eff_lvl.namePrefix = "品阶_黄_";

                    }
                    else if (bagItem.info.flvl >= 12)
                    {
                        eff_lvl.namePrefix = "品阶_橙_";
                    }
                    else if (bagItem.info.flvl >= 11)
                    {
                        eff_lvl.namePrefix = "品阶_紫_";
                    }
                    else if (bagItem.info.flvl >= 9)
                    {
                        eff_lvl.namePrefix = "品阶_蓝_";
                    }
                    else if (bagItem.info.flvl >= 7)
                    {
                        eff_lvl.namePrefix = "品阶_绿_";
                    }
                    eff_lvl.RebuildSpriteList();
                    eff_lvl.ResetToBeginning();
                    eff_lvl.Play();
                }
                else
                {
                    if (eff_lvl != null)
                        eff_lvl.gameObject.SetActive(false);
                }
            }
            else
            {
                uilabelStrengthLvl.gameObject.SetActive(false);
            }
        }
        else
        {//else 背包和字体处于同样的祖父节点时图标会错位
            uilabelStrengthLvl.gameObject.SetActive(false);
        }
    }
    public void ShowGray()
    {
    }

    /// <summary>
    /// Grays icon, background and, when present, the quality frame; icon and background must
    /// already be bound.
    /// </summary>
    public void SetIconSpriteGray(bool IsShowGray)
    {
        this.uiSpriteIcon.SetGray(IsShowGray);
        this.tfSpriteBg.SetGray(IsShowGray);
        if (this.uiQual != null)
            this.uiQual.SetGray(IsShowGray);
    }
    /// <summary>
    /// Hides or shows only the background object, leaving icon and overlays as they are.
    /// </summary>
    public void SetBgActive(bool flag)
    {
        tfSpriteBg.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Inits the listener.
    /// </summary>
    public void InitListener()
    {
        // Assigns rather than adds, so repeated calls from Awake and Maincreat leave one handler
        // and replace any other onClick on this listener.
        UIEventListener.Get(gameObject).onClick = OnClickItem;
    }

    /// <summary>
    /// Raises the click item event.
    /// </summary>
    /// <param name="go">Go.</param>
    void OnClickItem(GameObject go)
    {
        // Both paths play the same sound; with no callback the tooltip opens for bagItem, which is
        // null for an empty slot.
        if (ActionOnClick != null)
        {
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            ActionOnClick(this);

        }
        else
        {
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            UIToolTipManager.Instance.ShowPad(true, this.bagItem);
        }
    }
    /// <summary>
    /// Afterwards clicks fall back to the tooltip.
    /// </summary>
    public void SetActionOnClickNull()
    {
        this.ActionOnClick = null;
    }

    /// <summary>
    /// 显示奖励包信息
    /// </summary>
    public void ShowAwdInfo(Variant awd, bool attchk=false)
    {
        // Rewards with tpid are looked up in the item config; a missing config or conf returns
        // with the slot unchanged, and tp values other than 1 to 4 show nothing.
        if (awd != null)
        {
            if (awd.ContainsKey("tpid"))
            {
                Cross.Variant itemConf = LoadConfigManager.svrItemConfig.get_item_conf(awd["tpid"]._uint);
                if (itemConf == null || itemConf["conf"] == null)
                {
                    return;
                }

                switch (itemConf["tp"]._int)
                {
                    case 1:
                        GetPackageShowData(awd, itemConf["conf"],attchk);
                        break;
                    case 2: // 装备
                    case 4: // 变身卡
                        GetPackageShowData(awd, itemConf["conf"],attchk);
                        break;
                    case 3: //技能书
                        GetPackageShowData(awd, itemConf["conf"],attchk);
                        break;
                }
            }
            else
            {
                // Rewards without tpid are mapped to a tpid and count by key.
                this.GetAwdShowData(awd,null);
            }
        }
    }

    /// <summary>
    /// 获取抽取出的物包信息
    /// </summary>
    /// <param name="item"></param>
    protected void GetPackageShowData(Variant item, Variant conf, bool attchk=true)
    {
        // Goes through SetValue(int), so the slot is fully reset, then shows cnt as a plain count
        // when present.
        this.SetValue((int)item["tpid"]);
        if (item.ContainsKey("cnt"))
        {
            this.SetItemNum(item["cnt"]._int,0);
        }
    }

    /// <summary>
    /// 获取非物包奖励信息
    /// </summary>
    /// <param name="awd"></param>
    /// <returns></returns>
    protected void GetAwdShowData(Variant awd, Variant conf)
    {
        // Checks keys in this order and uses only the first match: {gold: 500} writes tpid 453 and
        // cnt 500 into awd before display. gold and gld share a tpid, and when no key matches the
        // slot is left unchanged.
        if (awd.ContainsKey("exp"))
        {
            awd["tpid"] = 454;
            awd["cnt"] = awd["exp"];
            this.GetPackageShowData(awd,conf);
        }
        else if (awd.ContainsKey("gold"))
        {
            awd["tpid"] = 453;
            awd["cnt"] = awd["gold"];
            this.GetPackageShowData(awd, conf);
        }
        else if (awd.ContainsKey("gld"))
        {
            awd["tpid"] = 453;
            awd["cnt"] = awd["gld"];
            this.GetPackageShowData(awd, conf);
        }
        else if (awd.ContainsKey("yb"))
        {
            awd["tpid"] = 1003;
            awd["cnt"] = awd["yb"];
            this.GetPackageShowData(awd, conf);
        }
        else if (awd.ContainsKey("bndyb"))
        {
            awd["tpid"] = 1004;
            awd["cnt"] = awd["bndyb"];
            this.GetPackageShowData(awd, conf);
        }
        else if (awd.ContainsKey("openSpace"))
        {
            awd["tpid"] = 1005;
            awd["cnt"] = awd["openSpace"];
            this.GetPackageShowData(awd, conf);
        }
        else if (awd.ContainsKey("skexp"))
        {
            awd["tpid"] = 455;
            awd["cnt"] = awd["skexp"];
            this.GetPackageShowData(awd, conf);
        }
        else if (awd.ContainsKey("meript"))
        {
            awd["tpid"] = 456;
            awd["cnt"] = awd["meript"];
            this.GetPackageShowData(awd, conf);
        }
        else if (awd.ContainsKey("nobpt"))
        {
            awd["tpid"] = 1008;
            awd["cnt"] = awd["nobpt"];
            this.GetPackageShowData(awd, conf);
        }
    }
    /// <summary>
    /// Toggles the whole slot object, children included.
    /// </summary>
    public void SetActive(bool act)
    {
        this.gameObject.SetActive(act);
    }
    /// <summary>
    /// Requires equipmentUp to be assigned.
    /// </summary>
    public void unShowEquipmentUp()
    {
        this.equipmentUp.gameObject.SetActive(false);
    }
}
