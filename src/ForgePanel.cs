/*
 * Runs a tabbed equipment-workshop window. One toggle picks a page (strengthen, inlay, attach, pet
 * change, soul and soul recovery, going by the toggle names). Each page fills three item grids,
 * shows the chosen piece, checks costs against item config and sends a server request. ShowPad
 * turns a toggle on; SwitchToggle hides every page, shows one and runs its Init method, which
 * refills the grids from the equipped and bag packs. A grid click calls the page's
 * Set...PanelByBageItem, which stores the piece in topItem, and the action button rechecks costs
 * before calling a request builder. currentPage, topItem and needMaterials let the bag-change
 * hooks patch the open page in place.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Cross;
using NetSocket.Receive;

/// <summary>
/// Derives from PadBase, whose ShowPad, OnEnable, OnDisable, DelayAction and static callback fields
/// it uses; all six pages live in this one component and share its fields.
/// </summary>
public class ForgePanel : PadBase
{
    #region 成员

    /// <summary>
    /// Prefab cell cloned by CreateGuiBagItems for every grid slot; each clone is set up through
    /// Maincreat and given an empty icon.
    /// </summary>
    public GuiBagItem templateBg;
    /// <summary>
    /// Toggle objects checked by CheckToggleShow; entry i is tied to page id i + 1 of open-system
    /// group 5 and is hidden while the character level is below that page's OpenLevel.
    /// </summary>
    public GameObject[] TogglesObj;
    public UIGrid ToggleGrid;
    public UIToggle toggleBtnInlay, toggleBtnAttached, toggleBtnStrengthen, toggleBtnPetChange, toggleBtnEquipmentAttSoul;
    /// <summary>
    /// Page roots; SwitchToggle hides all six and then shows the one named by the toggle that was
    /// turned on.
    /// </summary>
    public GameObject PanelStrengthen, PanelInlay, PanelAttached, PanelPetChange, PanelEquipmentAttSoul, PanelEecoverySoul;
	public Transform tfList1BagItems, tfList2BagItems, tfList3BagItems;
	/// <summary>
	/// Three cell grids reused by every page: list 1 takes equipped pieces, list 3 pieces from the
	/// bag and list 2 the materials of the current operation. Awake fills them from existing
	/// children and creatBag rebuilds them as 30 cells each; most fill loops stop after 30 entries
	/// to match that size.
	/// </summary>
	public GuiBagItem[] gbisBagItem1, gbisBagItem2, gbisBagItem3;
    /// <summary>
    /// The tween handlers read the y scale of TF1 to TF3 against 0.1 and 0.5 to judge a section's
    /// state, and negate the y scale of tfTween1 to tfTween3 when a section's tween ends.
    /// </summary>
    public Transform tfTween1,tfTween2,tfTween3,tfTitleTween1,tfTitleTween2,tfTitleTween3;
    public Transform TF1, TF2, TF3;
    public UIScrollView usv1, usv2, usv3;
    public TextureManager labTitle;
    public UILabel labList1Name, labList2Name, labList3Name;
    //物品内容详情
    public Transform tfTopItem;
    /// <summary>
    /// The piece being worked on. Every page writes it through its Set...PanelByBageItem and every
    /// action button reads topItem.bagItem as its target, so a null bagItem means nothing is
    /// chosen; each page also moves it to its own local position.
    /// </summary>
    private GuiBagItem topItem;                 // 要展示的
    private UILabel topItemName, topItemScore;  // 要展示的
    public UITable Table;
    public UITexture MainTexture;

    public GameObject goStrenLevelUp, goStrenStars;
    public UISpriteAnimation StarEffect, ForgeEffect;
    public GameObject goStrenAttChange, goStrenNeed;
    public UILabel labStrenCoinNum, labStrenRate,StrenItemName,StrenItemScore;
    public UISprite StrengIcon;
    public GameObject ismax, notmax;
    /// <summary>
    /// Current and next attribute labels of the strengthen page, built on first use from
    /// goStrenAttChange children 0 and 2 (current) and 1 and 3 (next), so at most two attributes
    /// are shown.
    /// </summary>
    private List<UILabel> labStrenCurrAtt, labStrenNextAtt;
    private UILabel labStrenCurrLevel, labStrenNextLevel;

    public Transform tfStones;
    /// <summary>
    /// Four socket cells, filled once in InitPanelInlay from the first child of each tfStones
    /// child; the inlay methods index it by socket number 0 to 3.
    /// </summary>
    private GuiBagItem[] guiInlayStone = null;
    public UILabel labOperate,StoneItemName,StoneItemScore;
    public GameObject goToTips;
    public Transform panlPos;
    public Transform AttList;
    public UISprite InlayIcon;
    public GameObject InlayEffect;
    public UILabel labLevelFrom, labLevelTo, labAttDes, labAttDes1, labAttFrom, labAttTo;
    public TextureManager labAttDesSp;
    public UISprite labAttDesEffSp;
    public UISpriteAnimation labAttDesEff;
    public GameObject goNeed;
    public UILabel labCoinNum, labRateNum,AspItemName,AspItemScore;
    private GameObject AttIsMax;
    private GameObject AttNotMax;

    /// <summary>
    /// Name of the toggle last turned on, compared against literal names such as "BtnStrengthen"
    /// across the class; it decides which click handler a cell gets and which page a bag change
    /// updates, and it stays empty until the first switch.
    /// </summary>
    private string currentPage = string.Empty;//当前Toggle界面
    /// <summary>
    /// Template ids of the materials the shown operation needs. Each page's detail method rebuilds
    /// it, SetBbisBagItem2 fills list 2 from it, and AddBagItemForBagItemPack uses it to decide
    /// whether a new bag item belongs in list 2.
    /// </summary>
    private List<int> needMaterials = new List<int>();
    /// <summary>
    /// Last piece picked from an inlay list; OnClickDbBoss reads its pos to choose a link and does
    /// nothing while it is null.
    /// </summary>
    private BagItem InlayItem;
    /// <summary>
    /// Inlay flags: hasInaly is true when list 2 holds at least one stone for the chosen piece,
    /// hasSelect when the chosen socket is active; InlayEffect is shown only while both are true.
    /// </summary>
    private bool hasInaly = false;
    private bool hasSelect = false;
    /// <summary>
    /// True until the first page switch; initTween plays a different tween set on that first
    /// switch, and nothing in this class sets it back to true.
    /// </summary>
    private bool firstOpen = true;

    private List<int> posArr;
    /// <summary>
    /// Written by hasStn: stoneGrade from the show-stone item with idx 0, grade from the record's
    /// own grade field, both defaulting to 1.
    /// </summary>
    private int stoneGrade;
    private int grade;


    public Transform tfPetAtts, tfPetNeed;
    public UILabel labPetCoinNum, labPetRateNum,PetItemName,PetItemScore;
    public GuiModelBag PetModel;
    /// <summary>
    /// UIDragRotation added to the pet model's first child on the first drag and reused afterwards.
    /// </summary>
    private UIDragRotation PetModelrotation;
    /// <summary>
    /// Cost item of the attach page, set by SetAttachedPanelByBageItem; while it is 0 the buy
    /// button does nothing.
    /// </summary>
    private uint NeedTpid = 0;

    public UILabel labAttSoulLevelFrom,labAttSoulLevelTo;
    public UISprite sliderCurrentSoulValue;
    public UILabel labSoulAttFrom, labSoulAttTo, labSoulCost,labSoulOwn,SoulItemName,SoulItemScore;
    public UISprite SoulIcon;

    public UILabel labReSoulLevelFrom, labReSoulLevelTo;
    public UISprite sliderCurrentReSoulValue;
    public UILabel labReSoulAttFrom, labReSoulAttTo, labReSoulNum, labReSoulOwn;
    public TitleShow _titleShow;
    public UILabel ReSoulItemName,ReSoulItemScore;

    /// <summary>
    /// Template ids of the pet-change cost entry currently shown, rebuilt as a new list each time
    /// an entry's costs are drawn.
    /// </summary>
    private List<uint> PetNeeditem;
    public forgTempPanel forgTemps;
    public GameObject effGo;
    /// <summary>
    /// Index shown by forgTemps; ClickLeftjt and ClickRightjt keep it inside 7 to 13 by wrapping
    /// round, and it starts at 7.
    /// </summary>
    private int effIndex = 7;


    #endregion
	
    #region Unity/Exit

    /// <summary>
    /// Caches what the pages need: PanelAttached's children 0 and 1 become the max and not-max
    /// groups, topItem is the first child of tfTopItem, and each grid takes every GuiBagItem
    /// already under its parent, in GetComponentsInChildren order. The pet model's drag event is
    /// hooked here once.
    /// </summary>
    private void Awake()
    {
        AttIsMax = PanelAttached.transform.GetChild(0).gameObject;
        AttNotMax = PanelAttached.transform.GetChild(1).gameObject;
        topItem = tfTopItem.GetChild(0).GetComponent<GuiBagItem>();
        gbisBagItem1 = tfList1BagItems.GetComponentsInChildren<GuiBagItem>();
        gbisBagItem2 = tfList2BagItems.GetComponentsInChildren<GuiBagItem>();
		gbisBagItem3 = tfList3BagItems.GetComponentsInChildren<GuiBagItem>();
        UIEventListener.Get(PetModel.gameObject).onDrag += OnDragPet;
        
    }
    /// <summary>
    /// Editor context-menu action that destroys each list's children and rebuilds it as a 5 by 6
    /// grid at 75-unit spacing, giving 30 cells per list; since each array is set to null first,
    /// the rebuild branch always runs.
    /// </summary>
    [ContextMenu("creatBag")]
    public void creatBag()
    {
        gbisBagItem1 = null;
        NGUITools.DestroyChildren(tfList1BagItems);
        if (gbisBagItem1 == null || gbisBagItem1.Length == 0)
        {
            gbisBagItem1 = CreateGuiBagItems(tfList1BagItems, 5, 75, 6, 75);
        }
        gbisBagItem2 = null;
        NGUITools.DestroyChildren(tfList2BagItems);
        if (gbisBagItem2 == null || gbisBagItem2.Length == 0)
        {
            gbisBagItem2 = CreateGuiBagItems(tfList2BagItems, 5, 75, 6, 75);
        }
        gbisBagItem3 = null;
        NGUITools.DestroyChildren(tfList3BagItems);
        if (gbisBagItem3 == null || gbisBagItem3.Length == 0)
        {
            gbisBagItem3 = CreateGuiBagItems(tfList3BagItems, 5, 75, 6, 75);
        }
    }
    /// <summary>
    /// Builds row * column clones of templateBg under tf in row-major order: cell (i, j) goes to
    /// index i * column + j at x = width * j and y = -height * i. With column 5 and 75-unit
    /// spacing, row 1, column 2 lands at index 7, position (150, -75).
    /// </summary>
    public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width, int row, float height)
    {
        GuiBagItem[] items = new GuiBagItem[row * column];
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < column; j++)
            {
                GameObject go = GameObject.Instantiate(templateBg.gameObject) as GameObject;
                go.transform.parent = tf;
                pos.x = width * j;
                pos.y = -height * i;
                go.transform.localPosition = pos;
                go.transform.localScale = Vector3.one;
                // Each clone is set up and blanked before it is stored, so a fresh grid shows
                // empty cells.
                go.transform.GetComponent<GuiBagItem>().Maincreat();
                go.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
                items[i * column + j] = go.transform.GetComponent<GuiBagItem>();
            }
        }
        return items;
    }

    /// <summary>
    /// Opens or closes the pad; when opening, id picks the toggle to turn on: 0 strengthen, 1
    /// inlay, 2 attach, 3 pet change, 4 soul. Any other id turns no toggle on, and no id maps to
    /// the soul-recovery toggle. The page content itself is built by SwitchToggle once the toggle
    /// change reaches it.
    /// </summary>
    public override void ShowPad(bool isShow, int id = 0)
    {
        base.ShowPad(isShow);
        if (isShow)
        {
            GUIManager.BagPanel.SetChainSystem();
            // Runs before a toggle is set, so the toggle row matches the character level each time
            // the pad opens.
            CheckToggleShow();
            
            if (id == 0)
            {
                toggleBtnStrengthen.Set(true);//默认强化
            }
            else if (id == 1)
            {
                toggleBtnInlay.Set(true);
            }
            else if (id == 2)
            {
                toggleBtnAttached.Set(true);
            }
            else if (id == 3)
            {
                toggleBtnPetChange.Set(true);
            }
            else if (id == 4)
            {
                toggleBtnEquipmentAttSoul.Set(true);
            }
        }
    }

    private void CheckToggleShow()
    {
        // For each toggle i the open-system record (5, i + 1) is read; a level below its OpenLevel
        // hides the toggle and any other level shows it. Example: with OpenLevel 30 on record (5,
        // 3), a level-25 character does not see TogglesObj[2]. The lookup made before the loop is
        // replaced on the first pass.
        OpenSystemPageData temp = SystemManager.database.getOpenSystemPageDataById(5, 1);
        for (int i = 0; i < TogglesObj.Length; i++)
        {
            temp = SystemManager.database.getOpenSystemPageDataById(5, i + 1);
            if (PlayerManager.characterInfo.level < temp.OpenLevel)
            {
                TogglesObj[i].SetActive(false);
            }
            else
            {
                TogglesObj[i].SetActive(true);
            }
        }
        // ToggleGrid is enabled only after every toggle's visibility has been set.
        ToggleGrid.enabled = true;
    }

    public void SwitchToggle()
    {
        // Toggle handler reading UIToggle.current. A toggle of group 204 turning on hides every
        // page panel, shows the one named after the toggle, fills it through its Init method, runs
        // initTween and hides the toggle's own sprite. A toggle turning off, or one of another
        // group, only gets its sprite enabled again.
        if (UIToggle.current.value&&UIToggle.current.group==204)
        {
            PanelStrengthen.SetActive(false);
            PanelInlay.SetActive(false);
            PanelAttached.SetActive(false);
            PanelPetChange.SetActive(false);
            PanelEquipmentAttSoul.SetActive(false);
            PanelEecoverySoul.SetActive(false);

            // currentPage must be set before the Init call: PutEquipmentAttSoulInBag picks click
            // handlers for both soul pages from it.
            currentPage = UIToggle.current.name;
            if (UIToggle.current.name == "BtnStrengthen")
            {
                PanelStrengthen.SetActive(true);
                InitPanelStrengthen();
                initTween();
            }
            else if (UIToggle.current.name == "BtnInlay")
            {
                PanelInlay.SetActive(true);
                InitPanelInlay();
                initTween();
            }
            else if (UIToggle.current.name == "BtnAttached")
            {
                PanelAttached.SetActive(true);
                InitPanelAttached();
                initTween();
            }
            else if (UIToggle.current.name == "BtnPetChange")
            {
                PanelPetChange.SetActive(true);
                InitPanelPetChange();
                initTween();
            }
            else if (UIToggle.current.name == "BtnEquipmentAttSoul")
            {
                PanelEquipmentAttSoul.SetActive(true);
                InitPanelEquipmentAttSoul();
                initTween();
            }
            else if (UIToggle.current.name == "BtnEecoverySoul")
            {
                PanelEecoverySoul.SetActive(true);
                InitPanelEecoverySoul();
                initTween();
            }
            // Cleared after the first switch, so only that switch uses initTween's first-open
            // branch.
            firstOpen = false;
            UIToggle.current.GetComponent<UISprite>().enabled = false;    
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        }
        else
        {
            UIToggle.current.GetComponent<UISprite>().enabled = true;
        }
    }

    /// <summary>
    /// Sets the three list sections after a page switch. On the first switch it only plays title
    /// tween 2 backwards; later it plays tweens 1 and 3 forwards when TF1 or TF3 has a y scale of
    /// 0.1 or less, and tween 2 backwards when TF2's y scale is above 0.1.
    /// </summary>
    private void initTween()
    {
        if (!firstOpen)
        {
            if (TF1.localScale.y <= 0.1)
            {
                tfTitleTween1.GetComponent<UIPlayTween>().Play(true);
            }
            if (TF2.localScale.y > 0.1)
            {
                tfTitleTween2.GetComponent<UIPlayTween>().Play(false);
            }
            if (TF3.localScale.y <= 0.1)
            {
                tfTitleTween3.GetComponent<UIPlayTween>().Play(true);
            }
        }
        else
        {
            tfTitleTween2.GetComponent<UIPlayTween>().Play(false);
        }  
    }

    /// <summary>
    /// 界面关闭
    /// </summary>
    public void OnClickClose()
    {
        ShowPad(false);
    }

    private void ShowTween1()
    {
        OnTween1Clicked();
    }

    public void OnTween1Finished()
    {
        // End of section 1's tween: a tiny Scroll followed by ResetPosition makes the scroll view
        // re-measure its content, the y scale of tfTween1 is negated so each finish flips its
        // sign, and the table reposition is deferred through DelayAction.
        usv1.Scroll(0.001f);
        usv1.ResetPosition();
        tfTween1.localScale = new Vector3(1, -1 * tfTween1.localScale.y, 1);

        DelayAction(1, () => { 
            Table.repositionNow = true;
        });
	}
    public void OnTween2Finished()
    {
        // Same steps as OnTween1Finished for section 2's scroll view and tfTween2.
        usv2.Scroll(0.001f);
        usv2.ResetPosition();
        tfTween2.localScale = new Vector3(1,-1 * tfTween2.localScale.y, 1);
        DelayAction(1, () =>
        {
            Table.repositionNow = true;
        });
	}

    public void OnTween3Finished()
    {
        // Same steps as OnTween1Finished for section 3's scroll view and tfTween3.
        usv3.Scroll(0.001f);
        usv3.ResetPosition();
        tfTween3.localScale = new Vector3(1, -1 * tfTween3.localScale.y, 1);  
        DelayAction(1, () =>
        {
            Table.repositionNow = true;
        });
	}

    public void OnTween1Clicked()
    {
        // Section 1's header click. If TF1's y scale is above 0.5, tween 2 plays forward when
        // TF2's scale is below 0.5; otherwise tween 2 plays forward when TF2's scale is above 0.5.
        // In both cases tween 3 plays forward when TF3's scale is 0.1 or less.
        if (TF1.localScale.y > 0.5f)
        {
            if (TF2.localScale.y < 0.5f)
            {
                tfTitleTween2.GetComponent<UIPlayTween>().Play(true);
            }
            if (TF3.localScale.y <= 0.1)
            {
                tfTitleTween3.GetComponent<UIPlayTween>().Play(true);
            }
            
        }
        else
        {
            if (TF2.localScale.y > 0.5f)
            {
                tfTitleTween2.GetComponent<UIPlayTween>().Play(true);
            }
            if (TF3.localScale.y <= 0.1)
            {
                tfTitleTween3.GetComponent<UIPlayTween>().Play(true);
            }
        }		
	}

    public void OnTween2Clicked()
    {
        
        // Section 2's header click, the same as OnTween1Clicked with TF1 and TF2 swapped; tween 3
        // again plays forward only when TF3's y scale is 0.1 or less.
        if (TF2.localScale.y > 0.5f)
        {
            if (TF1.localScale.y < 0.5f)
            {
                tfTitleTween1.GetComponent<UIPlayTween>().Play(true);
            }
            if (TF3.localScale.y <= 0.1)
            {
                tfTitleTween3.GetComponent<UIPlayTween>().Play(true);
            }
 
        }
        else
        {
            if (TF1.localScale.y > 0.5f)
            {
                tfTitleTween1.GetComponent<UIPlayTween>().Play(true);
            }
            if (TF3.localScale.y <= 0.1)
            {
                tfTitleTween3.GetComponent<UIPlayTween>().Play(true);
            }
        }
	}

    public void OnTween3Clicked()
    {

        // Section 3's header click works on the tfTween objects' y scale instead of the TF scales:
        // when tfTween3 is at 1, tween 1 plays if tfTween1 is at 1 and tween 2 plays if tfTween2
        // is not. tfTween3's y scale is negated on every call.
        if (tfTween3.localScale.y == 1)
        {
            if (tfTween1.localScale.y == 1)
            {
                tfTitleTween1.GetComponent<UIPlayTween>().Play(true);
            }
            if (tfTween2.localScale.y != 1)
            {
                tfTitleTween2.GetComponent<UIPlayTween>().Play(true);
            }                
        }
        tfTween3.localScale = new Vector3(1,tfTween3.localScale.y * -1f,1);
    }

    public void OnClickBtnRemark()
    {
        // Help button: picks the smithytips entry for currentPage (tips_0 strengthen, tips_1
        // inlay, tips_2 attach, tips_3 pet change, tips_5 soul, tips_6 recovery) and shows it as a
        // help tip; with no matching page the tip gets an empty string.
        string cbtnName = String.Empty;
        string cbtnContent = String.Empty;
        if (currentPage == "BtnStrengthen")
        {
            cbtnName = "强化";
            cbtnContent = SystemManager.database.GetLanguagePark("smithytips", "tips_0");
        }
        else if (currentPage == "BtnInlay")
        {
            cbtnName = "镶嵌";
            cbtnContent = SystemManager.database.GetLanguagePark("smithytips","tips_1");
        }
        else if (currentPage == "BtnAttached")
        {
            cbtnName = "赋属";
            cbtnContent = SystemManager.database.GetLanguagePark("smithytips", "tips_2");
        }
        else if (currentPage == "BtnPetChange")
        {
            cbtnName = "灵兽转职";
            cbtnContent = SystemManager.database.GetLanguagePark("smithytips", "tips_3");
        }
        else if (currentPage == "BtnEquipmentAttSoul")
        {
            cbtnName = "装备附魂";
            cbtnContent = SystemManager.database.GetLanguagePark("smithytips", "tips_5");
        }
        else if (currentPage == "BtnEecoverySoul")
        {
            cbtnName = "魂力回收";
            cbtnContent = SystemManager.database.GetLanguagePark("smithytips", "tips_6");
        }
        UIToolTipManager.Instance.ShowHelpTip(cbtnContent);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

	public void SetBbisBagItem2(List<int> materials)
	{
		// Refills list 2 with the player's bag items whose template id is in materials. All cells
		// are cleared first, then matches go into cells 0, 1, 2 and on in BagItemPackIndexs order
		// until 30 are placed; a template with several stacks takes one cell per stack. Every
		// filled cell gets OnClickStrengthenBagItems2 whatever page is open. Example: materials
		// [101, 205] with two stacks of 101 and one of 205 fill cells 0 to 2.
		int i = 0;
		for(;i < gbisBagItem2.Length;i++)
		{
			gbisBagItem2[i].SetValue((BagItem)null);
		}
        i = 0;
        foreach (KeyValuePair<uint, BagItem> item in PlayerManager.bagPacks.BagItemPackIndexs)
        {
            if (materials.Contains((int)item.Value.info.tpid))
            {
                gbisBagItem2[i].SetValue(item.Value);
                gbisBagItem2[i].posType = PositionType.None;
                gbisBagItem2[i].ActionOnClick = OnClickStrengthenBagItems2;
                i++;
                if (i >= 30)
                {
                    break;
                }
            }
        }
	}

    /// <summary>
    /// 连接强化
    /// </summary>
    public void OnClickChainStrengthen()
    {
        // Forwards to BagLinkTips on the bag panel; the strengthen, inlay and soul chain buttons
        // each call its method of the same name.
        GUIManager.BagPanel.BagLinkTips.OnClickChainStrengthen();
    }
    /// <summary>
    /// 连接镶嵌
    /// </summary>
    public void OnClickChainInlay()
    {
        GUIManager.BagPanel.BagLinkTips.OnClickChainInlay();
    }
    public void OnClickChainSoul()
    {
        GUIManager.BagPanel.BagLinkTips.OnClickChainSoul();
    }

    ///////////////////////////////////////// 强化 BtnStrengthen/////////////////////////////////////
    private void InitPanelStrengthen()
	{
        // Strengthen page setup: reset the detail view, set its icon, title and list names, clear
        // all three grids, then refill lists 1 and 3 with pieces that can be strengthened; list 2
        // stays empty until a piece is chosen.
        SetStrengthenPanelDefault();

        StrengIcon.spriteName = GUIManager.BagPanel.BagLinkTips.GetIcon("streng");
		//初始化
		labTitle.LoadTextureNow("jianghuazhuangbei");
        labList1Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge6");
        labList2Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge7");
        labList3Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge8");
        topItem.transform.localPosition = new Vector3(-163.1f,59,0);
        for (int i = 0; i < gbisBagItem1.Length; i++)
        {
            gbisBagItem1[i].SetValue((BagItem)null);
        }
        for (int i = 0; i < gbisBagItem2.Length; i++)
        {
            gbisBagItem2[i].SetValue((BagItem)null);
        }
		//穿入装备背包装备
		for (int i = 0; i < gbisBagItem3.Length; i++)
		{
			gbisBagItem3[i].SetValue((BagItem)null);
		}
		PutStrengthenEquipmentInBag();
	}

	//设置bagItem的点击事件
	public void OnClickStrengthenBagItems1(GuiBagItem gbi)
	{
        // Click handler for strengthen pieces in lists 1 and 3; empty cells are ignored, otherwise
        // the clicked piece becomes the detail target.
        if (gbi.bagItem == null)
            return;
        SetStrengthenPanelByBageItem(gbi.bagItem);
        
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
      
	}

    public void OnClickStrengthenBagItems2(GuiBagItem gbi)
    {
        // List 2 handler set by SetBbisBagItem2 on every page, but it only acts on the soul page,
        // where it passes the item's info to sister_helper_notice; on other pages the click does
        // nothing.
        if (currentPage == "BtnEquipmentAttSoul")
        {
            PlayerManager.bagPacks.sister_helper_notice(gbi.bagItem.info);
        }
    }

	/// <summary>
	/// Strengthen button. In order it stops with a tip when no piece is chosen (forge9) or flvl is
	/// 13 (forge10), stops silently without eqp_forge_grp, then reads entry flvl + 1 of the group's
	/// forge_lvl and stops on too little gold (forge11) or any material short of cost_cnt (item
	/// name + forge12). Only then does it send eqp_forge for flvl + 1 and play the effect. Example:
	/// flvl 4 reads entry 5's gold and frgitm and asks for level 5.
	/// </summary>
	public void OnClickStrengthen()
	{
		//请求客户端强化
        if (topItem.bagItem == null)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge9"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        uint level = topItem.bagItem.info.flvl;
        if (level == 13)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge10"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        if(topItem.bagItem.GetBaseItemTempValue("eqp_forge_grp") == null)
        {
            return;
        }
        Variant goldAndNeed = LoadConfigManager.svrItemConfig.GetForgeLvlByGrp(topItem.bagItem.GetBaseItemTempValue("eqp_forge_grp"));
        Variant forgeLvls = goldAndNeed["forge_lvl"];
        // A level equal to the list count is stepped back one, so the lookup below reads entry
        // Count instead of Count + 1.
        if (level == forgeLvls.Count)
        {
            level = level - 1;
        }
        int Needgold = (int)forgeLvls[(int)level + 1]["gold"];
        if (Needgold > PlayerManager.characterInfo.gold)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge11"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        List<Variant> materials = forgeLvls[(int)level + 1]["frgitm"];
        for (int i = 0; i < materials.Count; i++)
        {
            // Each cost row is checked against the bag count of its item; the first short item
            // names itself in the tip and nothing is sent.
            if ((int)materials[i]["cost_cnt"] > PlayerManager.bagPacks.GetItemCount((int)materials[i]["itm"]))
            {
                string itemName = (string)LoadConfigManager.svrItemConfig.get_item_conf((uint)materials[i]["itm"])["conf"]["itemname"];
                UIToolTipManager.Instance.ShowPopTipMessage(itemName + SystemManager.database.GetLanguagePark("newpanel", "forge12"), PopTipMsgType.SYSMSG_TYPE_RB1);
                return;
            }
        }
        eqp_forge(topItem.bagItem.info.id, topItem.bagItem.info.flvl + 1);
        ForgeEffect.gameObject.SetActive(true);
        ForgeEffect.ResetToBeginning();
        ForgeEffect.Play();
        // Cancelling first restarts the one-second hide on repeated clicks, so the effect stays up
        // one second after the last click; Invoke finds SetForgeEffectFalse by its name, so
        // renaming it breaks the hide.
        CancelInvoke("SetForgeEffectFalse");
        Invoke("SetForgeEffectFalse", 1.0f);
        GameManager.audioManager.PlayAndCacheSoundWithName("jm_dzqh_1");
	}

    private void SetForgeEffectFalse()
    {
        ForgeEffect.gameObject.SetActive(false);
    }

	public void SetStrengthenPanelByBageItem(BagItem bi)
	{
		// Shows a piece on the strengthen page: sets topItem, its name from the itemname language
		// table keyed by tpid and its score from GetCombpt, then draws levels, stars, attributes
		// and costs through SetStrengthenText.
		topItem.SetValue(bi);
        topItem.transform.localPosition = new Vector3(-163.1f, 59, 0);
        topItem.posType = PositionType.None;

        StrenItemName.text = SystemManager.database.GetLanguagePark("itemname", bi.info.tpid.ToString());
        StrenItemScore.text = string.Empty + UIUtility.GetCombpt(bi.info, null).ToString();
        SetStrengthenText(bi.info.tpid, bi.info.flvl,bi);
	}


	public void SetStrengthenText(uint tpid, uint tempLevel, BagItem bi)
	{
        // Draws the strengthen detail for a piece at tempLevel. tpid 0 resets the page, and a
        // piece without eqp_forge_grp shows the groups but returns before filling them. IsMax is
        // set when tempLevel is at least the forge_lvl count, and a level equal to the count is
        // stepped back one so entry tempLevel + 1 exists. Example with 13 entries: level 5 shows 5
        // to 6, five stars and entry 6's cost; level 13 is max, becomes 12, and shows 13 to 13,
        // thirteen stars and entry 13's cost.
        if (tpid == 0)
        {
            SetStrengthenPanelDefault();
            return;
        }
        goStrenLevelUp.SetActive(true);
        goStrenStars.SetActive(true);
        goStrenAttChange.SetActive(true);
        goStrenNeed.SetActive(true);
        if (bi.GetBaseItemTempValue("eqp_forge_grp") == null)
        {
            return;
        }
        Variant goldAndNeed = LoadConfigManager.svrItemConfig.GetForgeLvlByGrp(bi.GetBaseItemTempValue("eqp_forge_grp"));
        Variant forgeLvls = goldAndNeed["forge_lvl"];

        bool IsMax = false;
        if (tempLevel >= forgeLvls.Count)
            IsMax = true; 
        
        if (tempLevel == forgeLvls.Count)
        {
            tempLevel = tempLevel - 1;
        }

        int needGold = (int)forgeLvls[(int)tempLevel + 1]["gold"];
        int rate = (int)forgeLvls[(int)tempLevel + 1]["rate"];
        List<Variant> materials = forgeLvls[(int)tempLevel + 1]["frgitm"];
        List<int> currAttRes = new List<int>();
        List<int> nextAttRes = new List<int>();
        List<string> attidRes = new List<string>();
        // forge_att's first element lists attribute keys; for each one, GetForgeAttLvlAdd gives
        // the bonus at tempLevel and at tempLevel + 1, kept in lists parallel to the key list.
        if (bi.GetBaseItemTempValue("forge_att") != null)
        {
            Variant addAttLvls = bi.GetBaseItemTempValue("forge_att")[0];
            for (int i = 0; i < addAttLvls.StrKeys.Count; i++)
            {
                string key = addAttLvls.StrKeys[i];
                attidRes.Add(key);
                currAttRes.Add(UIUtility.GetForgeAttLvlAdd(key, (int)tempLevel));
                nextAttRes.Add(UIUtility.GetForgeAttLvlAdd(key, (int)tempLevel + 1));
            }
        }
        if (labStrenCurrLevel == null || labStrenNextLevel)
        {
            labStrenCurrLevel = goStrenLevelUp.transform.GetChild(0).GetComponent<UILabel>();
            labStrenNextLevel = goStrenLevelUp.transform.GetChild(1).GetComponent<UILabel>();
        }
        if (IsMax)
        {
            ismax.SetActive(true);
            notmax.SetActive(false);
            labStrenCurrLevel.text = UIUtility.ConvertToSpecNum((tempLevel + 1).ToString(), "y");
            labStrenNextLevel.text = UIUtility.ConvertToSpecNum((tempLevel + 1).ToString(), "y");
        }
        else
        {
            notmax.SetActive(true);
            ismax.SetActive(false);
            labStrenCurrLevel.text = UIUtility.ConvertToSpecNum((tempLevel).ToString(), "y");
            labStrenNextLevel.text = UIUtility.ConvertToSpecNum((tempLevel + 1).ToString(), "y");
        }

        //SetStar
        int startIndex = 0;
        // Number of stars to fill: tempLevel normally and tempLevel + 1 at max, matching the level
        // labels above.
        if (IsMax)
            startIndex = (int)tempLevel + 1;
        else
            startIndex = (int)tempLevel;

        // Thirteen star children are walked; those below startIndex get sprite 星星1 and the rest
        // 星星1空. A star whose sprite changes to 星星1 gets StarEffect moved under it and replayed, so
        // when several change at once the effect ends on the last of them, and it is hidden again
        // one second later.
        for (int i = 0; i < 13; i++)
        {
            if (i < startIndex)
            {
                UISprite star = goStrenStars.transform.GetChild(i).GetComponent<UISprite>();
                if (star.spriteName != "星星1")
                {
                    StarEffect.gameObject.SetActive(true);
                    StarEffect.transform.parent = star.cachedTransform;
                    StarEffect.transform.localPosition = Vector3.zero;
                    StarEffect.ResetToBeginning();
                    StarEffect.Play();
                    CancelInvoke("SetStarEffectFalse");
                    Invoke("SetStarEffectFalse", 1.0f);
                }
                star.spriteName = "星星1";
            }
            else
            {
                goStrenStars.transform.GetChild(i).GetComponent<UISprite>().spriteName = "星星1空";
            }
        }

        // Built on first use; see labStrenCurrAtt for the child layout.
        if (labStrenCurrAtt == null || labStrenNextAtt == null)
        {
            labStrenCurrAtt = new List<UILabel>();
            labStrenNextAtt = new List<UILabel>();
            labStrenCurrAtt.Add(goStrenAttChange.transform.GetChild(0).GetComponent<UILabel>());
            labStrenNextAtt.Add(goStrenAttChange.transform.GetChild(1).GetComponent<UILabel>());
            labStrenCurrAtt.Add(goStrenAttChange.transform.GetChild(2).GetComponent<UILabel>());
            labStrenNextAtt.Add(goStrenAttChange.transform.GetChild(3).GetComponent<UILabel>());
        }
        // current && next AttLvl
        for (int i = 0; i < 2; i++)
        {
            // Only the first two attributes are shown, and a row with no attribute is blanked.
            // [7afa69] is an NGUI colour tag placed before the value.
            if (currAttRes.Count > i)
            {
                if (!IsMax)
                {
                    labStrenCurrAtt[i].text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", attidRes[i]), new String[] { ": [7afa69]" + currAttRes[i].ToString() });
                    labStrenNextAtt[i].text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", attidRes[i]), new String[] { ": [7afa69]" + nextAttRes[i].ToString() });
                }
                else
                {
                    labStrenCurrAtt[i].text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", attidRes[i]), new String[] { ": [7afa69]" + currAttRes[i].ToString() });
                    labStrenNextAtt[i].text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", attidRes[i]), new String[] { ": [7afa69]" + nextAttRes[i].ToString() });
                }
            }
            else
            {
                labStrenCurrAtt[i].text = string.Empty;
                labStrenNextAtt[i].text = string.Empty;
            }
        }

        // material
        needMaterials.Clear();
        // Up to three material slots under goStrenNeed: each used slot shows the item and its
        // owned/needed count and adds its id to needMaterials, unused slots are hidden, and list 2
        // is then refilled from that list by SetBbisBagItem2.
        for (int i = 0; i < 3; i++)
        {
			Transform tf = goStrenNeed.transform.GetChild(i);
            if (i < materials.Count)
            {
                tf.gameObject.SetActive(true);
                tf.GetComponent<GuiBagItem>().SetValue((int)materials[i]["itm"], BagItemType.NONE_BAG_TYPE);
                int num = PlayerManager.bagPacks.GetItemCount((int)materials[i]["itm"]);
                tf.GetComponent<GuiBagItem>().SetItemNum(num, (int)materials[i]["cost_cnt"]);
                needMaterials.Add((int)materials[i]["itm"]);
            }
            else
            {
                goStrenNeed.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        SetBbisBagItem2(needMaterials);
        // Gold the player cannot cover is prefixed with the [f90808] colour tag; the rate label
        // shows the entry's rate as a percentage.
        if (needGold > PlayerManager.characterInfo.gold)
        {
            labStrenCoinNum.text = "[f90808]" + needGold;
        }
        else
        {
            labStrenCoinNum.text = needGold.ToString();
        }
        labStrenRate.text = SystemManager.database.GetLanguagePark("newpanel", "forge13") + rate.ToString() + "%";
	}

    private void SetStarEffectFalse()
    {
        StarEffect.gameObject.SetActive(false);
    }


	public void PutStrengthenEquipmentInBag()					//放战甲腰
	{
		// Fills the strengthen lists. List 1 starts with the first equipped piece whose pos is 6,
		// then takes the other equipped pieces with pos 15 or below except 12 and 6, up to 30
		// cells. List 3 takes bag items of type 1 with pos 15 or below except 12, also up to 30.
		// Example: equipped pieces at pos 3, 6 and 16 give cell 0 the pos 6 piece and cell 1 the
		// pos 3 piece; pos 16 is left out.
		int n = 0;
		foreach (KeyValuePair<uint, EquipmentItem> kvp in PlayerManager.bagPacks.EquipmentPackIndexs)
		{
			EquipmentItem eqi = kvp.Value;
            if (eqi == null)
            {
                continue;
            }
            // Only one pos 6 piece is placed here because the loop breaks right after it.
            if (eqi.GetBaseItemTempValue("pos") == 6) 
            {
                gbisBagItem1[n].SetValue(eqi);
                gbisBagItem1[n].ActionOnClick = OnClickStrengthenBagItems1;
                n++;
                break;
            }
		}
        foreach (EquipmentItem eqi in PlayerManager.bagPacks.EquipmentPackIndexs.Values)
        {
            if (eqi == null)
            {
                continue;
            }
            if (eqi.GetBaseItemTempValue("pos") > 15)
            {
                continue;
            }
            if(eqi.GetBaseItemTempValue("pos") == 12)
            {
                continue;
            }
            if (eqi.GetBaseItemTempValue("pos") != 6)
            {
                gbisBagItem1[n].SetValue(eqi);
                gbisBagItem1[n].ActionOnClick = OnClickStrengthenBagItems1;
                n++;
                if (n >= 30)
                {
                    break;
                }
            }
        }
        n = 0;
        foreach (BagItem eqi in PlayerManager.bagPacks.BagItemPackIndexs.Values)
        {
            if (eqi == null)
            {
                continue;
            }
            if (eqi.GetBaseItemTempValue("type") != 1)
            {
                continue;
            }
            if (eqi.GetBaseItemTempValue("pos") > 15)
            {
                continue;
            }
            if (eqi.GetBaseItemTempValue("pos") == 12)
            {
                continue;
            }
            gbisBagItem3[n].SetValue(eqi);
            gbisBagItem3[n].ActionOnClick = OnClickStrengthenBagItems1;
            n++;
            if (n >= 30)
            {
                break;
            }
        }
	}

    private void SetStrengthenPanelDefault()
    {
        // Empty strengthen view: level labels at 0, every star set to 星星1空, attribute and material
        // groups hidden, rate 0% and cost 0, and needMaterials cleared so bag additions stop going
        // into list 2.
        ismax.SetActive(false);
        notmax.SetActive(true);
        topItem.SetValue((BagItem)null);
        StrenItemName.text = string.Empty;
        StrenItemScore.text = string.Empty;
        if (labStrenCurrLevel == null || labStrenNextLevel)
        {
            labStrenCurrLevel = goStrenLevelUp.transform.GetChild(0).GetComponent<UILabel>();
            labStrenNextLevel = goStrenLevelUp.transform.GetChild(1).GetComponent<UILabel>();
        }
        labStrenCurrLevel.text = UIUtility.ConvertToSpecNum("0", "y");
        labStrenNextLevel.text = UIUtility.ConvertToSpecNum("0", "y");
        for (int i = 0; i < 13; i++)
        {
            goStrenStars.transform.GetChild(i).GetComponent<UISprite>().spriteName = "星星1空";
        }
        goStrenAttChange.SetActive(false);
        goStrenNeed.SetActive(false);
        labStrenRate.text = SystemManager.database.GetLanguagePark("newpanel", "forge13") + "0%";
        labStrenCoinNum.text = "0";
        needMaterials.Clear();
    }

    public void OnClickStrengPlusToM(GameObject obj)
    {
        // Material cell click: clears PadBase's cached pad and callback, flags a callback as
        // needed, then shows where the cell's item can be obtained.
        PadBase.cachePb = null;
        PadBase.callback = null;
        PadBase.needCallBack = true;
        UIToolTipManager.Instance.ShowItemOrigian(true, obj.GetComponent<GuiBagItem>().bagItem);
    }

    ///////////////////////////////////////// 镶嵌 BtnInlay/////////////////////////////////////
    private void InitPanelInlay()
    {

        // The socket cells are found once and must exist before SetInlayPanelDefault, which writes
        // to every one of them.
        if (guiInlayStone == null)
        {
            guiInlayStone = new GuiBagItem[4];
            for (int i = 0; i < 4; i++)
            {
                guiInlayStone[i] = tfStones.GetChild(i).GetChild(0).GetComponent<GuiBagItem>();
            }
        }
        InlayIcon.spriteName = GUIManager.BagPanel.BagLinkTips.GetIcon("inlay");
        topItem.transform.localPosition = new Vector3(-161.3f, -35, 0);
        SetInlayPanelDefault();
        labTitle.LoadTextureNow("zhuangbeirangqian");
        labList1Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge15");
        labList2Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge16");
        labList3Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge17");
        for (int i = 0; i < gbisBagItem1.Length; i++)
        {
            gbisBagItem1[i].SetValue((BagItem)null);
        }
        for (int i = 0; i < gbisBagItem2.Length; i++)
        {
            gbisBagItem2[i].SetValue((BagItem)null);
        }
        for (int i = 0; i < gbisBagItem3.Length; i++)
        {
            gbisBagItem3[i].SetValue((BagItem)null);
        }
        PutInlayEquipmentInBag();
    }

    private void SetInlayPanelDefault()
    {
        // Empty inlay view. Each tfStones child is used by fixed child index: 0 holds the socket
        // cell, 1 and 2 are labels, 3, 4 and 5 are shown or hidden by state, and 6 is the
        // selection marker set by OnClickStone0 to 3. Here labels 1 and 2, AttList row i and
        // children 3 and 5 are reset.
        topItem.SetValue((BagItem)null);
        InlayEffect.SetActive(false);
        topItem.transform.localPosition = new Vector3(-161.3f, -35, 0);
        StoneItemName.text = string.Empty;
        StoneItemScore.text = string.Empty;
        for (int i = 0; i < 4; i++)
        {
            guiInlayStone[i].SetValue((BagItem)null);
            AttList.GetChild(i).GetComponent<UILabel>().text = string.Empty;
            AttList.GetChild(i).gameObject.SetActive(false);
            tfStones.GetChild(i).GetChild(1).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "forge18");
            tfStones.GetChild(i).GetChild(2).GetComponent<UILabel>().text = string.Empty;
            tfStones.GetChild(i).GetChild(3).gameObject.SetActive(false);
            tfStones.GetChild(i).GetChild(5).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 装备列表1的事件
    /// </summary>
    public void OnClickInlayBagItems1(GuiBagItem gbi)
    {
        // List 1 and 3 handler for inlay; empty cells are ignored, and the piece is shown before
        // InlayItem is updated.
        if (gbi.bagItem == null)
            return;
        SetInlayPanelByBageItem(gbi.bagItem);
        InlayItem = gbi.bagItem;
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

    /// <summary>
    /// 材料列表2的事件
    /// </summary>
	public void OnClickInlayBagItems2(GuiBagItem gbi)
    {
        // Keeps one selection in list 2: every selected cell is cleared and then the clicked one
        // is selected.
        for (int i = 0; i < gbisBagItem2.Length; i++)
        {
            if (gbisBagItem2[i].isSelected)
            {
                gbisBagItem2[i].SetSelected(false);
            }
        }
        gbi.SetSelected(true);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    public void OnClickInlayPlus()
    {
        goToTips.SetActive(true);
    }
    public void OnClickHc()
    {
        // Opens the compose panel with a PadBase callback that reopens this pad on the inlay page
        // (id 1), then closes the go-to tips.
        PadBase.cachePb = null;
        PadBase.callback = null;
        PadBase.needCallBack = true;
        PadBase.callback = () =>
        {
            ShowPad(true, 1);
        };
        GUIManager.ComposePanel.ShowPad(true);
        CloseGotoTips();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    public void OnClickDbBoss()
    {
        // Link for getting stones for InlayItem. Its pos maps to a category (6 gives 0; 3, 5 and 7
        // give 1; 10 and 13 give 2; 4, 8 and 14 give 3), and any other pos leaves cvt at -999 so
        // no link opens. For a mapped category the first entry of GetSmithyUIItms(1, cvt) is
        // followed through UrlTrigger.Linkfun with a callback back to the inlay page. Once
        // InlayItem is set, the tips close whatever the outcome.
        if (InlayItem == null)
            return;
        int cvt = -999;
        int pos = InlayItem.GetBaseItemTempValue("pos");
        switch (pos)
        {
            case 6:
                cvt = 0;
                break;
            case 3:
            case 5:
            case 7:
                cvt = 1;
                break;
            case 10:
            case 13:
                cvt = 2;
                break;
            case 4:
            case 8:
            case 14:
                cvt = 3;
                break;
            default:
                break;
        }
        if (cvt >= 0)
        {
            Variant UIItms = LoadConfigManager.clientGeneralConfig.GetSmithyUIItms(1,cvt);
            if (UIItms != null)
            {
                PadBase.cachePb = null;
                PadBase.callback = null;
                PadBase.needCallBack = true;
                PadBase.callback = () =>
                {
                    ShowPad(true, 1);
                };
                UrlTrigger.Linkfun(UIItms[0]["fun"]._str);
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            }
        }
        CloseGotoTips();
    }

	//设置bagItem的点击事件
    public void SetInlayPanelByBageItem(BagItem bi)
    {
        // Shows a piece on the inlay page. Sockets 0 to 3 are drawn from info.stn: an active entry
        // with no stone (id 0 or less) shows an 物品框 socket with the xiangqian text pos_ plus the
        // piece's pos; an active entry with a stone shows that stone and its attributes; an
        // inactive entry shows the 未开启框 background with forge19. Sockets past the end of info.stn
        // get 未开启框 and the grade needed. Afterwards list 2 is filtered by the piece's pos and
        // InlaySelectPosHelp picks a socket.
        InlayEffect.SetActive(false);
        topItem.transform.localPosition = new Vector3(-161.3f, -35, 0);
        SetInlayPanelDefault();
        topItem.SetValue(bi);
        topItem.posType = PositionType.None;
        StoneItemName.text = SystemManager.database.GetLanguagePark("itemname",bi.info.tpid.ToString());
        StoneItemScore.text = string.Empty + UIUtility.GetCombpt(bi.info,null).ToString();
        List<StoneInfo> topItemStone = bi.info.stn;
        Variant conf = LoadConfigManager.clientItemsConf.get_item_conf(bi.info.tpid);
        string pos =bi.GetBaseItemTempValue("pos");
        for (int i = 0; i < 4; i++)
        {
            if (topItemStone.Count > i)
            {
                if (topItemStone[i].is_active)      //开孔了
                {
                    // The socket cell is addressed by the entry's idx, while labels and AttList
                    // rows use the loop position i.
                    guiInlayStone[topItemStone[i].idx].SetBackground("物品框", null);
                    if (topItemStone[i].id <= 0)   //没镶嵌
                    {
                        guiInlayStone[topItemStone[i].idx].SetValue((BagItem)null);
                        AttList.GetChild(i).GetComponent<UILabel>().text = string.Empty;
                        AttList.GetChild(i).gameObject.SetActive(false);
                        tfStones.GetChild(i).GetChild(1).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("xiangqian","pos_" + pos);
                        tfStones.GetChild(i).GetChild(2).GetComponent<UILabel>().text = string.Empty;
                        tfStones.GetChild(i).GetChild(3).gameObject.SetActive(true);
                        tfStones.GetChild(i).GetChild(4).gameObject.SetActive(true);
                        tfStones.GetChild(i).GetChild(5).gameObject.SetActive(false);
                    }
                    else
                    {
                        guiInlayStone[topItemStone[i].idx].SetValue((int)topItemStone[i].tpid);
                        Variant stoneAtt = guiInlayStone[topItemStone[i].idx].bagItem.baseItemTemp["conf"]["att"][0];
                        for (int j = 0; j < stoneAtt.StrKeys.Count; j++)
                        {
                            string key = stoneAtt.StrKeys[j];
                            AttList.GetChild(i).gameObject.SetActive(true);
                            // Each attribute key writes row i with the value converted by
                            // ChangeThousandToHundred, coloured by the stone's qual.
                            AttList.GetChild(i).GetComponent<UILabel>().text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", key), new String[] { UIUtility.GetItemColorbyQual(guiInlayStone[topItemStone[i].idx].bagItem.baseItemTemp["conf"]["qual"], false) + LoadConfigManager.clientGeneralConfig.ChangeThousandToHundred(key, stoneAtt[key]).ToString() });
                        }
                        tfStones.GetChild(i).GetChild(1).GetComponent<UILabel>().text = string.Empty;
                        tfStones.GetChild(i).GetChild(2).GetComponent<UILabel>().text = string.Empty;
                        tfStones.GetChild(i).GetChild(4).gameObject.SetActive(true);
                        tfStones.GetChild(i).GetChild(5).gameObject.SetActive(false);
                    }
                }
                else
                {
                    guiInlayStone[topItemStone[i].idx].SetValue((BagItem)null);
                    guiInlayStone[topItemStone[i].idx].SetBackground("未开启框", null);
                    AttList.GetChild(i).GetComponent<UILabel>().text = string.Empty;
                    AttList.GetChild(i).gameObject.SetActive(false);
                    tfStones.GetChild(i).GetChild(1).GetComponent<UILabel>().text = string.Empty;
                    tfStones.GetChild(i).GetChild(2).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "forge19");
                    tfStones.GetChild(i).GetChild(4).gameObject.SetActive(false);
                    tfStones.GetChild(i).GetChild(5).gameObject.SetActive(true);
                }
            }
            else
            {
                guiInlayStone[i].SetBackground("未开启框", null);
                AttList.GetChild(i).GetComponent<UILabel>().text = string.Empty;
                AttList.GetChild(i).gameObject.SetActive(false);
                tfStones.GetChild(i).GetChild(1).GetComponent<UILabel>().text = string.Empty;
                tfStones.GetChild(i).GetChild(4).gameObject.SetActive(false);
                tfStones.GetChild(i).GetChild(5).gameObject.SetActive(true);
                if (conf != null)
                {
                    // Grade needed for a socket with no entry: the show_stn item whose idx is i,
                    // else 1. Example: show_stn [{idx 2, grade 3}] gives socket 2 the text
                    // can_active_grade_3 and socket 3 can_active_grade_1. Without client conf the
                    // fixed texts forge20 to forge23 are used.
                    int grade = 1;
                    for (int j = 0; j < conf["show_stn"].Count; j++)
                    {
                        if ((int)conf["show_stn"][j]["idx"] == i)
                        {
                            grade = conf["show_stn"][j]["grade"];
                            break;
                        }
                    }
                    tfStones.GetChild(i).GetChild(2).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("tool_tip", "can_active_grade_" + grade);
                }
                else
                {
                    switch (i)
                    {
                        case 0:
                            tfStones.GetChild(i).GetChild(2).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "forge20");
                            break;
                        case 1:
                            tfStones.GetChild(i).GetChild(2).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "forge21");
                            break;
                        case 2:
                            tfStones.GetChild(i).GetChild(2).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "forge22");
                            break;
                        case 3:
                            tfStones.GetChild(i).GetChild(2).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "forge23");
                            break;
                    }
                }
            }
        }
        // Enabling the grid lays out the attribute rows just changed; the pos read from topItem is
        // that of the piece set above.
        AttList.GetComponent<UIGrid>().enabled = true;
        SetInlayGbisBagItem2((int)topItem.bagItem.GetBaseItemTempValue("pos"));
        InlaySelectPosHelp();
    }
    protected override void OnEnable()
    {
        // Loads the uibg3 background through LuaHelper when the pad is enabled and assigns it in
        // the callback; OnDisable unloads the same name.
        base.OnEnable();
        LuaHelper.LoadTexture("uibg3", delegate(Texture2D obj)
        {
            MainTexture.mainTexture = obj;
        });
    }
	//设置材料背包
	private void SetInlayGbisBagItem2(int pos)
	{
        // Refills list 2 with stones for pos. The id of the first selected cell is remembered
        // before clearing, and bag items whose eqppos list contains pos are gathered, at most 30.
        // They are bubble-sorted so a higher conf stnlvl comes first, a pair being swapped only
        // when both have stnlvl; stnlvl 2, 5, 3 ends as 5, 3, 2. The remembered id is then
        // selected again, or the first stone when nothing was selected, and InlayEffect follows
        // hasInaly and hasSelect.
        uint idTemp = 0;
		//清空
		for(int i=0;i < gbisBagItem2.Length;i++)
		{
            if (idTemp == 0 && gbisBagItem2[i].isSelected)
            {
                idTemp = gbisBagItem2[i].bagItem.info.id;
            }
			gbisBagItem2[i].SetValue((BagItem)null);
		}
		//查找
        int j = 0;
        List<BagItem> itemTemp = new List<BagItem>();
		foreach (KeyValuePair<uint, BagItem> kvp in PlayerManager.bagPacks.BagItemPackIndexs)
		{
               
			BagItem bi = kvp.Value;
            Variant equipPos = bi.GetBaseItemTempValue("eqppos");
            if (equipPos == null)
            {
                hasInaly = false;
                continue;
            }
            for (int i = 0; i < equipPos.Count; i++)
            {
                if (pos == equipPos[i])
                {
                    // Past 30 matches an item is skipped, though the loop keeps reading the bag.
                    if (j > 29)
                    {
                        break;
                    }
                    itemTemp.Add(bi);
                    j++;
                    break;
                }
            }
		}
        for (int i = 0; i < itemTemp.Count -1; i++)
        {
            for (int j1 = 0; j1 < itemTemp.Count - i - 1; j1++)
            {
                Variant bi1 = LoadConfigManager.svrItemConfig.get_item_conf(itemTemp[j1].info.tpid);
                Variant bi2 = LoadConfigManager.svrItemConfig.get_item_conf(itemTemp[j1 + 1].info.tpid);
                if (bi1.ContainsKey("conf") && bi1["conf"].ContainsKey("stnlvl") && bi2.ContainsKey("conf") && bi2["conf"].ContainsKey("stnlvl") && (int)bi1["conf"]["stnlvl"] < (int)bi2["conf"]["stnlvl"])
                {
                    BagItem temp = itemTemp[j1];
                    itemTemp[j1] = itemTemp[j1 + 1];
                    itemTemp[j1 + 1] = temp;
                }
            }
        }
        hasInaly = false;
        for (int i = 0; i < itemTemp.Count; i++)
        {
            hasInaly = true;
            gbisBagItem2[i].SetValue(itemTemp[i]);
            gbisBagItem2[i].ActionOnClick = OnClickInlayBagItems2;
            // With nothing selected before, the first sorted stone is selected and its id stored,
            // so no later cell matches; otherwise only the cell holding the remembered id is
            // selected, and none is if that stone is gone.
            if (idTemp == 0)
            {
                idTemp = itemTemp[i].info.id;
                // Unity's Object-to-bool conversion makes this argument true while the transform
                // exists.
                gbisBagItem2[i].SetSelected((bool)this.transform);
            }
            else if (idTemp == itemTemp[i].info.id)
            {
                gbisBagItem2[i].SetSelected((bool)this.transform);
            }
        }
        if (hasInaly && hasSelect)
        {
            InlayEffect.SetActive(true);
        }
        else
        {
            InlayEffect.SetActive(false);
        }
	}

	public void PutInlayEquipmentInBag()
	{
        // Fills the inlay lists with pieces that have stone entries or a grow_hole conf key. List
        // 1 gets such equipped pieces with pos 6 first and then the rest, without a count limit;
        // list 3 gets bag items that are EquipmentItem instances and pass the same test, up to 30.
        int n = 0;
		foreach (KeyValuePair<uint, EquipmentItem> kvp in PlayerManager.bagPacks.EquipmentPackIndexs)
		{
			EquipmentItem eqi = kvp.Value;
			if (eqi == null) continue;
            if ((eqi.info.stn != null && eqi.info.stn.Count > 0) || (eqi.baseItemTemp["conf"].ContainsKey("grow_hole")))
            {
                if (eqi.GetBaseItemTempValue("pos") == 6)
                {
                    gbisBagItem1[n].SetValue(eqi);
                    gbisBagItem1[n].ActionOnClick = OnClickInlayBagItems1;
                    n++;
                }
            }
		}
        foreach (KeyValuePair<uint, EquipmentItem> kvp in PlayerManager.bagPacks.EquipmentPackIndexs)
        {
            EquipmentItem eqi = kvp.Value;
            if (eqi == null) continue;
            if ((eqi.info.stn != null && eqi.info.stn.Count > 0) || (eqi.baseItemTemp["conf"].ContainsKey("grow_hole")))
            {
                if (eqi.GetBaseItemTempValue("pos") != 6)
                {
                    gbisBagItem1[n].SetValue(eqi);
                    gbisBagItem1[n].ActionOnClick = OnClickInlayBagItems1;
                    n++;
                }
            }
        }
        n = 0;
		foreach (KeyValuePair<uint, BagItem> kvp in PlayerManager.bagPacks.BagItemPackIndexs)
		{
			BagItem eqi = kvp.Value;
            if (!(eqi is EquipmentItem))
            {
                continue;
            }
			else if ((eqi.info.stn != null && eqi.info.stn.Count > 0) || (eqi.baseItemTemp["conf"].ContainsKey("grow_hole")))
			{
				if (n <= 29) 
				{
					gbisBagItem3[n].SetValue(eqi);
					gbisBagItem3[n].ActionOnClick = OnClickInlayBagItems1;
					n++;
				}
			}
		}
	}

	public bool hasStn(BagItem bi)
	{
		// Reads the client show-stone record for the piece's template and returns true when its
		// grade (default 1) is at least the grade of the record's item with idx 0 (default 1); a
		// missing record returns false. Both values are also stored in grade and stoneGrade.
		// Example: grade 2 with an idx-0 grade of 3 returns false.
		Variant info = LoadConfigManager.clientGeneralConfig.getShowStnByItemId(bi.info.tpid);
		if (info == null)
		{
			return false;
		}
		stoneGrade = 1;
		grade = 1;
		if (info.ContainsKey("grade"))
		{
			grade = info["grade"];
		}
		for (int i = 0; i < info["item"].Count; i++)
		{
			if ((int)info["item"][i]["idx"] == 0)
			{
				stoneGrade = info["item"][i]["grade"];
				break;
			}
		}
		if (grade >= stoneGrade)
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// 前往宝石
    /// </summary>
    public void OnClickStone0()
    {
        // Only socket 0's child 6 is shown; OnClickBtnChange and OnOpenSlotSure later treat every
        // socket with an active child 6 as chosen.
        tfStones.GetChild(0).GetChild(6).gameObject.SetActive(true);
        tfStones.GetChild(1).GetChild(6).gameObject.SetActive(false);
        tfStones.GetChild(2).GetChild(6).gameObject.SetActive(false);
        tfStones.GetChild(3).GetChild(6).gameObject.SetActive(false);
        SetStoneOperateButton(0);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    public void OnClickStone1()
    {
        // Same as OnClickStone0 for socket 1; OnClickStone2 and OnClickStone3 do the same for
        // sockets 2 and 3.
        tfStones.GetChild(0).GetChild(6).gameObject.SetActive(false);
        tfStones.GetChild(1).GetChild(6).gameObject.SetActive(true);
        tfStones.GetChild(2).GetChild(6).gameObject.SetActive(false);
        tfStones.GetChild(3).GetChild(6).gameObject.SetActive(false);
        SetStoneOperateButton(1);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    public void OnClickStone2()
    {
        tfStones.GetChild(0).GetChild(6).gameObject.SetActive(false);
        tfStones.GetChild(1).GetChild(6).gameObject.SetActive(false);
        tfStones.GetChild(2).GetChild(6).gameObject.SetActive(true);
        tfStones.GetChild(3).GetChild(6).gameObject.SetActive(false);
        SetStoneOperateButton(2);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    public void OnClickStone3()
    {
        tfStones.GetChild(0).GetChild(6).gameObject.SetActive(false);
        tfStones.GetChild(1).GetChild(6).gameObject.SetActive(false);
        tfStones.GetChild(2).GetChild(6).gameObject.SetActive(false);
        tfStones.GetChild(3).GetChild(6).gameObject.SetActive(true);
        SetStoneOperateButton(3);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    /// <summary>
    /// 设置宝石操作按钮
    /// </summary>
    private void SetStoneOperateButton(int index)
    {
        // Sets labOperate for the chosen socket from the info.stn entry whose idx equals index:
        // active and empty gives forge24, active with a stone forge25, inactive or no entry
        // forge26. hasSelect becomes true only for an active socket. OnClickBtnChange compares
        // this label's text, so the three language strings must differ. With no matching entry,
        // InlayEffect and the sound are left as they were.
        if (topItem.bagItem == null)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge9"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        hasSelect = false;
        List<StoneInfo> stone = topItem.bagItem.info.stn;
        for (int i = 0; i < stone.Count; i++)
        {
            if (stone[i].idx == index)
            {
                if (stone[i].is_active)
                {
                    if (stone[i].id <= 0)
                    {
                        labOperate.text = SystemManager.database.GetLanguagePark("newpanel", "forge24");
                    }
                    else
                    {
                        labOperate.text = SystemManager.database.GetLanguagePark("newpanel", "forge25");
                    }
                    hasSelect = true;
                }
                else
                {
                    labOperate.text = SystemManager.database.GetLanguagePark("newpanel", "forge26");
                }
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
                if (hasInaly && hasSelect)
                {
                    InlayEffect.SetActive(true);
                }
                else
                {
                    InlayEffect.SetActive(false);
                }
                return;
            }
        }
        labOperate.text = SystemManager.database.GetLanguagePark("newpanel", "forge26");
    }

    /// <summary>
    /// 镶嵌、拆卸，开孔按钮
    /// </summary>
    public void OnClickBtnChange()
    {
        // Inlay action button, branching on labOperate's text. forge24 embeds the selected list-2
        // stones into the chosen sockets, stopping with forge27 when no stone is selected or
        // forge28 when no socket is. forge25 sends remove_stone for the stone entry whose idx
        // matches each chosen socket. forge26 opens each chosen socket; for a piece with no
        // show-stone record it first asks for confirmation and returns, and OnOpenSlotSure sends
        // the request.
        if (topItem.bagItem == null)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge9"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        if (labOperate.text == SystemManager.database.GetLanguagePark("newpanel", "forge24"))
        {
            //请求 c2s_embed_stone eqpid: uint32 stnids: [uint32, ...]
            List<uint> stnIds = new List<uint>();
            for (int i = 0; i < gbisBagItem2.Length; i++)
            {
                if (gbisBagItem2[i].isSelected)
                {
                    stnIds.Add(gbisBagItem2[i].bagItem.info.id);
                }
            }
            List<uint> stnIdxs = new List<uint>();
            for (int i = 0; i < 4; i++)
            {
                if (tfStones.GetChild(i).GetChild(6).gameObject.activeInHierarchy)
                {
                    stnIdxs.Add((uint)i);
                }
            }
            if (stnIds.Count == 0)
            {
                UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge27"), PopTipMsgType.SYSMSG_TYPE_RB1);
                return;
            }
            else if (stnIdxs.Count <= 0)
            {
                UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge28"), PopTipMsgType.SYSMSG_TYPE_RB1);
                return;
            }
            embed_stone(topItem.bagItem.info.id, stnIds, stnIdxs);
        }
        else if (labOperate.text == SystemManager.database.GetLanguagePark("newpanel", "forge25"))
        {
            //请求 c2s_remove_stone eqpid: uint32 stnid: uint32
            for (int i = 0; i < 4; i++)
            {
                if (tfStones.GetChild(i).GetChild(6).gameObject.activeInHierarchy)
                {
                    for (int j = 0; j < topItem.bagItem.info.stn.Count; j++)
                    {
                        if (topItem.bagItem.info.stn[j].idx == i)
                        {
                            remove_stone(topItem.bagItem.info.id, topItem.bagItem.info.stn[j].id);
                        }
                    }
                }
            }
        }
        else if (labOperate.text == SystemManager.database.GetLanguagePark("newpanel", "forge26"))
        {
            for (int i = 0; i < 4; i++)
            {
                if (tfStones.GetChild(i).GetChild(6).gameObject.activeInHierarchy)
                {
                    // The dialog text is forge29 for a piece with grow_hole, otherwise remOpenSlot
                    // filled with cost_yb from getActiveHole for this socket; returning here also
                    // skips the sound at the end.
                    if (LoadConfigManager.clientGeneralConfig.getShowStnByItemId(topItem.bagItem.info.tpid) == null)
                    {
                        string remark = string.Empty;
                        if(topItem.bagItem.baseItemTemp["conf"].ContainsKey("grow_hole"))
                        {
                            remark =  SystemManager.database.GetLanguagePark("newpanel", "forge29");
                        }
                        else
                        {
                            string cost = (string)LoadConfigManager.svrGeneralConfig.getActiveHole(i)["cost_yb"];
                            remark = SystemManager.database.GetLanguagePark("smithy", "remOpenSlot");
                            remark = DebugTrace.Printf(remark, new string[] { cost });
                        }

                        UIToolTipManager.Instance.ShowDialogTip(remark, OnOpenSlotSure);
                        return;
                    }
                    
                    open_slot(topItem.bagItem.info.id, (uint)i);
                }
            }
        }
        GameManager.audioManager.PlayAndCacheSoundWithName("jm_dzqh_1");
    }

    public void OnOpenSlotSure()
    {
        // Dialog confirm: sends open_slot for each socket whose child 6 is active, for the piece
        // in topItem at that moment.
        for (int i = 0; i < 4; i++)
        {
            if (tfStones.GetChild(i).GetChild(6).gameObject.activeInHierarchy)
            {
                open_slot(topItem.bagItem.info.id, (uint)i);
            }
        }
    }

    /// <summary>
    /// 初始的时候自动选择宝石位置与开孔
    /// </summary>
    private void InlaySelectPosHelp()
    {
        // Selects the first info.stn entry that is active and empty by calling the OnClickStone
        // method for its list position; positions past 3 select nothing, and a piece with no such
        // entry keeps the previous selection.
        if (topItem.bagItem == null)
        {
            return;
        }
        List<StoneInfo> stone = topItem.bagItem.info.stn;
        for (int i = 0; i < stone.Count; i++)
        {
            if (stone[i].is_active && stone[i].id <= 0)
            {
                switch (i)
                {
                    case 0:
                        OnClickStone0();
                        break;
                    case 1:
                        OnClickStone1();
                        break;
                    case 2:
                        OnClickStone2();
                        break;
                    case 3:
                        OnClickStone3();
                        break;
                }
                break;
            }
        }
    }

    /// <summary>
    /// 当镶嵌发生变化时
    /// </summary>
    public void WhenEquipStoneChange(uint id)
    {
        // Redraws the inlay page only when the changed piece is the one shown; topItem.bagItem
        // must be set, which UpdateTopItem checks before calling.
        if (topItem.bagItem.info.id == id)
        {
            SetInlayPanelByBageItem(topItem.bagItem);
            InlaySelectPosHelp();
        }
    }

    public void CloseGotoTips()
    {
        goToTips.SetActive(false);
    }

    ///////////////////////////////////////// 赋属 BtnAttached/////////////////////////////////////
    private void InitPanelAttached()
    {
        // Attach page setup: default view, title and list names, cleared grids, then
        // PutAttachedEquipmentInBag.
        SetAttachedPanelDefault();
        labTitle.LoadTextureNow("zhuangbeifushu");
        labList1Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge15");
        labList2Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge31");
        labList3Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge17");
        for (int i = 0; i < gbisBagItem1.Length; i++)
        {
            gbisBagItem1[i].SetValue((BagItem)null);
        }
        for (int i = 0; i < gbisBagItem2.Length; i++)
        {
            gbisBagItem2[i].SetValue((BagItem)null);
        }
        //穿入装备背包装备
        for (int i = 0; i < gbisBagItem3.Length; i++)
        {
            gbisBagItem3[i].SetValue((BagItem)null);
        }
        PutAttachedEquipmentInBag();
    }

    public void SetAttachedPanelDefault()
    {
        // Empty attach view. goNeed's child 0 is the cost item cell, child 1 its name and child 2
        // the owned/needed count, shown here as 0/0.
        AttIsMax.SetActive(false);
        AttNotMax.SetActive(true);
        topItem.SetValue((BagItem)null);
        AspItemName.text = string.Empty;
        AspItemScore.text = string.Empty;
        topItem.transform.localPosition = new Vector3(-128.7f, -36f, 0);
        labLevelFrom.text = UIUtility.ConvertToSpecNum("0", "y");
        labLevelTo.text = UIUtility.ConvertToSpecNum("0", "y");
        labAttDes.text = SystemManager.database.GetLanguagePark("newpanel", "forge32");
        labAttDesSp.TextureName = string.Empty;
        labAttDesEffSp.gameObject.SetActive(false);
        labAttDesEffSp.spriteName = string.Empty;
        labAttDes1.text = string.Empty;
        labAttFrom.text = string.Empty;
        labAttTo.text = string.Empty;
        goNeed.transform.GetChild(1).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "forge33");
        goNeed.transform.GetChild(2).GetComponent<UILabel>().text = "0/0";
        labCoinNum.text = "0";
        labRateNum.text = SystemManager.database.GetLanguagePark("newpanel", "forge13") + "0%";
        needMaterials.Clear();
    }
    public void OnClickAttachedBagItems1(GuiBagItem gbi)
    {
        if (gbi.bagItem == null)
            return;
        SetAttachedPanelByBageItem(gbi.bagItem);
       
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
	//设置bagItem的点击事件
	public void OnClickAttachedBagItems2(GuiBagItem gbi)
	{

	}

    private void PutAttachedEquipmentInBag()
    {
        // Pieces with an addition_att_grp value go to list 1 from the equipped pack and to list 3
        // from the bag, each up to 30.
        int n = 0;
		foreach (KeyValuePair<uint, EquipmentItem> kvp in PlayerManager.bagPacks.EquipmentPackIndexs)
		{
			if (kvp.Value.GetBaseItemTempValue("addition_att_grp") == null)
			{
				continue;
			}
            else
            {
                gbisBagItem1[n].SetValue(kvp.Value);
                gbisBagItem1[n].ActionOnClick = OnClickAttachedBagItems1;
                n++;
                if (n >= 30)
                {
                    break;
                }
            }
		}
        n = 0;
        foreach (KeyValuePair<uint, BagItem> kvp in PlayerManager.bagPacks.BagItemPackIndexs)
        {
            if (kvp.Value.GetBaseItemTempValue("addition_att_grp") == null)
            {
                continue;
            }
            else
            {
                gbisBagItem3[n].SetValue(kvp.Value);
                gbisBagItem3[n].ActionOnClick = OnClickAttachedBagItems1;
                n++;
                if (n >= 30)
                {
                    break;
                }
            }
        }
    }

	public void SetAttachedPanelByBageItem(BagItem bi)
	{
        // Shows a piece on the attach page. After the default view, name and score, the piece's
        // addition_att_grp gives a group; att_id 0 means nothing is attached yet, so group entry 1
        // is used and IsEmpy is set. That entry's name picks the level table, att_lvl 10 or more
        // counts as max with next equal to current, and the cost item always comes from the
        // current level. Example: att_lvl 3 shows 3 to 4, entry 4's gold and rate, and entry 3's
        // cost item.
        bool IsMax = false;
        SetAttachedPanelDefault();
        topItem.transform.localPosition = new Vector3(-128.7f, -36f, 0);
		topItem.SetValue(bi);
        topItem.posType = PositionType.None;
        AspItemName.text = SystemManager.database.GetLanguagePark("itemname",bi.info.tpid.ToString());
        AspItemScore.text = string.Empty + UIUtility.GetCombpt(bi.info,null).ToString();

        if (bi.GetBaseItemTempValue("addition_att_grp") == null)
        {
            return;
        }
        Variant group = LoadConfigManager.svrItemConfig.get_eqp_addition_att_grp(bi.GetBaseItemTempValue("addition_att_grp"));
        bool IsEmpy = false;
        int att_id = (int)bi.info.addition_att.att_id;
        int att_lvl = (int)bi.info.addition_att.att_lvl;
        if (att_id == 0)
        {
            att_id = 1;
            IsEmpy = true;
        }

        string grpName = group["group"][att_id]["name"];
        Variant grp = LoadConfigManager.svrItemConfig.get_addition_att_lvl(group["group"][att_id]["name"]);
        bool isPercent = false;
        // These names show their add value divided by 10, so 125 is printed as 12.5.
        if(grpName == "direct_sub_def" || grpName == "matk_mul" || grpName == "direct_sub_atker_atk"
            || grpName == "passive_add_rage" || grpName == "trig_state_poi" || grpName == "atk_rate_mul"
            || grpName == "miss_rate_mul")
        {
            isPercent = true;
        }

        Variant currentLevel = grp["att_lvl"][att_lvl];
        Variant nextLevel = null;
        if (att_lvl >= 10)
        {
            nextLevel = currentLevel;
            IsMax = true;
        }
        else
        {
            nextLevel = grp["att_lvl"][att_lvl + 1];
        }
        if (IsMax)
        {
            AttIsMax.SetActive(true);
            AttNotMax.SetActive(false);
        }
        else
        {
            AttIsMax.SetActive(false);
            AttNotMax.SetActive(true);
        }

        int cost_itm = currentLevel["cost_itm"];
        int cost_cnt = currentLevel["cost_cnt"];
        // With nothing attached the levels read 0, the needed count is forced to 1, and gold and
        // rate come from the current level entry instead of the next.
        if (IsEmpy)
        {
            labLevelFrom.text = UIUtility.ConvertToSpecNum("0", "y");
            labLevelTo.text = UIUtility.ConvertToSpecNum("0", "y");
            labAttDes.text = SystemManager.database.GetLanguagePark("newpanel", "forge32");
            labAttDes1.text = SystemManager.database.GetLanguagePark("newpanel", "forge34");
            labAttFrom.text = string.Empty;
            labAttTo.text = string.Empty;
            labAttDesSp.TextureName = string.Empty;
            labAttDesEffSp.spriteName = string.Empty;
            labAttDesEffSp.gameObject.SetActive(false);
            cost_cnt = 1;
            if (currentLevel["gold"] > PlayerManager.characterInfo.gold)
            {
                labCoinNum.text = "[f90808]" + currentLevel["gold"];
            }
            else
            {
                labCoinNum.text = currentLevel["gold"].ToString();
            }
            labRateNum.text = SystemManager.database.GetLanguagePark("newpanel", "forge13") + currentLevel["rate"] + "%";
        }
        else
        {
            labLevelFrom.text = UIUtility.ConvertToSpecNum(att_lvl.ToString(), "y");
            labLevelTo.text = UIUtility.ConvertToSpecNum((att_lvl + 1).ToString(), "y");
            labAttDes.text = string.Empty;
            string attsp = LoadConfigManager.clientGeneralConfig.GetKindOfFushuAttrString(LoadConfigManager.clientGeneralConfig.GetKindOfFushuAttr(grpName));
            string attspEff = LoadConfigManager.clientGeneralConfig.GetKindOfFushuAttrStringEff(LoadConfigManager.clientGeneralConfig.GetKindOfFushuAttr(grpName));
            labAttDesSp.LoadTextureNow(attsp);
            labAttDesEffSp.gameObject.SetActive(true);
            // The effect sprite starts on frame attspEff + "0"; the animation runs only when
            // attspEff is not empty.
            labAttDesEffSp.spriteName = attspEff+"0";
            labAttDesEffSp.MakePixelPerfect();
            if(attspEff != string.Empty)
            {
                labAttDesEff.namePrefix = attspEff;
                labAttDesEff.Play();
            }
            labAttDes1.text = string.Empty;
            if (isPercent)
            {
                labAttFrom.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", grpName), new String[] { "[7afa69]" + ((float)currentLevel["add"] / 10f).ToString() });
                labAttTo.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", grpName), new String[] { "[7afa69]" + ((float)nextLevel["add"] / 10f).ToString() });
            }
            else
            {
                labAttFrom.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", grpName), new String[] { "[7afa69]" + currentLevel["add"].ToString() });
                labAttTo.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", grpName), new String[] { "[7afa69]" + nextLevel["add"].ToString() });
            }

            if (nextLevel["gold"] > PlayerManager.characterInfo.gold)
            {
                labCoinNum.text = "[f90808]" + nextLevel["gold"];
            }
            else
            {
                labCoinNum.text = nextLevel["gold"].ToString();
            }
            labRateNum.text = SystemManager.database.GetLanguagePark("newpanel", "forge13") + nextLevel["rate"] + "%";

        }

        // The cost cell is greyed and its count coloured red when the bag holds fewer than
        // cost_cnt. The cost item then becomes the only entry of needMaterials, list 2 is refilled
        // from it and NeedTpid keeps it for the buy button.
        goNeed.transform.GetChild(0).GetComponent<GuiBagItem>().SetValue(cost_itm, BagItemType.NONE_BAG_TYPE);
        int num = PlayerManager.bagPacks.GetItemCount(cost_itm);
        goNeed.transform.GetChild(0).GetComponent<GuiBagItem>().SetItemNum(num, cost_cnt);
        if (num < cost_cnt)
        {
            goNeed.transform.GetChild(0).GetComponent<GuiBagItem>().SetIconSpriteGray(true);
            goNeed.transform.GetChild(2).GetComponent<UILabel>().text = "[f90808]" + num + "/" + cost_cnt;
        }
        else
        {
            goNeed.transform.GetChild(0).GetComponent<GuiBagItem>().SetIconSpriteGray(false);
            goNeed.transform.GetChild(2).GetComponent<UILabel>().text = num + "/" + cost_cnt;
        }
        goNeed.transform.GetChild(1).GetComponent<UILabel>().text = (string)LoadConfigManager.svrItemConfig.get_item_conf((uint)cost_itm)["conf"]["itemname"];
        needMaterials.Add(cost_itm);
        SetBbisBagItem2(needMaterials);
        NeedTpid = (uint)cost_itm;
	}

    public void OnClickBuyAttachedNeedItem()
    {
        // Opens the shop for NeedTpid with mktp 1 and gift_cid -1; nothing happens before a piece
        // has been shown.
        if (NeedTpid > 0)
        {
            TempShop shopTemp = new TempShop();
            shopTemp.tpid = NeedTpid;
            shopTemp.mktp = 1;
            shopTemp.buyType = "shop";
            shopTemp.gift_cid = -1;
            UIToolTipManager.Instance.ShowShopSecondPad(true, shopTemp);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        }
    }

	public void OnClickBtnAttached()
	{
        // Attach button. It repeats the display lookup and stops at level 10 or more (forge10).
        // cost_itm and cost_cnt come from the current level, gold from the current level when
        // nothing is attached or from the next level otherwise. Item count is checked before gold,
        // and then eqp_adhere is sent.
        if (topItem.bagItem == null)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge9"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        BagItem item = topItem.bagItem;
        topItem.posType = PositionType.None;

        int cost_gold = 0;
        int rate = 0;
        Variant group = LoadConfigManager.svrItemConfig.get_eqp_addition_att_grp(item.GetBaseItemTempValue("addition_att_grp"));
        bool IsEmpy = false;
        int att_id = (int)item.info.addition_att.att_id;
        int att_lvl = (int)item.info.addition_att.att_lvl;
        if (att_id == 0)
        {
            att_id = 1;
            IsEmpy = true;
        }

        Variant grp = LoadConfigManager.svrItemConfig.get_addition_att_lvl(group["group"][att_id]["name"]);
        if (att_lvl >= 10)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge10"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        Variant currentLevel = grp["att_lvl"][att_lvl];
        Variant nextLevel = grp["att_lvl"][att_lvl + 1];
        int cost_itm = currentLevel["cost_itm"];
        int cost_cnt = currentLevel["cost_cnt"];

        if (IsEmpy)
        {
            cost_gold = currentLevel["gold"];
            rate = currentLevel["rate"];
        }
        else
        {
            cost_gold = nextLevel["gold"];
            rate = nextLevel["rate"];
        }

        if (PlayerManager.bagPacks.GetItemCount(cost_itm) < cost_cnt)
        {
            UIToolTipManager.Instance.ShowPopTipMessage((string)LoadConfigManager.svrItemConfig.get_item_conf((uint)cost_itm)["conf"]["itemname"] + SystemManager.database.GetLanguagePark("newpanel", "forge12"), PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }
        if (PlayerManager.characterInfo.gold < cost_gold)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge11"), PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }

        eqp_adhere(item.info.id);
        GameManager.audioManager.PlayAndCacheSoundWithName("jm_dzqh_1");
	}

    public void OnClickRemoveAttached()
    {
        if (topItem.bagItem == null)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge9"), PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }

        // Removal needs an attached attribute: att_id 0 stops with forge36, otherwise a
        // confirmation dialog calls OnRemoveAttachedSure.
        if (topItem.bagItem.info.addition_att.att_id == 0)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge36"), PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }
        UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("newpanel", "forge37"), OnRemoveAttachedSure);
    }

    public void OnRemoveAttachedSure()
    {
        // Removal needs at least one item of template 532 in the bag; without it the shop opens
        // for that template instead. With one, the request goes out only while topItem still holds
        // a piece with an attribute.
        if (PlayerManager.bagPacks.GetItemCount(532) > 0)
        {
            if (topItem.bagItem != null && topItem.bagItem.info.addition_att.att_id > 0)
            {
                eqp_adhere_del(topItem.bagItem.info.id);
            }
        }
        else
        {
            TempShop shopTemp = new TempShop();
            shopTemp.tpid = 532;
            shopTemp.mktp = 1;
            shopTemp.buyType = "shop";
            shopTemp.gift_cid = -1;
            UIToolTipManager.Instance.ShowShopSecondPad(true, shopTemp);
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    public void WhenEquipAttachedChange(uint id)
    {
        // Redraws the attach page when the changed piece is the one shown; topItem.bagItem must
        // not be null.
        if (topItem.bagItem.info.id == id)
        {
            SetAttachedPanelByBageItem(topItem.bagItem);
        }
    }

    ///////////////////////////////////////// 灵兽转职 BtnPetChange/////////////////////////////////////
    
    private void InitPanelPetChange()
    {
        // Pet-change page setup. The default hides tfPetNeed, and the steps below show it again
        // with every row blanked and its name label set to forge41, so the cost rows look empty
        // until a piece is chosen.
        SetPetChangePanelDefault();
        PetItemName.text = string.Empty;
        PetItemScore.text = string.Empty;
        PetModel.gameObject.SetActive(false);
        topItem.transform.localPosition = new Vector3(-284f, 453f, 0);
        labTitle.LoadTextureNow("lingshouzhuaizhi");
        labList1Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge15");
        labList2Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge39");
        labList3Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge40");
        for (int i = 0; i < gbisBagItem1.Length; i++)
        {
            gbisBagItem1[i].SetValue((BagItem)null);
        }
        for (int i = 0; i < gbisBagItem2.Length; i++)
        {
            gbisBagItem2[i].SetValue((BagItem)null);
        }
        //穿入装备背包装备
        for (int i = 0; i < gbisBagItem3.Length; i++)
        {
            gbisBagItem3[i].SetValue((BagItem)null);
        }
        tfPetNeed.gameObject.SetActive(true);

        for (int i = 0; i < tfPetNeed.childCount; i++)
        {
            tfPetNeed.GetChild(i).GetComponentInChildren<GuiBagItem>().SetValue((BagItem)null);
            tfPetNeed.transform.GetChild(i).GetChild(2).GetComponent<UILabel>().text = string.Empty;
            tfPetNeed.transform.GetChild(i).GetChild(1).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "forge41");
        }
        PutPetInBag();
    }
    //设置bagItem的点击事件
	public void OnClickPetBagItems1(GuiBagItem gbi)
	{
        // List 1 and 3 handler for the pet page; empty cells are ignored.
        if (gbi.bagItem == null)
            return;
        SetPetPanelByBageItem(gbi.bagItem);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

    void OnDragPet(GameObject go, Vector2 deltaPos)
    {
        // The rotation component is added to the dragged object's first child on the first drag
        // and receives every later drag delta.
        if (PetModelrotation == null)
        {
            PetModelrotation = go.transform.GetChild(0).gameObject.AddComponent<UIDragRotation>();
        }
        if (PetModelrotation != null)
        {
            PetModelrotation.OnDragObject(deltaPos);
        }
    }

    public void SetPetPanelByBageItem(BagItem bi)
    {
        // Shows a piece on the pet page. It spawns the avatar model, then draws one attribute row
        // per transfer_att entry at child idx, prefixing rows whose idx is below info.t_lvl with
        // [00ff00]. Costs come from the entry whose idx equals t_lvl, with entry 0 drawn first as
        // a fallback. Example: t_lvl 2 with entries idx 0, 1 and 2 marks rows 0 and 1, then shows
        // entry 2's gold, rate and items; with t_lvl past every idx, entry 0's costs stay. List 2
        // is refilled from those items.
        topItem.SetValue(bi);
        topItem.posType = PositionType.None;
        topItem.transform.localPosition = new Vector3(-284f, 453f, 0);
        PetItemName.text = SystemManager.database.GetLanguagePark("itemname",bi.info.tpid.ToString());
        PetItemScore.text = string.Empty + UIUtility.GetCombpt(bi.info,null).ToString();
        PetModel.gameObject.SetActive(true);
        PetModel.SpawnNuiModel(PetModel.transform, bi.baseItemTemp["conf"]["avatar"], 80, -150, null);
		tfPetAtts.gameObject.SetActive(true);
		tfPetNeed.gameObject.SetActive(true);
		foreach (UILabel ul in tfPetAtts.GetComponentsInChildren<UILabel>(true))
		{
			ul.text = string.Empty;
		}
        needMaterials.Clear();

        Variant info = LoadConfigManager.svrItemConfig.GetTransferAttGrpById((int)bi.GetBaseItemTempValue("transfer_att_grp"));
        int num = info["transfer_att"].Count;
        int itempLevel = (int)bi.info.t_lvl;
        for (int i = 0; i < num; i++)
        {
            int index = info["transfer_att"][i]["idx"];
            for (int j = 0; j < info["transfer_att"][i]["att"][0].StrKeys.Count; j++)
            {
                string skill = info["transfer_att"][i]["att"][0].StrKeys[j];
                Variant att = info["transfer_att"][i]["att"][0]._dct[j];
                if (itempLevel > index)
                {
                    tfPetAtts.GetChild(index).GetComponent<UILabel>().text = "[00ff00]" + SystemManager.database.GetLanguagePark("newpanel","tool" + (index+1)) + SystemManager.database.GetLanguagePark("newpanel", "forge42") + DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", skill), new String[] { "[7afa69]" + att.ToString() }) + "[-]";
                }
                else
                {
                    tfPetAtts.GetChild(index).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "tool" + (index + 1)) + SystemManager.database.GetLanguagePark("newpanel", "forge42") + DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", skill), new String[] { "[7afa69]" + att.ToString() });
                }
            }
            // A later matching entry clears the materials gathered from entry 0 before adding its
            // own.
            if (index == itempLevel || i == 0)
            {
                if (i != 0)
                {
                    needMaterials.Clear();
                }
                if ((int)info["transfer_att"][i]["cost_gold"] > PlayerManager.characterInfo.gold)
                {
                    labPetCoinNum.text = "[f90808]" + info["transfer_att"][i]["cost_gold"];
                }
                else
                {
                    labPetCoinNum.text = info["transfer_att"][i]["cost_gold"].ToString();
                }
                labPetRateNum.text = SystemManager.database.GetLanguagePark("newpanel", "forge13") + info["transfer_att"][i]["rate"].ToString() + "%";
                // Row 1 of tfPetNeed is shown only when there is more than one cost item; the loop
                // below writes row j for each cost item.
                if (info["transfer_att"][i]["cost_itm"].Count > 1)
                {
                    tfPetNeed.GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    tfPetNeed.GetChild(1).gameObject.SetActive(false);
                }
                PetNeeditem = new List<uint>();
                for (int j = 0; j < info["transfer_att"][i]["cost_itm"].Count; j++)
                {
                    int itmid = info["transfer_att"][i]["cost_itm"][j]["itmid"];
                    int cnt   = info["transfer_att"][i]["cost_itm"][j]["cnt"];
                    string redName = string.Empty;
                    PetNeeditem.Add((uint)itmid);
                    needMaterials.Add(itmid);
                    tfPetNeed.transform.GetChild(j).transform.name = j.ToString();
                    tfPetNeed.transform.GetChild(j).GetChild(0).GetComponent<GuiBagItem>().SetValue(itmid);
                    tfPetNeed.transform.GetChild(j).GetChild(3).GetComponent<UIButton>().onClick.Clear();
                    BagItem temp = tfPetNeed.transform.GetChild(j).GetChild(0).GetComponent<GuiBagItem>().bagItem;
                    // temp is declared inside the loop, so each buy button's delegate holds its
                    // own row's item; the old delegates were cleared first so they do not pile up
                    // on redraws.
                    EventDelegate.Add(tfPetNeed.transform.GetChild(j).GetChild(3).GetComponent<UIButton>().onClick, new EventDelegate(delegate()
                    {
                        OnClickBuyPetNeeditem(temp);
                    }));
                    tfPetNeed.transform.GetChild(j).GetChild(0).GetComponent<GuiBagItem>().posType = PositionType.None;
                    tfPetNeed.transform.GetChild(j).GetChild(1).GetComponent<UILabel>().text = (string)LoadConfigManager.svrItemConfig.get_item_conf((uint)itmid)["conf"]["itemname"];
                    if (PlayerManager.bagPacks.GetItemCount(itmid) < cnt)
                    {
                        redName = "[F30707FF]";
                    }
                    tfPetNeed.transform.GetChild(j).GetChild(2).GetComponent<UILabel>().text = redName + PlayerManager.bagPacks.GetItemCount(itmid) + "/" + cnt.ToString();
                }
            }
        }
        SetBbisBagItem2(needMaterials);
    }
    public void OnClickPetBagItems2(GuiBagItem gbi)
	{

	}
	public void OnClickBtnPetChange()
	{
        // Pet-change button. A t_lvl of at least the entry count stops with forge43. The entry
        // whose idx equals t_lvl gives gold and cost items; each item is checked against the bag
        // (item name + forge12), then gold is checked (forge11). When no entry has that idx, gold
        // stays 0 and the cost list is empty. Template costs are then turned into per-stack costs
        // and sent through eqp_transfar.
        if (topItem.bagItem == null)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge9"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        BagItem bi = topItem.bagItem;
        Variant info = LoadConfigManager.svrItemConfig.GetTransferAttGrpById((int)bi.GetBaseItemTempValue("transfer_att_grp"));
        int num = info["transfer_att"].Count;
        int itempLevel = (int)bi.info.t_lvl;
        if (itempLevel >= num)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge43"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        int itemGold = 0;
        List<msg_cost_itms> needItem = new List<msg_cost_itms>();
        for (int i = 0; i < num; i++)
        {
            int index = info["transfer_att"][i]["idx"];
            if (index == itempLevel)
            {
                itemGold = info["transfer_att"][i]["cost_gold"];
                for (int j = 0; j < info["transfer_att"][i]["cost_itm"].Count; j++)
                {
                    int itmid = info["transfer_att"][i]["cost_itm"][j]["itmid"];
                    int cnt = info["transfer_att"][i]["cost_itm"][j]["cnt"];
                    msg_cost_itms temp = new msg_cost_itms();
                    temp.id = (uint)itmid;
                    temp.cnt = (uint)cnt;
                    needItem.Add(temp);
                    if (PlayerManager.bagPacks.GetItemCount(itmid) < cnt)
                    {
                        UIToolTipManager.Instance.ShowPopTipMessage((string)LoadConfigManager.svrItemConfig.get_item_conf((uint)itmid)["conf"]["itemname"] + SystemManager.database.GetLanguagePark("newpanel", "forge12"), PopTipMsgType.SYSMSG_TYPE_RB1);
                        return;
                    }
                }
                break;
            }
		}
        if (itemGold > PlayerManager.characterInfo.gold)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge11"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        // Each template cost is split over the player's stacks of that template in bag order,
        // taking whole stacks until one can cover the rest. Example: 5 needed with stacks of 3 and
        // 4 gives {first stack, 3} and {second stack, 2}.
        List<msg_cost_itms> temp1 = new List<msg_cost_itms>();
        for (int j = 0; j < needItem.Count; j++)
        {
            int num1 = 0;
            foreach (KeyValuePair<uint, BagItem> kvp in PlayerManager.bagPacks.BagItemPackIndexs)
            {
                if (kvp.Value.info.tpid == needItem[j].id)
                {
                    if (kvp.Value.info.cnt >= needItem[j].cnt - num1)
                    {
                        msg_cost_itms temp2 = new msg_cost_itms();
                        temp2.id = kvp.Value.info.id;
                        temp2.cnt = (uint)(needItem[j].cnt - num1);
                        temp1.Add(temp2);
                        break;
                    }
                    else
                    {
                        msg_cost_itms temp2 = new msg_cost_itms();
                        temp2.id = kvp.Value.info.id;
                        temp2.cnt = kvp.Value.info.cnt;
                        num1 += (int)kvp.Value.info.cnt;
                        temp1.Add(temp2);
                    }
                }
            }
        }
        GameManager.audioManager.PlayAndCacheSoundWithName("jm_dzqh_1");
        eqp_transfar(bi.info.id, temp1);
    }
    public void OnClickBuyPetNeeditem(BagItem item)
    {
        // Buy button of a pet cost row: template 551 opens the shop for one unit; any other item
        // shows where it can be obtained, with a callback that reopens this pad on the pet page
        // (id 3).
        if (item.info.tpid == 551)
        {
            TempShop shopTemp = new TempShop();
            shopTemp.buyType = "shop";
            shopTemp.tpid = item.info.tpid;
            shopTemp.npcid = 0;
            shopTemp.mktp = 1;
            shopTemp.buydata = null;
            shopTemp.gift_cid = -1;
            shopTemp.cnt = 1;
            UIToolTipManager.Instance.ShowShopSecondPad(true, shopTemp);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        }
        else
        {
            PadBase.cachePb = null;
            PadBase.callback = null;
            PadBase.needCallBack = true;
            PadBase.callback = () =>
            {
                ShowPad(true, 3);
            };
            UIToolTipManager.Instance.ShowItemOrigian(true, item);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        }
    }
    private void PutPetInBag()
    {
        // Pieces with transfer_att_grp that isEqpTimeOut does not report go to list 1 from the
        // equipped pack and to list 3 from the bag, each up to 30.
        int n = 0;
        foreach (KeyValuePair<uint, EquipmentItem> kvp in PlayerManager.bagPacks.EquipmentPackIndexs)
        {
            EquipmentItem eqi = kvp.Value;
            if (eqi.GetBaseItemTempValue("transfer_att_grp") == null)
            {
                continue;
            }
            else
            {
                if (PlayerManager.bagPacks.isEqpTimeOut(eqi.info))
                {
                    continue;
                }
                gbisBagItem1[n].SetValue(eqi);
                gbisBagItem1[n].ActionOnClick = OnClickPetBagItems1;
                n++;
                if (n >= 30)
                {
                    break;
                }
            }
        }
        n = 0;
        foreach (KeyValuePair<uint, BagItem> kvp in PlayerManager.bagPacks.BagItemPackIndexs)
        {
            BagItem b = kvp.Value;
            if (b.GetBaseItemTempValue("transfer_att_grp") == null)
            {
                continue;
            }
            else
            {
                if (PlayerManager.bagPacks.isEqpTimeOut(b.info))
                {
                    continue;
                }
                gbisBagItem3[n].SetValue(b);
                gbisBagItem3[n].ActionOnClick = OnClickPetBagItems1;
                n++;
                if (n >= 30)
                {
                    break;
                }
            }
        }
	}
    private void SetPetChangePanelDefault()
    {
        // Empty pet view: detail cleared, attribute and cost groups hidden, cost 0 and rate 0%.
        topItem.SetValue((BagItem)null);
        PetItemName.text = string.Empty;
        PetItemScore.text = string.Empty;
        tfPetAtts.gameObject.SetActive(false);
        tfPetNeed.gameObject.SetActive(false);
        labPetCoinNum.text = "0";
        labPetRateNum.text = SystemManager.database.GetLanguagePark("newpanel", "forge13") + " 0%";

    }

    public void WhenPetChange(uint id)
    {
        // Redraws the pet page when the changed piece is the one shown; topItem.bagItem must not
        // be null.
        if (topItem.bagItem.info.id == id)
        {
            SetPetPanelByBageItem(topItem.bagItem);
        }
    }

    ///////////////////////////////////////// 装备附魂 BtnEquipmentAttSoul/////////////////////////////////////
    private void InitPanelEquipmentAttSoul()
    {
        // Soul page setup; its list names match the recovery page, which uses the same list
        // filler.
        SetEquipmentAttSoulPanelDefault();
        topItem.transform.localPosition = new Vector3(-150f, -40f, 0);
        labTitle.LoadTextureNow("zhuangbeifuhun");
        labList1Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge15");
        labList2Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge45");
        labList3Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge17");
        SoulItemName.text = string.Empty;
        SoulItemScore.text = string.Empty;
        SoulIcon.spriteName = GUIManager.BagPanel.BagLinkTips.GetIcon("soul");
        for (int i = 0; i < gbisBagItem1.Length; i++)
        {
            gbisBagItem1[i].SetValue((BagItem)null);
        }
        for (int i = 0; i < gbisBagItem2.Length; i++)
        {
            gbisBagItem2[i].SetValue((BagItem)null);
        }
        //穿入装备背包装备
        for (int i = 0; i < gbisBagItem3.Length; i++)
        {
            gbisBagItem3[i].SetValue((BagItem)null);
        }
        PutEquipmentAttSoulInBag();
    }

    public void SetEquipmentAttSoulPanelByBageItem(BagItem bi)
    {
        // Shows a piece on the soul page. maxLvl is the highest lvl in fh_lvl, read through keys 1
        // to the count of _intDct, so those keys need to be contiguous. The level pair shows
        // info.fh and info.fh + 1, or info.fh twice at max, and the slider fills info.fh / maxLvl,
        // so 3 of 10 gives 0.3. The attribute labels use the first GetfhSoulAttInfo entry, and a
        // nextvalue of 0 hides the next label.
        topItem.SetValue(bi);
        topItem.transform.localPosition = new Vector3(-150f, -40f, 0);
        topItem.posType = PositionType.None;
        SoulItemName.text = SystemManager.database.GetLanguagePark("itemname",bi.info.tpid.ToString());
        SoulItemScore.text = string.Empty + UIUtility.GetCombpt(bi.info,null).ToString();
        needMaterials.Clear();

        int flvl = (int)bi.info.fh;
        Variant fhSoul = LoadConfigManager.svrItemConfig.GetfhSoulLvlByGrp((int)bi.GetBaseItemTempValue("eqp_fh_grp"));
        Variant fhSoulLvl = fhSoul["fh_lvl"];
        List<Variant> fhAtt = LoadConfigManager.svrItemConfig.GetfhSoulAttInfo((int)bi.GetBaseItemTempValue("pos"),flvl);
        int maxLvl = 0;
        for (int i = 1; i <= fhSoulLvl._intDct.Count; i++)
        {
            if (fhSoulLvl[i]["lvl"] > maxLvl)
            {
                maxLvl = (int)fhSoulLvl[i]["lvl"];
            }
        }
        if (flvl >= maxLvl)
        {
            labAttSoulLevelFrom.text = UIUtility.ConvertToSpecNum(flvl.ToString(), "y");
            labAttSoulLevelTo.text = UIUtility.ConvertToSpecNum(flvl.ToString(), "y");
            sliderCurrentSoulValue.fillAmount = 1;
        }
        else
        {
            labAttSoulLevelFrom.text = UIUtility.ConvertToSpecNum(flvl.ToString(), "y");
            labAttSoulLevelTo.text = UIUtility.ConvertToSpecNum((flvl + 1).ToString(), "y");
            sliderCurrentSoulValue.fillAmount = flvl/(float)maxLvl;
        }
        labSoulAttFrom.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", (string)fhAtt[0]["name"]), new String[] { fhAtt[0]["value"].ToString() });
        if (fhAtt[0]["nextvalue"] == 0)
        {
            labSoulAttTo.gameObject.SetActive(false);
            labSoulAttTo.text = SystemManager.database.GetLanguagePark("newpanel","forge46");
        }
        else
        {
            labSoulAttTo.gameObject.SetActive(true);
            labSoulAttTo.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", (string)fhAtt[0]["name"]), new String[] { fhAtt[0]["nextvalue"].ToString() });
        }
        // At max the level is clamped, so no entry matches lvl + 1 and the cost stays "0".
        // Otherwise the cost is the fhpt of the entry with lvl info.fh + 1, green when
        // characterInfo.fhpt covers it and red when it does not.
        if(flvl >= maxLvl)
        {
            flvl = maxLvl;
        }
        labSoulCost.color = Color.green;
        labSoulCost.text = "0";
        for (int i = 1; i <= fhSoulLvl._intDct.Count; i++)
        {
            if (fhSoulLvl[i]["lvl"] == flvl + 1)
            {
                if (PlayerManager.characterInfo.fhpt >= (int)fhSoulLvl[i]["fhpt"])
                {
                    labSoulCost.color = Color.green;
                    labSoulCost.text = fhSoulLvl[i]["fhpt"];
                }
                else
                {
                    labSoulCost.color = Color.red;
                    labSoulCost.text = fhSoulLvl[i]["fhpt"];
                }
                break;
            }
        }
        labSoulOwn.text = PlayerManager.characterInfo.fhpt.ToString();
        // Materials for both soul pages come from GetSmithyUIItms(6, -1); each entry's itm goes
        // into needMaterials and then into list 2.
        Variant SoulMaterial = LoadConfigManager.clientGeneralConfig.GetSmithyUIItms(6,-1);
        for (int i = 0; i < SoulMaterial.Count; i++)
        {
            needMaterials.Add(SoulMaterial[i]["itm"]);
        }
        SetBbisBagItem2(needMaterials);
    }
    //设置bagItem的点击事件
    public void OnClickEquipmentAttSoulBagItems1(GuiBagItem gbi)
    {
        if (gbi.bagItem == null)
            return;
        SetEquipmentAttSoulPanelByBageItem(gbi.bagItem);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    //设置bagItem的点击事件
    public void OnClickEquipmentAttSoulBagItems2(GuiBagItem gbi)
    {

    }
    public void OnClickBtnAttSoul()
    {
        // Soul button: looks up the fhpt needed for lvl info.fh + 1 and the highest lvl, stops at
        // max (forge10) or when characterInfo.fhpt is short (forge47), then sends eqp_fh. If no
        // entry has lvl info.fh + 1, the need stays 0.
        if (topItem.bagItem == null)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge9"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        BagItem bi = topItem.bagItem;
        int flvl = (int)bi.info.fh;
        Variant fhSoul = LoadConfigManager.svrItemConfig.GetfhSoulLvlByGrp((int)bi.GetBaseItemTempValue("eqp_fh_grp"));
        Variant fhSoulLvl = fhSoul["fh_lvl"];
        int maxLvl = 0;
        int needFhpt = 0;
        for (int i = 1; i <= fhSoulLvl._intDct.Count; i++)
        {
            if (fhSoulLvl[i]["lvl"] == flvl + 1)
            {
                needFhpt = (int)fhSoulLvl[i]["fhpt"];
            }
            if (fhSoulLvl[i]["lvl"] > maxLvl)
            {
                maxLvl = (int)fhSoulLvl[i]["lvl"];
            }
        }
        if (flvl >= maxLvl)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge10"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        if (PlayerManager.characterInfo.fhpt < needFhpt)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge47"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        GameManager.audioManager.PlayAndCacheSoundWithName("jm_dzqh_1");
        eqp_fh(bi.info.id);
    }

    public void WhenSoluLevelChange(uint id, bool isEquiped = true)
    {
        // Redraws the soul or recovery detail when the changed piece is shown, then refreshes the
        // first cell holding that id: in list 1 when isEquiped is true and in list 3 when it is
        // false. topItem.bagItem must not be null.
        if (topItem.bagItem.info.id == id)
        {
            if (currentPage == "BtnEquipmentAttSoul")
            {
                SetEquipmentAttSoulPanelByBageItem(topItem.bagItem);
            }
            else if (currentPage == "BtnEecoverySoul")
            {
                SetRecoverySoulPanelByBageItem(topItem.bagItem);
            }
        }
        if (isEquiped)
        {
            for (int i = 0; i < gbisBagItem1.Length; i++)
            {
                if (gbisBagItem1[i].bagItem != null && gbisBagItem1[i].bagItem.info.id == id)
                {
                    gbisBagItem1[i].UpdateBagItemShow();
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < gbisBagItem3.Length; i++)
            {
                if (gbisBagItem3[i].bagItem != null && gbisBagItem3[i].bagItem.info.id == id)
                {
                    gbisBagItem3[i].UpdateBagItemShow();
                    break;
                }
            }
        }
    }

    public void UpdateSoluValue()
    {
        // Updates the owned value on either soul page while the pad is active. On the soul page
        // the cost colour is recomputed by parsing labSoulCost's text, so that label must hold a
        // plain integer, as the detail and default methods leave it.
        if (gameObject.activeInHierarchy && currentPage == "BtnEquipmentAttSoul")
        {
            labSoulOwn.text = PlayerManager.characterInfo.fhpt.ToString();
            if (PlayerManager.characterInfo.fhpt >= int.Parse(labSoulCost.text))
            {
                labSoulCost.color = Color.green;
            }
            else
            {
                labSoulCost.color = Color.red;
            }
                
        }
        else if (gameObject.activeInHierarchy && currentPage == "BtnEecoverySoul")
        {
            labReSoulOwn.text = PlayerManager.characterInfo.fhpt.ToString();
        }
    }

    // The role or the bag changed while the pad is open: the current page's own hook redraws the chosen piece.
    public void UpdateTopItem()
    {
        // Returns when the pad is hidden or nothing is chosen. The strengthen page redraws
        // directly; the other pages go through their When... hook with the piece's own id, so the
        // hook's id check always passes. Any page other than the four named ones, an empty
        // currentPage included, reaches WhenSoluLevelChange.
        if (!gameObject.activeInHierarchy || topItem.bagItem == null)
        {
            return;
        }
        uint id = topItem.bagItem.info.id;
        if (currentPage == "BtnStrengthen")
        {
            SetStrengthenPanelByBageItem(topItem.bagItem);
        }
        else if (currentPage == "BtnInlay")
        {
            WhenEquipStoneChange(id);
        }
        else if (currentPage == "BtnAttached")
        {
            WhenEquipAttachedChange(id);
        }
        else if (currentPage == "BtnPetChange")
        {
            WhenPetChange(id);
        }
        else
        {
            WhenSoluLevelChange(id);
        }
    }

    private void PutEquipmentAttSoulInBag()					//放战甲腰
    {
        // Fills lists 1 and 3 for both soul pages with pieces whose pos is above 15 (list 3 also
        // requires type 1), up to 30 each. The click handler is chosen from currentPage; on any
        // other page a filled cell keeps whatever handler it had.
        int n = 0;
        foreach (KeyValuePair<uint, EquipmentItem> kvp in PlayerManager.bagPacks.EquipmentPackIndexs)
        {
            EquipmentItem eqi = kvp.Value;
            if (eqi.GetBaseItemTempValue("pos") <= 15)
            {
                continue;
            }
            else
            {
                gbisBagItem1[n].SetValue(eqi);
                if (currentPage == "BtnEquipmentAttSoul")
                {
                    gbisBagItem1[n].ActionOnClick = OnClickEquipmentAttSoulBagItems1;
                }
                else if (currentPage == "BtnEecoverySoul")
                {
                    gbisBagItem1[n].ActionOnClick = OnClickEecoverySoulBagItems1;
                }
                n++;
                if (n >= 30)
                {
                    break;
                }
            }
        }
        n = 0;
        foreach (KeyValuePair<uint, BagItem> kvp in PlayerManager.bagPacks.BagItemPackIndexs)
        {
            BagItem eqi = kvp.Value;
            if (eqi.GetBaseItemTempValue("type") != 1)
            {
                continue;
            }
            else if (eqi.GetBaseItemTempValue("pos") <= 15)
            {
                continue;
            }
            else
            {
                gbisBagItem3[n].SetValue(eqi);
                if (currentPage == "BtnEquipmentAttSoul")
                {
                    gbisBagItem3[n].ActionOnClick = OnClickEquipmentAttSoulBagItems1;
                }
                else if (currentPage == "BtnEecoverySoul")
                {
                    gbisBagItem3[n].ActionOnClick = OnClickEecoverySoulBagItems1;
                }
                n++;
                if (n >= 30)
                {
                    break;
                }
            }
        }
    }

    public void OnClickFHItem()
    {
        // Walks the Getfh_buyitem list and, on its last pass, opens the shop for the first entry's
        // tpid with mktp 1 and gift_cid -1; an empty list opens nothing.
        int jumpNum = 0;
        Variant fh_buyitem = LoadConfigManager.clientGeneralConfig.Getfh_buyitem();
        for (int i = 0; i < fh_buyitem.Count; i++)
        {
            Variant buyitem = fh_buyitem[i];
            uint count = PlayerManager.bagPacks.pkg_get_item_count_bytpid(buyitem["tpid"]);
            Variant item = LoadConfigManager.svrItemConfig.get_item_conf(buyitem["tpid"]);
            Variant item1 = LoadConfigManager.svrItemConfig.get_item_conf(fh_buyitem[0]["tpid"]);
            if (jumpNum == fh_buyitem.Count - 1)
            {
                TempShop shopTemp = new TempShop();
                shopTemp.tpid = fh_buyitem[0]["tpid"];
                shopTemp.mktp = 1;
                shopTemp.gift_cid = -1;
                shopTemp.buyType = "shop";
                UIToolTipManager.Instance.ShowShopSecondPad(true, shopTemp);
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            }
            jumpNum++;
        }
    }

    private void SetEquipmentAttSoulPanelDefault()
    {
        // Empty soul view; the owned value still shows characterInfo.fhpt.
        topItem.SetValue((BagItem)null);
        SoulItemName.text = string.Empty;
        SoulItemScore.text = string.Empty;
        labAttSoulLevelFrom.text = UIUtility.ConvertToSpecNum("0","y");
        labAttSoulLevelTo.text = UIUtility.ConvertToSpecNum("0", "y");
        sliderCurrentSoulValue.fillAmount = 0;
        labSoulAttFrom.text = string.Empty;
        labSoulAttTo.text = string.Empty;
        labSoulAttTo.gameObject.SetActive(false);
        labSoulCost.text =  "0";
        labSoulOwn.text = PlayerManager.characterInfo.fhpt.ToString();
    }

    private void InitPanelEecoverySoul()
    {
        // Recovery page setup; it shares PutEquipmentAttSoulInBag, which gives cells
        // OnClickEecoverySoulBagItems1 because currentPage is already set.
        SetRecoverSoulPanelDefault();
        ReSoulItemName.text = string.Empty;
        ReSoulItemScore.text = string.Empty;
        topItem.transform.localPosition = new Vector3(-150f, -40f, 0);
        labTitle.LoadTextureNow("hunlihuishou");
        labList1Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge15");
        labList2Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge45");
        labList3Name.text = SystemManager.database.GetLanguagePark("newpanel", "forge17");
        for (int i = 0; i < gbisBagItem1.Length; i++)
        {
            gbisBagItem1[i].SetValue((BagItem)null);
        }
        for (int i = 0; i < gbisBagItem2.Length; i++)
        {
            gbisBagItem2[i].SetValue((BagItem)null);
        }
        //穿入装备背包装备
        for (int i = 0; i < gbisBagItem3.Length; i++)
        {
            gbisBagItem3[i].SetValue((BagItem)null);
        }

        PutEquipmentAttSoulInBag();
    }

    public void OnClickEecoverySoulBagItems1(GuiBagItem gbi)
    {
        // List 1 and 3 handler for the recovery page; empty cells are ignored.
        if (gbi.bagItem == null)
            return;
        SetRecoverySoulPanelByBageItem(gbi.bagItem);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    public void OnClickRecoverySoulBagItems2(GuiBagItem gbi)
    {
        // List 2 handler given to cells added on either soul page; it passes the item's info to
        // sister_helper_notice.
        PlayerManager.bagPacks.sister_helper_notice(gbi.bagItem.info);
    }

    public void OnClickButtonRecoverySoul()
    {
        // Recovery button: needs a chosen piece and an info.fh above 0 (forge49 otherwise), then
        // sends eqp_fh_recover.
        if (topItem.bagItem == null)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge9"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        BagItem bi = topItem.bagItem;
        int flvl = (int)bi.info.fh;

        if (flvl == 0)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "forge49"), PopTipMsgType.SYSMSG_TYPE_RB1);
            return;
        }
        GameManager.audioManager.PlayAndCacheSoundWithName("jm_dzqh_1");
        eqp_fh_recover(bi.info.id);
    }

    public void SetRecoverySoulPanelByBageItem(BagItem bi)
    {
        // Shows a piece on the recovery page with the same maxLvl and slider rule as the soul
        // page; the target attribute reads 0, labReSoulNum shows GetfhSoulRecyleFhptByLv for
        // info.fh, and list 2 gets the same material set.
        topItem.transform.localPosition = new Vector3(-150f, -40f, 0);
        topItem.SetValue(bi);
        topItem.posType = PositionType.None;
        ReSoulItemName.text = SystemManager.database.GetLanguagePark("itemname",bi.info.tpid.ToString());
        ReSoulItemScore.text = string.Empty + UIUtility.GetCombpt(bi.info,null).ToString();
        needMaterials.Clear();

        int flvl = (int)bi.info.fh;
        Variant fhSoul = LoadConfigManager.svrItemConfig.GetfhSoulLvlByGrp((int)bi.GetBaseItemTempValue("eqp_fh_grp"));
        Variant fhSoulLvl = fhSoul["fh_lvl"];
        List<Variant> fhAtt = LoadConfigManager.svrItemConfig.GetfhSoulAttInfo((int)bi.GetBaseItemTempValue("pos"), flvl);
        int maxLvl = 0;
        for (int i = 1; i <= fhSoulLvl._intDct.Count; i++)
        {
            if (fhSoulLvl[i]["lvl"] > maxLvl)
            {
                maxLvl = (int)fhSoulLvl[i]["lvl"];
            }
        }
        if (flvl >= maxLvl)
        {
            labReSoulLevelFrom.text = UIUtility.ConvertToSpecNum(flvl.ToString(), "y");
            sliderCurrentReSoulValue.fillAmount = 1;
        }
        else
        {
            labReSoulLevelFrom.text = UIUtility.ConvertToSpecNum(flvl.ToString(), "y");
            sliderCurrentReSoulValue.fillAmount = flvl / (float)maxLvl;
        }
        labReSoulAttFrom.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", (string)fhAtt[0]["name"]),new String[]{fhAtt[0]["value"].ToString()});
        labReSoulAttTo.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("tips_attr_name", (string)fhAtt[0]["name"]), new String[] { "0" });
        labReSoulNum.text = LoadConfigManager.svrItemConfig.GetfhSoulRecyleFhptByLv(flvl).ToString();
        labReSoulOwn.text = PlayerManager.characterInfo.fhpt.ToString();
        Variant SoulMaterial = LoadConfigManager.clientGeneralConfig.GetSmithyUIItms(6, -1);
        for (int i = 0; i < SoulMaterial.Count; i++)
        {
            needMaterials.Add(SoulMaterial[i]["itm"]);
        }
        SetBbisBagItem2(needMaterials);
    }

    private void SetRecoverSoulPanelDefault()
    {
        topItem.SetValue((BagItem)null);
        labReSoulLevelFrom.text = UIUtility.ConvertToSpecNum("0", "y");
        labReSoulLevelTo.text = UIUtility.ConvertToSpecNum("0", "y");
        sliderCurrentReSoulValue.fillAmount = 0;
        labReSoulAttFrom.text= string.Empty;
        labReSoulAttTo.text = string.Empty;
        labReSoulNum.text = "0";
        labReSoulOwn.text = PlayerManager.characterInfo.fhpt.ToString();
    }

    /////////////////////////////////////////背包列表变化 会调用/////////////////////////////////////
    public void AddBagItemForBagItemPack(BagItem bi)
    {
        // Adds one new bag item to the open page without a rebuild. The item goes into the first
        // empty cell of the list it belongs to and the method returns, so it lands in one list at
        // most. When that list has no empty cell the search falls through to the next check and
        // may end with nothing placed. Nothing happens while the pad is hidden.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (currentPage == "BtnStrengthen")
        {
            // Strengthen: type 1 pieces with pos 15 or below go to list 3; items whose template is
            // in needMaterials go to list 2.
            if (bi.GetBaseItemTempValue("type") == 1 && bi.GetBaseItemTempValue("pos") <= 15)
            {
                for (int i = 0; i < gbisBagItem3.Length; i++)
                {
                    if (gbisBagItem3[i].bagItem == null)
                    {
                        gbisBagItem3[i].SetValue(bi);
                        gbisBagItem3[i].posType = PositionType.None;
                        gbisBagItem3[i].ActionOnClick = OnClickStrengthenBagItems1;
                        return;
                    }
                }
            }
            if (needMaterials.Contains((int)bi.info.tpid))
            {
                for (int i = 0; i < gbisBagItem2.Length; i++)
                {
                    if (gbisBagItem2[i].bagItem == null)
                    {
                        gbisBagItem2[i].SetValue(bi);
                        gbisBagItem2[i].posType = PositionType.None;
                        gbisBagItem2[i].ActionOnClick = OnClickStrengthenBagItems2;
                        return;
                    }
                }
            }
        }
        else if (currentPage == "BtnInlay")
        {
            // Inlay: equipment with stone entries goes to list 3; other items go to list 2 when a
            // piece is chosen and their eqppos contains its pos.
            if (bi is EquipmentItem)
            {
                if (bi.info.stn.Count > 0)
                {
                    for (int i = 0; i < gbisBagItem3.Length; i++)
                    {
                        if (gbisBagItem3[i].bagItem == null)
                        {
                            gbisBagItem3[i].SetValue(bi);
                            gbisBagItem3[i].posType = PositionType.None;
                            gbisBagItem3[i].ActionOnClick = OnClickInlayBagItems1;
                            return;
                        }
                    }
                }
            }
            else 
            {
                if (topItem.bagItem != null)
                {
                    int pos = topItem.bagItem.GetBaseItemTempValue("pos");
                    Variant equipPos = bi.GetBaseItemTempValue("eqppos");
                    if (equipPos != null)
                    {
                        for (int i = 0; i < equipPos.Count; i++)
                        {
                            if (equipPos[i] == pos)
                            {
                                for (int j = 0; j < gbisBagItem2.Length; j++)
                                {
                                    if (gbisBagItem2[j].bagItem == null)
                                    {
                                        gbisBagItem2[j].SetValue(bi);
                                        gbisBagItem2[j].posType = PositionType.None;
                                        gbisBagItem2[j].ActionOnClick = OnClickInlayBagItems2;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (currentPage == "BtnAttached")
        {
            // Attach: pieces with addition_att_grp go to list 3; a needed material goes to list 2
            // and the chosen piece is redrawn so its owned count updates.
            if (bi.GetBaseItemTempValue("addition_att_grp") != null)
            {
                for (int i = 0; i < gbisBagItem3.Length; i++)
                {
                    if (gbisBagItem3[i].bagItem == null)
                    {
                        gbisBagItem3[i].SetValue(bi);
                        gbisBagItem3[i].posType = PositionType.None;
                        gbisBagItem3[i].ActionOnClick = OnClickAttachedBagItems1;
                        return;
                    }
                }
            }

            if (needMaterials.Contains((int)bi.info.tpid))
            {
                for (int i = 0; i < gbisBagItem2.Length; i++)
                {
                    if (gbisBagItem2[i].bagItem == null)
                    {
                        gbisBagItem2[i].SetValue(bi);
                        gbisBagItem2[i].posType = PositionType.None;
                        gbisBagItem2[i].ActionOnClick = OnClickAttachedBagItems2;
                        if (topItem.bagItem != null)
                        {
                            SetAttachedPanelByBageItem(topItem.bagItem);
                        }
                        return;
                    }
                }
            }
        }
        else if (currentPage == "BtnPetChange")
        {
            // Pet change follows the attach rules, using transfer_att_grp and a redraw through
            // SetPetPanelByBageItem.
            if (bi.GetBaseItemTempValue("transfer_att_grp") != null)
            {
                for (int i = 0; i < gbisBagItem3.Length; i++)
                {
                    if (gbisBagItem3[i].bagItem == null)
                    {
                        gbisBagItem3[i].SetValue(bi);
                        gbisBagItem3[i].posType = PositionType.None;
                        gbisBagItem3[i].ActionOnClick = OnClickPetBagItems1;
                        return;
                    }
                }
            }

            if (needMaterials.Contains((int)bi.info.tpid))
            {
                for (int i = 0; i < gbisBagItem2.Length; i++)
                {
                    if (gbisBagItem2[i].bagItem == null)
                    {
                        gbisBagItem2[i].SetValue(bi);
                        gbisBagItem2[i].posType = PositionType.None;
                        gbisBagItem2[i].ActionOnClick = OnClickPetBagItems2;
                        if (topItem.bagItem != null)
                        {
                            SetPetPanelByBageItem(topItem.bagItem);
                        }
                        return;
                    }
                }
            }
        }
        else if (currentPage == "BtnEquipmentAttSoul" || currentPage == "BtnEecoverySoul")
        {
            // Soul pages: type 1 pieces with pos above 15 go to list 3 with the handler for the
            // open page; a needed material goes to list 2 with OnClickRecoverySoulBagItems2 on
            // both pages.
            if (bi.GetBaseItemTempValue("type") == 1 && bi.GetBaseItemTempValue("pos") > 15)
            {
                for (int i = 0; i < gbisBagItem3.Length; i++)
                {
                    if (gbisBagItem3[i].bagItem == null)
                    {
                        gbisBagItem3[i].SetValue(bi);
                        gbisBagItem3[i].posType = PositionType.None;
                        if (currentPage == "BtnEquipmentAttSoul")
                        {
                            gbisBagItem3[i].ActionOnClick = OnClickEquipmentAttSoulBagItems1;
                        }
                        else if (currentPage == "BtnEecoverySoul")
                        {
                            gbisBagItem3[i].ActionOnClick = OnClickEecoverySoulBagItems1;
                        }

                        return;
                    }
                }
            }

            if (needMaterials.Contains((int)bi.info.tpid))
            {
                for (int i = 0; i < gbisBagItem2.Length; i++)
                {
                    if (gbisBagItem2[i].bagItem == null)
                    {
                        gbisBagItem2[i].SetValue(bi);
                        if (currentPage == "BtnEquipmentAttSoul")
                        {
                            gbisBagItem2[i].ActionOnClick = OnClickRecoverySoulBagItems2;
                        }
                        else if (currentPage == "BtnEecoverySoul")
                        {
                            gbisBagItem2[i].ActionOnClick = OnClickRecoverySoulBagItems2;
                        }

                        gbisBagItem2[i].posType = PositionType.None;
                        return;
                    }
                }
            }
        }
	}
	public void UpdateBagItems(uint id)
    {
        // Reacts to a change of one bag item's count. The attach page redraws its chosen piece
        // first. Then the first list-2 cell holding that id shows the item's cnt when the id is
        // still in BagItemPackIndexs, or is emptied when it is not; lists 1 and 3 are not touched.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if(currentPage == "BtnAttached" && topItem != null && topItem.bagItem != null && topItem.bagItem.info != null)
        {
            SetAttachedPanelByBageItem(topItem.bagItem);
        }
        for (int i = 0; i < gbisBagItem2.Length; i++)
        {
            if (gbisBagItem2[i].bagItem != null)
            { 
				if (gbisBagItem2[i].bagItem.info.id == id)
				{
                    if (PlayerManager.bagPacks.BagItemPackIndexs.ContainsKey(id))
						gbisBagItem2[i].SetItemNum((int)gbisBagItem2[i].bagItem.info.cnt,0);
                    else
                    {
                        gbisBagItem2[i].SetValue((BagItem)null);
                    }
					return;
				}
            }

        }
	}

    public void UpdateAttSoulMaterial(uint id)
    {
        // Same list-2 update as UpdateBagItems, without the attach redraw.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        for (int i = 0; i < gbisBagItem2.Length; i++)
        {
            if (gbisBagItem2[i].bagItem != null)
            {
                if (gbisBagItem2[i].bagItem.info.id == id)
                {
                    if (PlayerManager.bagPacks.BagItemPackIndexs.ContainsKey(id))
                        gbisBagItem2[i].SetItemNum((int)gbisBagItem2[i].bagItem.info.cnt, 0);
                    else
                    {
                        gbisBagItem2[i].SetValue((BagItem)null);
                    }
                    return;
                }
            }
        }
    }

	public void RemoveBagItem(uint id)
	{
        // Empties the first cell in list 2, or else in list 3, that holds the removed id; list 1
        // is not searched. The attach page redraws first.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (currentPage == "BtnAttached" && topItem != null && topItem.bagItem != null && topItem.bagItem.info != null)
        {
            SetAttachedPanelByBageItem(topItem.bagItem);
        }
        for (int i = 0; i < gbisBagItem2.Length; i++)
        {
			if (gbisBagItem2[i].bagItem != null && gbisBagItem2[i].bagItem.info.id == id)
			{
				gbisBagItem2[i].SetValue((BagItem)null);
				return;
			}
        }
        for (int i = 0; i < gbisBagItem3.Length; i++)
        {
            if (gbisBagItem3[i].bagItem != null && gbisBagItem3[i].bagItem.info.id == id)
			{
				gbisBagItem3[i].SetValue((BagItem)null);
				return;
			}
        }
	}

    public void UpdateEquipItemLevel(uint id, string bagType)
    {
        // Strengthen-only update after a level change: bagType "bag" reads the item from
        // BagItemPackIndexs and "eqp" from EquipmentPackIndexs. The detail view is redrawn when it
        // shows that id, which needs topItem.bagItem set and the id present in that pack. The
        // first matching cell of list 3 or list 1 is then replaced, or emptied if the id has left
        // the pack.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (currentPage != "BtnStrengthen")
        {
            return;
        }
        if (topItem.bagItem.info.id == id)
        {
            if (bagType == "bag")
            {
                SetStrengthenPanelByBageItem(PlayerManager.bagPacks.BagItemPackIndexs[id]);
            }
            else if (bagType == "eqp")
            {
                SetStrengthenPanelByBageItem(PlayerManager.bagPacks.EquipmentPackIndexs[id]);
            }
        }
        if (bagType == "bag")
        {
            for (int i = 0; i < gbisBagItem3.Length; i++)
            {
                if (gbisBagItem3[i].bagItem != null && gbisBagItem3[i].bagItem.info.id == id)
                {
                    if (PlayerManager.bagPacks.BagItemPackIndexs.ContainsKey(id))
                    {
                        gbisBagItem3[i].SetValue(PlayerManager.bagPacks.BagItemPackIndexs[id]);
                        gbisBagItem3[i].posType = PositionType.None;
                        gbisBagItem3[i].ActionOnClick = OnClickStrengthenBagItems1;
                    }
                    else
                    {
                        gbisBagItem3[i].SetValue((BagItem)null);
                    }
                    return;
                }
            }
        }
        else if (bagType == "eqp")
        {
            for (int i = 0; i < gbisBagItem1.Length; i++)
            {
                if (gbisBagItem1[i].bagItem != null && gbisBagItem1[i].bagItem.info.id == id)
                {
                    if (PlayerManager.bagPacks.EquipmentPackIndexs.ContainsKey(id))
                    {
                        gbisBagItem1[i].SetValue(PlayerManager.bagPacks.EquipmentPackIndexs[id]);
                        gbisBagItem1[i].posType = PositionType.None;
                        gbisBagItem1[i].ActionOnClick = OnClickStrengthenBagItems1;
                    }
                    else
                    {
                        gbisBagItem1[i].SetValue((BagItem)null);
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 强化 1
    /// </summary>
    public void eqp_forge(uint id, uint tar_lvl, int rateitem = 0)
	{
		// The request builders below each fill one message and hand it to
		// NetworkManager.ClientHandle.Send, returning right after; here tp 1 carries the piece id
		// and tar_lvl with useprt false.
		NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
		nsmsg.id = id;
		nsmsg.tp = 1;
		nsmsg.useprt = false;
		// The rate item is only filled in when one is given; the target level is always sent.
		if (rateitem != 0)
		{
            nsmsg.tar_lvl = tar_lvl;
			nsmsg.rateitem = rateitem;
		}
        else
        {
            nsmsg.tar_lvl = tar_lvl;
        }
		NetworkManager.ClientHandle.Send(nsmsg);
	}
	/// <summary>
	/// 堕神 8
	/// </summary>
	public void eqp_shift(uint id, uint targetid, int rateitem = 0)
	{
		// tp 8 carries a targetid as well as the piece id; rateitem is set only when it is not 0.
		NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
		nsmsg.id = id;
		nsmsg.tp = 8;
		nsmsg.targetid = targetid;
		if (rateitem != 0)
		{
			nsmsg.rateitem = rateitem;
		}
		NetworkManager.ClientHandle.Send(nsmsg);
	}

	/// <summary>
	/// 附属强化 9
	/// </summary>
	public void eqp_adhere(uint id, int rateitem = 0)
	{
		// Same shape as eqp_forge with tp 9 and no target level; OnClickBtnAttached calls it
		// without a rate item.
		NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
		nsmsg.id = id;
        nsmsg.tp = 9;
		if (rateitem != 0)
		{
			nsmsg.rateitem = rateitem;
		}
		NetworkManager.ClientHandle.Send(nsmsg);
	}
    public void eqp_adhere_del(uint id)
    {
        // tp 10 with only the piece id; sent by OnRemoveAttachedSure.
        NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
        nsmsg.id = id;
        nsmsg.tp = 10;
        NetworkManager.ClientHandle.Send(nsmsg);
    }
    public void FlagexEquip(uint itmid)
    {
        // tp 7 is the one forge message here that fills itmid instead of id.
        NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
        nsmsg.itmid = itmid;
        nsmsg.tp = 7;
        NetworkManager.ClientHandle.Send(nsmsg);
    }

    /// <summary>
	/// 赋属强化 2
	/// </summary>
	public void eqp_modify_add_att(uint id)
	{
		NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
		nsmsg.id = id;
        nsmsg.tp = 2;
		NetworkManager.ClientHandle.Send(nsmsg);
	}

    /// <summary>
    /// 超级强化 3
    /// </summary>
    public void eqp_super_forge(uint id, bool enhance,uint grpid)
    {
        // tp 3 adds the enhance flag and grpid to the piece id.
        NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
        nsmsg.id = id;
        nsmsg.tp = 3;
        nsmsg.enhance = enhance;
        nsmsg.grpid = grpid;
        NetworkManager.ClientHandle.Send(nsmsg);
    }

    /// <summary>
    /// 清除超强属性 4
    /// </summary>
    public void clear_eqp_super_forge_att(uint id,uint grpid)
    {
        NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
        nsmsg.id = id;
        nsmsg.tp = 4;
        nsmsg.grpid = grpid;
        NetworkManager.ClientHandle.Send(nsmsg);
    }

    /// <summary>
    /// 解锁380特技属性 5
    /// </summary>
    public void eqp_active_att380(uint id)
    {
        NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
        nsmsg.id = id;
        nsmsg.tp = 5;
        NetworkManager.ClientHandle.Send(nsmsg);
    }

    /// <summary>
    /// 胜字测试 6
    /// </summary>
    public void eqp_veri_exatt(uint id)
    {
        NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
        nsmsg.id = id;
        nsmsg.tp = 6;
        NetworkManager.ClientHandle.Send(nsmsg);
    }

    /// <summary>
    /// 灵兽转职 12
    /// </summary>
    public void eqp_transfar(uint id, List<msg_cost_itms> items)
    {
        // cost_itms holds stack ids and counts as built by OnClickBtnPetChange.
        NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
        nsmsg.id = id;
        nsmsg.tp = 12;
        nsmsg.cost_itms = items;
        NetworkManager.ClientHandle.Send(nsmsg);
    }

    /// <summary>
    /// 装备附魂 14
    /// </summary>
    public void eqp_fh(uint id)
    {
        // Sent by OnClickBtnAttSoul with useprt false.
        NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
        nsmsg.id = id;
        nsmsg.tp = 14;
        nsmsg.useprt = false;
        NetworkManager.ClientHandle.Send(nsmsg);
    }
    /// <summary>
    /// 魂力回收 15
    /// </summary>
    public void eqp_fh_recover(uint id)
    {
        NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
        nsmsg.id = id;
        nsmsg.tp = 15;
        NetworkManager.ClientHandle.Send(nsmsg);
    }

    /// <summary>
    /// 镶嵌宝石
    /// </summary>
    public void embed_stone(uint eqpid, List<uint> stnids, List<uint> stn_idxs = null)
    {
        // stnids and stn_idxs are sent as separate lists; OnClickBtnChange fills them with the
        // selected stone ids and the chosen socket indexes, and other callers may leave the second
        // list null.
        NetSocket.Request.c2s_embed_stone nsmsg = new NetSocket.Request.c2s_embed_stone();
        nsmsg.eqpid = eqpid;
        nsmsg.stnids = stnids;
        nsmsg.stn_idxs = stn_idxs;
        NetworkManager.ClientHandle.Send(nsmsg);
    }
    /// <summary>
    /// 拆卸宝石
    /// </summary>
    public void remove_stone(uint eqpid,uint stnid)
    {
        // Uses its own c2s_remove_stone message rather than a forge tp code.
        NetSocket.Request.c2s_remove_stone nsmsg = new NetSocket.Request.c2s_remove_stone();
        nsmsg.eqpid = eqpid;
        nsmsg.stnid = stnid;
        NetworkManager.ClientHandle.Send(nsmsg);
    }
    /// <summary>
    /// 开孔
    /// </summary>
    public void open_slot(uint eqpid, uint index)
    {
        // tp 11 sends the socket index in the int field stn_idx.
        NetSocket.Request.c2s_eqp_forge nsmsg = new NetSocket.Request.c2s_eqp_forge();
        nsmsg.id = eqpid;
        nsmsg.tp = 11;
        nsmsg.stn_idx =(int)index;
        NetworkManager.ClientHandle.Send(nsmsg);
    }
	/// <summary>
    /// 装备分解
	/// </summary>
	public void eqp_decomp(uint eqpid, bool restore = false)
	{
        // Uses its own c2s_eqp_decomp message with the restore flag.
        NetSocket.Request.c2s_eqp_decomp nsmsg = new NetSocket.Request.c2s_eqp_decomp();
		nsmsg.eqpid = eqpid;
		nsmsg.restore = restore;
		NetworkManager.ClientHandle.Send(nsmsg);	
	}


    /// <summary>
	/// 装备升阶
	/// </summary>
	public void eqp_up(uint eqpid)
	{
		// Uses c2s_eqp_modify, whose tp 1 is separate from the forge tp codes.
		NetSocket.Request.c2s_eqp_modify nsmsg = new NetSocket.Request.c2s_eqp_modify();
		nsmsg.tp = 1;
		nsmsg.eqpid = eqpid;
		NetworkManager.ClientHandle.Send(nsmsg);
	}


    public void initForgEffPanel()
    {
        // Shows the entry for the current effIndex; ShowEffPanle calls this before making effGo
        // visible.
        forgTemps.SetValue(effIndex);
    }

    public void CloseEffPanle()
    {
        effGo.SetActive(false);
    }
    public void ShowEffPanle()
    {
        initForgEffPanel();
        effGo.SetActive(true);
    }
    public void ClickLeftjt()
    {
        // Steps back with wrap-around, so from 7 it goes to 13.
        effIndex--;
        if (effIndex < 7)
        {
            effIndex = 13;
        }
        forgTemps.SetValue(effIndex);
    }
    public void ClickRightjt()
    {
        // Steps forward with wrap-around, so from 13 it goes to 7.
        effIndex++;
        if (effIndex > 13)
        {
            effIndex = 7;
        }
        forgTemps.SetValue(effIndex);
    }

    protected override void OnDisable()
    {
        // Turns the five toggle fields off when the pad is disabled, so the Set(true) in the next
        // ShowPad is a change of value; the recovery toggle has no field here and is not reset.
        // The uibg3 texture loaded in OnEnable is unloaded.
        base.OnDisable();
        toggleBtnInlay.Set(false);
        toggleBtnAttached.Set(false);
        toggleBtnStrengthen.Set(false);
        toggleBtnPetChange.Set(false);
        toggleBtnEquipmentAttSoul.Set(false);
        LuaHelper.UnloadObject("uibg3");
    }
    #endregion
}
