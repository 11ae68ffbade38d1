/*
 * Shows the first-charge reward pad and lets the player claim the reward or go to the shop. The
 * background texture "scbg" is loaded on enable and released on disable. ShowPad opens the pad
 * only while cardData reports the reward as unclaimed; otherwise it shows a tip. On each open,
 * opFstCharge creates the gift slots once and refills them from the client config for the player's
 * camp, carr and sex. _setRechargeBtn and OnClickReceive both branch on getTcyb: a value above
 * zero claims the reward, anything else opens the shop with a callback that reopens this pad.
 */
using Cross;
using System.Collections.Generic;
using UnityEngine;

public class FirstRecharge : PadBase
{
    public UITexture FirstBG;
    public Transform ShowItems;
    public Transform ModelTrans;
    public Transform modelWorld;
    public UILabel BtnText;

    /// <summary>
    /// Stays true until the slots have been built, so an early return for camp 0 makes the next
    /// open try again.
    /// </summary>
    private bool _isfst = true;

    /// <summary>
    /// Created on the first successful open and reused by every later open.
    /// </summary>
    private GuiBagItem[] FirstGifts;
    /// <summary>
    /// Clone of modelWorld's first child, made by CreatModel under ModelTrans.
    /// </summary>
    private Transform coreModel;

    protected override void OnEnable()
    {
        base.OnEnable();
        // The texture arrives through the _setBG callback; OnDisable releases it under the same
        // "scbg" key.
        LuaHelper.LoadTexture("scbg", _setBG);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        LuaHelper.UnloadObject("scbg");
    }

    protected void _setBG(Texture2D txt)
    {
        // A null texture keeps the previous mainTexture; MakePixelPerfect then sizes the widget to
        // the new texture.
        if (txt != null)
        {
            FirstBG.mainTexture = txt;
            FirstBG.MakePixelPerfect();
        }
    }    

    public override void ShowPad(bool isShow)
    {
        if (isShow)
        {
            // The pad is shown only while the reward is unclaimed; once claimed it stays hidden
            // and a tip appears for 5 seconds.
            if (!GameDataManager.cardData.IsFirstChargeGet())
            {
                base.ShowPad(isShow);
                opFstCharge();
            }
            else
            {
                UIToolTipManager.Instance.ShowQuickTip(SystemManager.database.GetLanguagePark("newpanel", "hasGetFirst"), 5.0f);
            }
        }
        else
        {
            base.ShowPad(isShow);
        }
    }

    /// <summary>
    /// Acts only for the local player's controller (IID equal to characterInfo.iid). It clears
    /// ModelTrans, clones the first child of modelWorld, sets it at z -55, scale 185, turns it 180
    /// degrees about Y, and puts it and its children on layer 23.
    /// </summary>
    protected void CreatModel(BaseController role)
    {
        // Avatar Model
        if (role != null && role.IID == PlayerManager.characterInfo.iid)
        {
            NGUITools.DestroyChildren(ModelTrans);
            var sourceModel = modelWorld.GetChild(0);
            coreModel = Instantiate(sourceModel) as Transform;
            coreModel.parent = ModelTrans;
            coreModel.localPosition = new Vector3(0.0f, 0.0f, -55f);
            coreModel.localScale = Vector3.one * 185;
            coreModel.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
            NGUITools.SetLayer(coreModel.gameObject, 23);
            NGUITools.SetChildLayer(coreModel, 23);
        }

    }

    /// <summary>
    /// 根据所传数据设置物品信息
    /// </summary>
    /// <param name="items"></param>
    private void SetItems(List<Variant> items)
    {
        // An empty list leaves the slots unchanged; otherwise the first four slots get the "tpid"
        // of entries 0 to 3, so at least four entries and four slots are needed.
        if (items.Count > 0)
        {
            for (int i = 0; i < 4; i++)
            {
                FirstGifts[i].SetValue((int)items[i]["tpid"]);
            }
        }
    }

    /// <summary>
    /// 关闭首冲
    /// </summary>
    public void Close()
    {
        ShowPad(false);
    }

    /// <summary>
    /// 领取首冲
    /// </summary>
    public void OnClickReceive()
    {
        if (GameDataManager.cardData.getTcyb() > 0)
        {
            // A value above zero sends the "getgift" event through cardData instead of opening the
            // shop.
            GameDataManager.cardData.eventFstChargeCB("getgift");
        }
        else
        {
            // The static cache and callback are cleared before the new callback is set, so no
            // earlier pad's callback is left behind; the callback calls ShowPad(true), which
            // checks the claim state again.
            PadBase.cachePb = null;
            PadBase.callback = null;
            PadBase.needCallBack = true;
            PadBase.callback = () => { ShowPad(true); };
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
            // The shop tab is selected before the window opens.
            GUIManager.PadShop.SetCurrentToggle(2);
            GUIManager.OpenWindow(open_window_type.ShopPanel, true);
        }
    }

    /// <summary>
    /// 获取首冲物品列表
    /// </summary>
    /// <returns></returns>
    protected List<Variant> getFirstChargeAwdItems()
    {
        RoleInfo role = PlayerManager.characterInfo;
        // The reward list depends on the player's camp, carr and sex.
        return LoadConfigManager.clientGeneralConfig.GetFirstChargeAwdItems(role.camp, role.carr, role.sex);
    }
    
    private void opFstCharge()
    {
        if (_isfst)
        {
            // Camp 0 returns before the slots are built, before _isfst is cleared and before the
            // button label is set.
            if (PlayerManager.characterInfo.camp == 0)
            {
                return;
            }
            if (ShowItems.childCount >= 0)
            {
                var items= getFirstChargeAwdItems();
                // The slot count is items.Count - 2, spaced 93 apart in a centered row; for
                // example, 6 entries give 4 slots.
                FirstGifts = GuiBagItemTools.instance.CreateGuiBagItems(ShowItems, items.Count - 2, 93.0f, BagItemDiret.horizontal, BagItemStartingPoint.center);
                SetItems(items);
            }
            _isfst = false;
        }
        else
        {
            // Later opens reuse the existing slots and only rewrite their values.
            var items = getFirstChargeAwdItems();
            SetItems(items);
        }
        _setRechargeBtn();
    }
    /// <summary>
    /// The label follows the same getTcyb branch as OnClickReceive; BtnText may be unassigned, so
    /// it is checked first.
    /// </summary>
    private void _setRechargeBtn()
    {
        if (GameDataManager.cardData.getTcyb() > 0)
        {
            if (BtnText != null)
            {
                BtnText.text = SystemManager.database.GetLanguagePark("newpanel", "get");
            }
        }
        else
        {
            if (BtnText != null)
            {
                BtnText.text = SystemManager.database.GetLanguagePark("newpanel", "recharge");
            }
        }
    }
}
