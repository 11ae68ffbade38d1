/*
 * Runs the trade pad: it lists incoming trade requests, filters and shows the player's bag, and
 * mirrors both sides' offered items and gold. Clicks send requests through
 * GameDataManager.tradeData. Server replies come back into addSelfTrade, addOppTradeBag, the two
 * remove handlers and the lock refreshers, which redraw the slots. The bag grid and the two offer
 * rows are cached UI cells that must be fetched by initObj before any method touches them. idList
 * holds the ids now on offer so bag cells stay grayed across filter changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Cross;
using NetSocket.Request;

public class Pad_Trade : PadBase
{
	/// <summary>
	/// Cleared after the first Trade open, so later opens also reset the filter toggles to All.
	/// </summary>
	private bool isFirstOpen = true;	

	/// <summary>
	/// Player id that SendTrad, SearchInof, addfiend and addTeam act on, and whose name GetOppName
	/// looks up.
	/// </summary>
	public uint TradePid = 0;
	public uint currentChoseGUID = 0;
	/// <summary>
	/// Name passed to AddPrivateChat by privateChat.
	/// </summary>
	public string Name = "";
	
	public GameObject trade = null;
	public GameObject tradeApply = null;
	public GameObject seeTip = null;
	public UILabel seeName = null;
	public GameObject numberChangeTip = null;

	/// <summary>
	/// Request rows keyed by requester cid; each row's GameObject name is that cid as text, parsed
	/// back in OnClickChoose.
	/// </summary>
	Dictionary<uint,GameObject> applyDict = new Dictionary<uint,GameObject>();
	private bool isMyLock = false;
	private bool isOpppLock = false;
	public UIGrid applyGrid = null;
	public GameObject applyTemple = null;

	public GameObject bagObj = null;
	/// <summary>
	/// One cell per child of bagObj; initObj reads exactly 100 children, so the bag object must
	/// have at least that many.
	/// </summary>
	private GuiBagItem[] bagItems = new GuiBagItem[100];

	/// <summary>
	/// Name of the active filter toggle, matched in PutItemInCurrentPackage; any other value,
	/// including empty, applies no type filter.
	/// </summary>
	private string currentType = "";
	public UILabel capLabel = null;

	public UILabel myGoldLabel = null;
	/// <summary>
	/// Ids of own items now on offer; PutItemInCurrentPackage uses it to gray cells again when the
	/// bag is refilled.
	/// </summary>
	public List<uint> idList = new List<uint>();

	public UIToggle toggleAll = null;
	public UIToggle toggleEquip = null;
	public UIToggle toggleMater = null;
	public UIToggle toggleUse = null;

	public GameObject topRight = null;

	public GameObject lockMask = null;
	public UILabel oppName = null;
	public UILabel lockState = null;
	public UILabel goldNum = null;
	/// <summary>
	/// Running total of gold the opponent has added, built from each server add message.
	/// </summary>
	public uint oppoGoldUint = 0;
	private GuiBagItem[] topRightItems = new GuiBagItem[10];

	public GameObject bottemRight = null;
	public UILabel myName = null;
	public UIInput myGoldPut = null;
	/// <summary>
	/// Own offer row of 10 cells, filled only from server echoes in addSelfTrade.
	/// </summary>
	GuiBagItem[] preTradeItems = new GuiBagItem[10];
	public GameObject lockBtn = null;
	public GameObject cancelLockBtn = null;
	public UIButton tradeBtnButton = null;

	/// <summary>
	/// Running total of own gold already offered; OnClickSureGold adds it to a new amount before
	/// checking the balance.
	/// </summary>
	public uint goldUint = 0;
	public UIInput playerGoldInput = null;
	public GameObject goldInputPanel = null;
	public GameObject splitObj = null;
	public GuiBagItem splitItem = null;
	public UIInput splitNumInput = null;
	public UILabel itemName = null;
    private uint currentApplyId = 0;
    /// <summary>
    /// Last amount that passed JudgeGoldIsValid, restored when a later entry exceeds the player's
    /// gold.
    /// </summary>
    private uint lastPlayerInputGold = 0;
	/// <summary>
	/// Count chosen in the split dialog, kept between 1 and the stack count by addSplitNum and
	/// decSplitNum.
	/// </summary>
	private uint currentSplitNum = 1;
	
	void Start()
	{
		
	}

	/// <summary>
	/// Caches the GuiBagItem of each child by index, so child order under bagObj, bottemRight and
	/// topRight sets slot order.
	/// </summary>
	void initObj()
	{
		for (int i = 0; i < 100; i++)
		{
			bagItems[i] = bagObj.transform.GetChild(i).GetComponent<GuiBagItem>();
		}

		for (int i = 0; i < 10; i++)
		{
			preTradeItems[i] = bottemRight.transform.GetChild(i).GetComponent<GuiBagItem>();
			topRightItems[i] = topRight.transform.GetChild(i).GetComponent<GuiBagItem>();
		}
	}


	/// <summary>
	/// Resets a trade session: both offer rows empty, no locks, zero gold both sides, idList
	/// cleared and the lock text back to its unlocked string.
	/// </summary>
	void initTradeState()
	{
		initObj();
		ClearAllItems();
		
		lockBtn.SetActive(true);
		cancelLockBtn.SetActive(false);
		
		lockMask.SetActive(false);
		isMyLock = false;
		isOpppLock = false;
		refreshTradeBtnState();

		goldUint = 0;
		oppoGoldUint = 0;
		goldNum.text = "0";
        myGoldPut.value = "0";
		myGoldLabel.text = PlayerManager.characterInfo.gold.ToString();
		
		idList.Clear();
		
		currentType = "";
		lockState.text = SystemManager.database.GetLanguagePark("lan_panel", "trade1"); 
		// When All is already on, assigning true changes nothing, so the bag is cleared and
		// refilled directly; otherwise All is switched on.
		if(!isFirstOpen)
		{
			if(toggleAll.value)
			{
				ClearBagItems();
                SelectedItem();
			}
			else
			{
				toggleAll.value = true;
			}
			toggleEquip.value = false;
			toggleMater.value = false;
			toggleUse.value = false;
		}
	}

	public void RfreshToggleAndBag()
	{
		ClearBagItems();
		SelectedItem();
	}

	/// <summary>
	/// Adds one row per requester; a repeat request from a cid already listed is ignored.
	/// </summary>
	public void addTradeApply(NetSocket.Request.s2c_trade_req msg)
	{
		if (applyDict.ContainsKey(msg.cid))
		{
			return;
		}
        
		GameObject applyClone = NGUITools.AddChild(applyGrid.gameObject, applyTemple);
		foreach(var item in RemotePlayerManager.Instance.RemotePlayerInfos)
		{
			if(item.Value.cid == msg.cid)
			{
				// Head sprite name is built from class, sex and camp, e.g. carr 1, sex 0, camp 2
				// gives "head_1_0_2".
				string spritename = "head_" + item.Value.carr + "_" + item.Value.sex + "_" + item.Value.camp;
				applyClone.transform.FindChild("headSprite").GetComponent<UISprite>().spriteName = spritename;
				applyClone.transform.FindChild("lvl").GetComponent<UILabel>().text = "Lv" + item.Value.level.ToString();
				// Relation text is trade2 for a friend and trade3 otherwise; if the requester is
				// not among the remote players, level, head and relation stay as the template had
				// them.
				applyClone.transform.FindChild("relation").GetComponent<UILabel>().text = !JudgeIsFriend(msg.cid) ? 
				SystemManager.database.GetLanguagePark("lan_panel", "trade3") : SystemManager.database.GetLanguagePark("lan_panel", "trade2"); ;
				break;
			}
		}
        applyClone.transform.FindChild("name").GetComponent<UILabel>().text = msg.name.ToString();
        applyClone.name = msg.cid.ToString();
        applyClone.SetActive(true);
        UIEventListener.Get(applyClone).onClick = OnClickChoose;
		applyDict.Add(msg.cid, applyClone);
		applyGrid.repositionNow = true;
		// The first row to arrive is selected automatically so agree or refuse works without a
		// click.
		if(applyDict.Count == 1)
        {
            currentApplyId = msg.cid;
            applyClone.transform.FindChild("select").gameObject.SetActive(true);
        }        
	}

    /// <summary>
    /// True only when cid appears in buddy list 1; a null list gives false.
    /// </summary>
    bool JudgeIsFriend(uint cid)
   {
		if(GameDataManager.buddyData.getBuddyList(1) != null)
		{
			foreach(var item in GameDataManager.buddyData.getBuddyList(1))
			{
				if(item.fcid == cid)
					return true;
			}
		}
		else
		{
		return false;
	}
		return false;
	}
    /// <summary>
    /// Selects the clicked row first, then makeSelectShow clears the mark on every other row.
    /// </summary>
    void OnClickChoose(GameObject go)
    {
        go.transform.FindChild("select").gameObject.SetActive(true);
        currentApplyId = uint.Parse(go.name);
        makeSelectShow(currentApplyId);
    }
    void makeSelectShow(uint cid)
    {
        foreach(var item in applyDict)
        {
            if(item.Key != cid)
            {
                item.Value.transform.FindChild("select").gameObject.SetActive(false);
            }
        }
    }
	public void agreeApply()
	{
        if(currentApplyId == 0)
        {
            return;
        }
		// Accepts the selected request, then its row is destroyed.
		GameDataManager.tradeData.trade_req_confirm(currentApplyId, true);
		clearApplyChild();
        playClickMuscic();
	}
    /// <summary>
    /// 清除相应的点击的玩家列表
    /// </summary>
    public void clearApplyChild()
    {
        // Removes only the row for currentApplyId; an id with no row does nothing.
        GameObject removeGO;
        if (applyDict.TryGetValue(currentApplyId, out removeGO))
        {
            Destroy(removeGO);
            applyDict.Remove(currentApplyId);
            applyGrid.repositionNow = true;
        }
    }

	public void refuseApply()
	{
		if(currentApplyId == 0)
        {
            return;
        }
		GameDataManager.tradeData.trade_req_confirm(currentApplyId, false);
		clearApplyChild();
        // After removal every remaining row is marked selected and currentApplyId ends on the last
        // key enumerated; with no rows left nothing is selected.
        currentApplyId = 0;
        foreach (var item in applyDict)
        {
            currentApplyId = item.Key;
            item.Value.transform.FindChild("select").gameObject.SetActive(true);
        }
        playClickMuscic();
	}

	public void clearAllApply()
	{
		// Rows are copied to a list before destroying so the dictionary is not changed while being
		// enumerated.
		List<GameObject> gb = new List<GameObject>(applyDict.Values);
		for (int i = 0; i < gb.Count;i++ )
		{
			Destroy(gb[i]);
		}
		applyDict.Clear();
        playClickMuscic();
	}

	/// <summary>
	/// Bag cell click handler: rejects an item already offered, sends a stack larger than one to
	/// the split dialog, and otherwise asks the server to add it.
	/// </summary>
	public void addItemToTrade(GuiBagItem gi)
	{
        if (judgeHasPut(gi)) return;
        //判断是否需要弹出拆分对话框
        if (gi.bagItem.info.cnt > 1)
        {
            splitObj.SetActive(true);
            splitItem.SetValue(gi.bagItem);
            itemName.text = UIUtility.GetItemColorbyQual((int)gi.bagItem.info.qual, false) + SystemManager.database.GetLanguagePark("itemname", gi.bagItem.info.tpid.ToString()) + "[-]";
            return;
        }
		//判断进行到自己的物品栏是否还有空物品格
		bool isNull = true;
		int index = 0;
		// Looks for any empty cell of the 10; isNull stays true only when all are taken.
		for (int i = 0; i < 10; i++)
		{
			if(preTradeItems[i].bagItem == null)
			{
				isNull = false;
				index = i;
				break;
			}
		}
		if(isNull)
		{
			//满了
			UIToolTipManager.Instance.ShowPopTipMessage( SystemManager.database.GetLanguagePark("lan_panel", "trade4"), PopTipMsgType.SYSMSG_TYPE_MIDMSG , 0, false);
			return;
		}
		List<uint> ll = new List<uint>();
		ll.Add(gi.bagItem.info.id);
		// The slot is not filled here; it is filled when the server's add message reaches
		// addSelfTrade.
		GameDataManager.tradeData.trade_add_itm(0, 0, ll);
	}

    /// <summary>
    /// Same free-slot check as addItemToTrade, but for an id chosen through the split dialog.
    /// </summary>
    public void sendSplitItemToTrade(uint id)
    {
        //判断进行到自己的物品栏是否还有空物品格
        bool isNull = true;
        int index = 0;
        for (int i = 0; i < 10; i++)
        {
            if (preTradeItems[i].bagItem == null)
            {
                isNull = false;
                index = i;
                break;
            }
        }
        if (isNull)
        {
            //满了
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel", "trade4"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
            return;
        }
        List<uint> ll = new List<uint>();
        ll.Add(id);
        GameDataManager.tradeData.trade_add_itm(0, 0, ll);
    }

    /// <summary>
    /// Compares by item id against the offer row and shows the trade5 tip on a match.
    /// </summary>
    public bool judgeHasPut(GuiBagItem gi)
    {
        for (int i = 0; i < preTradeItems.Length; i++ )
        {
            if (preTradeItems[i].bagItem == null)
            {
                continue;
            }
            else
            {
                if(preTradeItems[i].bagItem.info.id == gi.bagItem.info.id)
                {
                    UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel", "trade5"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
                    return true;
                }
            }
        }
        return false;
    }

	/// <summary>
	/// Adds id to idList when yes and removes it when not, then grays or ungrays every bag cell
	/// holding that id.
	/// </summary>
	public void makeSpriteGray(uint id, bool yes)
	{
		if (!idList.Contains(id))
		{
			if (yes)
			{
				idList.Add(id);
			}
		}
		if (idList.Contains(id) && !yes)
		{
			idList.Remove(id);
		}
		
		for (int i = 0; i < bagItems.Length; i++)
		{
			if(bagItems[i].bagItem == null)
			{
				
			}
			else
			{
				if (bagItems[i].bagItem.info.id == id)
				{
					bagItems[i].SetIconSpriteGray(yes);
				}
			}
		}
	}

	/// <summary>
	/// Handles only the toggle turning on in group 221, so the toggle turning off in the same
	/// switch is ignored.
	/// </summary>
	public void SwitchToggle()
	{
		if (UIToggle.current.value && UIToggle.current.group == 221)
		{
			currentType = UIToggle.current.name;
            for (int i = 0; i < bagItems.Length; i++)
            {
                bagItems[i].SetValue(null);
                // Cells at or past bagOpenCount are shown locked after being emptied.
                if (i >= PlayerManager.bagPacks.bagOpenCount)
                {
                    bagItems[i].SetLock(true);
                }
            }

			SelectedItem();
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
		}
	}

	/// <summary>
	/// Fills the grid from every bag item and shows how many passed the filter over the open slot
	/// count, e.g. 12 shown with 40 open gives "12/40".
	/// </summary>
	private void SelectedItem()
	{
        System.Collections.Generic.Dictionary<uint, BagItem>.Enumerator it = PlayerManager.bagPacks.BagItemPackIndexs.GetEnumerator();
        int bagItemcount = 0;
        while(it.MoveNext())
        {
            GuiBagItem gb = PutItemInCurrentPackage(it.Current.Value);
            if(gb != null)
                bagItemcount++;
        }
        capLabel.text = bagItemcount + "/" + PlayerManager.bagPacks.bagOpenCount;
        it.Dispose();
	}

	/// <summary>
	/// Returns the cell the item went into, or null when the filter rejects it or all 100 cells are
	/// full.
	/// </summary>
	public GuiBagItem PutItemInCurrentPackage(BagItem bi)
	{
		// Equipment shows type 1, Material types 2, 4 and 32, Goods types 0 and 16.
		if (currentType == "BtnEquipment")
		{
			if (bi.GetBaseItemTempValue("type")._int32 != 1)
			{
				return null;
			}
		}
		if (currentType == "BtnMaterial")
		{
			if (bi.GetBaseItemTempValue("type")._int32 != 2 && bi.GetBaseItemTempValue("type")._int32 != 4 && bi.GetBaseItemTempValue("type")._int32 != 32)
			{
				return null;
			}
		}
		if (currentType == "BtnGoods")
		{
			if (bi.GetBaseItemTempValue("type")._int32 != 0 && bi.GetBaseItemTempValue("type")._int32 != 16)
			{
				return null;
			}
		}
		// Bound items and items with an expiry are never offered for trade.
		if (bi.info.bnd || bi.info.expire != 0)
		{
			return null;
		}
		
		if (bagItems != null)
		{

			for (int i = 0; i < bagItems.Length; i++)
			{
				if (bagItems[i].bagItem == null)
				{
					bagItems[i].SetValue(bi);
                    if (idList.Contains(bi.info.id))
                    {
                        bagItems[i].SetIconSpriteGray(true);
                    }
					// Each filled cell sends its item to addItemToTrade when clicked.
					bagItems[i].ActionOnClick = addItemToTrade;
					
					return bagItems[i];
				}
			}
			
		}
		return null;
	}

	/// <summary>
	/// Offer cell click handler; asks the server to remove the item, and rmvMyItem clears the cell
	/// on reply.
	/// </summary>
	public void removeFromPrepare(GuiBagItem bi)
	{
		if (bi.bagItem != null)
		{
			List<uint> ll = new List<uint>();
			ll.Add(bi.bagItem.info.id);
			GameDataManager.tradeData.trade_rmv_itm(ll);
		}
	}

    public void oppenInputGold()
    {
        goldInputPanel.SetActive(true);
        playClickMuscic();
    }

    public void CloseInputGoldPanel()
    {
        playerGoldInput.value = "0";
        goldInputPanel.SetActive(false);
        playClickMuscic();
    }

    /// <summary>
    /// Accepts only digits and a total within the player's gold, e.g. 500 gold with 300 already
    /// offered rejects an entry of 250.
    /// </summary>
    public void OnClickSureGold()
    {
        if (!judge(playerGoldInput.value))
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel", "trade6"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
            playerGoldInput.value = "0";
            return;
        }
        uint goldCount = uint.Parse(playerGoldInput.value);
        if (goldCount + goldUint > PlayerManager.characterInfo.gold)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel", "trade7"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
            playerGoldInput.value = "0";
            return;
        }
        GameDataManager.tradeData.trade_add_itm(goldCount, 0, null);
        playClickMuscic();
    }

    /// <summary>
    /// Keeps the gold field within the player's gold, e.g. with 1000 gold and 200 last accepted,
    /// typing 1500 puts back "200".
    /// </summary>
    public void JudgeGoldIsValid()
    {
        if (!judge(playerGoldInput.value))
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel", "trade6"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
            return;
        }
        if (uint.Parse(playerGoldInput.value) > PlayerManager.characterInfo.gold )
        {
            playerGoldInput.value = lastPlayerInputGold.ToString();
        }
        else
        {
            lastPlayerInputGold = uint.Parse(playerGoldInput.value);
        }
    }

	/// <summary>
	/// Sends the amount in myGoldPut after the digit check only, without comparing it to the
	/// player's gold.
	/// </summary>
	public void inputTradeGold()
	{
        if (!judge(myGoldPut.value) )
		{
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel", "trade6"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
			myGoldPut.value = "0";
			return ;
		}
		uint goldCount = uint.Parse(myGoldPut.value);
		GameDataManager.tradeData.trade_add_itm(goldCount, 0, null);
	}

	/// <summary>
	/// True only for a non-empty string of ASCII digits, so "", "-5" and "12a" fail.
	/// </summary>
	private bool judge(string str)
	{
		if (str == string.Empty)
		{
			return false;
		}
		for (int i = 0; i < str.Length; i++ )
		{
			char c = str[i];
			if (c < '0' || c > '9')
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Server echo of own additions: gold adds to goldUint and closes the gold panel, and each item
	/// goes into the first empty offer cell.
	/// </summary>
	public void addSelfTrade(s2c_trade_add_itm msg)
	{
		if (msg.gold > 0)
		{
			goldUint += (uint)msg.gold;
		    myGoldPut.value =  goldUint.ToString();
            CloseInputGoldPanel();
		}
		for (int i = 0; i < msg.add.Count;i++ )
		{
			Variant conf = LoadConfigManager.svrItemConfig.get_item_conf(msg.add[i].tpid);
			BagItem bagItem;
			// Config type 3 items are built as equipment; all others as generic items.
			if ((int)conf["tp"] == 3)
			{
				bagItem = BagItem.Create(BagItemType.Equement);
			}
			else
			{
				bagItem = BagItem.Create(BagItemType.Generic);
			}
            bagItem.Init(msg.add[i]);

			for (int j = 0; j < 10; j++)
			{
				if(preTradeItems[j].bagItem == null)
				{
					preTradeItems[j].SetValue(bagItem);
					// Clicking an offered item asks to take it back.
					preTradeItems[j].ActionOnClick = removeFromPrepare;
					break;
				}
			}

			makeSpriteGray(bagItem.info.id, true);
		}
	}
	
	/// <summary>
	/// Only the first entry of msg.rmv is matched, and its bag cell is ungrayed.
	/// </summary>
	public void rmvMyItem(s2c_trade_rmv_itm msg)
	{
		for (int i = 0; i < preTradeItems.Length; i++)
		{
			if (preTradeItems[i].bagItem == null)
			{
				continue;
			}
			else
			{
				if (msg.rmv[0].id == preTradeItems[i].bagItem.info.id)
				{
					makeSpriteGray(msg.rmv[0].id, false);
					preTradeItems[i].SetValue(null);	
					break;
				}
			}
		}
	}

	public void SendTrad()
	{
        // Players below level 51 get the trade8 tip and no request is sent.
        if (PlayerManager.characterInfo.level < 51)
	    {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel", "trade8"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
            return ;
	    }
        UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("lan_panel", "trade9"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
		GameDataManager.tradeData.trade_req(TradePid);
		GUIManager.TradPanel.ShowPad(false);
	}

	public void SearchInof()
	{
		RemotePlayerManager.Instance.GetPlayerInfoByCid(TradePid, GUIManager.RoleInfoPanel.setVlaue, 1, false, false);
        playClickMuscic();
	}

	public void privateChat()
	{
		GUIManager.TradPanel.ShowPad(false);
		GUIManager.chattingroomPanel.ShowPad(true, 5);
        GUIManager.chattingroomPanel.setClickRadio(5);
		GUIManager.chattingroomPanel.AddPrivateChat(this.Name);
		playClickMuscic();
	}

	public void addfiend()
	{
		GUIManager.FriendPanel.changeFriendType(3, 1, TradePid);
		GUIManager.TradPanel.ShowPad(false);
		playClickMuscic();
	}
	
	public void addTeam()
	{

		// Without a team one is created first, and the invite is sent from its completion
		// callback.
		if (GameDataManager.teamData.selfHasTeam)
		{
			GameDataManager.teamData.invite_join_team(TradePid, string.Empty);
		}
		else
		{
			GameDataManager.teamData.create_teamToCid((int)PlayerManager.characterInfo.cid,()=>
			{
				GameDataManager.teamData.invite_join_team(TradePid, string.Empty);
			});
		}
		GUIManager.TradPanel.ShowPad(false);
		playClickMuscic();
	}

	public void ClanInvite()
	{

	}

	public void OnClickLock()
	{
		GameDataManager.tradeData.trade_lock();
	}

	/// <summary>
	/// Hides the lock button while locked; the trade button follows both lock flags.
	/// </summary>
	public void refreshSelfLock(bool isLock)
	{
		isMyLock = isLock;
		lockBtn.SetActive(!isMyLock);
		refreshTradeBtnState() ;
	}

	public void OnClickTradeDone()
	{
        UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("lan_panel", "trade10"), delegate()
        {
            // Both locks are checked again inside the confirm callback because they may change
            // while the dialog is open.
            if (isMyLock && isOpppLock)
            {
                GameDataManager.tradeData.trade_done();
            }
        }, null, true, "确 定", "取 消");
	}

	/// <summary>
	/// The trade button is usable only when both sides are locked.
	/// </summary>
	public void refreshTradeBtnState()
	{
		if (isMyLock && isOpppLock)
		{
			tradeBtnButton.enabled = true;
			tradeBtnButton.state = UIButtonColor.State.Normal;
		}
		else
		{
			tradeBtnButton.enabled = false;
			tradeBtnButton.state = UIButtonColor.State.Disabled;
		}
	}

	/// <summary>
	/// Uses the given name when cid is the local player, otherwise the remote player's name; with
	/// no match the label is unchanged.
	/// </summary>
	public void setOppoName(uint cid, string name)
	{
		if (PlayerManager.characterInfo.cid == cid)
		{
			oppName.text = name;
		}
		else
		{
			foreach(var item in RemotePlayerManager.Instance.RemotePlayerInfos)
			{
				if(item.Value.cid == cid)
				{
					oppName.text = item.Value.name;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Server message for the opponent's additions: gold adds to oppoGoldUint and items fill the
	/// first empty cells of the opponent row.
	/// </summary>
	public void addOppTradeBag(s2c_trade_add_itm msg)
	{
		if (msg.gold >0)
		{
			oppoGoldUint += (uint)msg.gold;
			goldNum.text = oppoGoldUint.ToString();
		}
		
		for (int i = 0; i < msg.add.Count; i++)
		{
			Variant conf = LoadConfigManager.svrItemConfig.get_item_conf(msg.add[i].tpid);
			BagItem bagItem;
			if ((int)conf["tp"] == 3)
			{
				bagItem = BagItem.Create(BagItemType.Equement);
			}
			else
			{
				bagItem = BagItem.Create(BagItemType.Generic);
			}
            bagItem.Init(msg.add[i]);

			for (int j = 0; j < 10; j++)
			{
				if(topRightItems[j].bagItem == null)
				{
					topRightItems[j].SetValue(bagItem);
					break;
				}
			}
		}

		bagLeftJudge();
	}

	/// <summary>
	/// Warns with error -1101 when the opponent offers more items than the bag has free, e.g. 40
	/// open slots, 38 used and 3 offered.
	/// </summary>
	public bool bagLeftJudge()
	{
		bool isCanPut = true;
		int itemCount = 0;
		foreach(GuiBagItem bi in topRightItems)
		{
			if(bi.bagItem != null)
			{
				itemCount++;
			}
		}
		long bagLeftCount = PlayerManager.bagPacks.bagOpenCount - PlayerManager.bagPacks.BagItemPackIndexs.Count;
		if(itemCount > bagLeftCount)
		{
			UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetSystemErrorMsg(-1101), PopTipMsgType.SYSMSG_TYPE_MIDMSG ,0 ,false);
		}
		return isCanPut;
	}

	/// <summary>
	/// Like rmvMyItem, only msg.rmv[0] is matched, and no bag cell is ungrayed.
	/// </summary>
	public void rmvOppoItem(s2c_trade_rmv_itm msg)
	{
		for (int i = 0; i < topRightItems.Length; i++)
		{
			if (topRightItems[i].bagItem == null)
			{
				continue;
			}
			else
			{
				if (msg.rmv[0].id == topRightItems[i].bagItem.info.id)
				{
					topRightItems[i].SetValue(null);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns an empty string when TradePid is not among the remote players.
	/// </summary>
	public string GetOppName()
	{
		foreach(var item in RemotePlayerManager.Instance.RemotePlayerInfos)
		{
			if(item.Value.cid == TradePid)
			{
				return item.Value.name;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Opponent lock shows the mask and the trade11 text; unlocking restores trade1.
	/// </summary>
	public void refreshTradeMask(bool isLock)
	{
		isOpppLock = isLock;

		lockState.text = !isOpppLock ? SystemManager.database.GetLanguagePark("lan_panel", "trade1") : SystemManager.database.GetLanguagePark("lan_panel", "trade11");
		lockMask.SetActive(isOpppLock);

		refreshTradeBtnState() ;
	}

	public void refreshTrade()
	{
	}
	
	private void ClearBagItems()
	{
		for (int i = 0; i < 100; i++)
		{
			bagItems[i].SetValue(null);
		}
	}

	private void ClearAllItems()
	{
		ClearBagItems();
		for (int i=0;i<10;i++)
		{
			topRightItems[i].SetValue(null);
			preTradeItems[i].SetValue(null);
		}
	}
	/// <summary>
	/// Cancels the trade on the server before clearing; OnCloseTradePanel clears without sending
	/// cancel.
	/// </summary>
	public void OnCloseTrade()
	{
        GameDataManager.tradeData.cancel_trade();
		idList.Clear();
		ClearAllItems();
		ShowPad(false);
	}	

	public void OnCloseTradeForTip()
	{
		ShowPad(false);
	}

	public void OnCloseTradePanel()
	{
		idList.Clear();
		ClearAllItems();
		ShowPad(false);
	}
	
	/// <summary>
	/// Shows one of three views; the split dialog is hidden on every show, and only the Trade view
	/// resets the session.
	/// </summary>
	public void ShowPanel(bool show, trade_panel_type type = trade_panel_type.Trade)
	{
		ShowPad(show);

		if (show == true)
		{
			splitObj.SetActive(false);
    		switch(type)
			{
				case trade_panel_type.Apply:
					seeTip.SetActive(false);
					tradeApply.SetActive(true);
					trade.SetActive(false);
					break;
				case trade_panel_type.Trade:
					seeTip.SetActive(false);
					tradeApply.SetActive(false);
					trade.SetActive(true);
					initTradeState();
					isFirstOpen = false;
					break;
				case trade_panel_type.SeeTip:
					seeName.text = GetOppName();
					seeTip.SetActive(true);
					tradeApply.SetActive(false);
					trade.SetActive(false);
					break;
			}

		}
		
	}

    public void sendSplitItem(uint id, uint splitNum)
    {
		GameDataManager.itemData.split_item(id, splitNum);
    }

    /// <summary>
    /// Choosing the whole stack skips splitting and offers the item directly, e.g. 5 of 5 offers
    /// it, 3 of 5 sends split_item(id, 3).
    /// </summary>
    public void split()
    {
        if (currentSplitNum == splitItem.bagItem.info.cnt)
        {
            sendSplitAllItem();
            return;
        }
        sendSplitItem(splitItem.bagItem.info.id, currentSplitNum);
    }

	public void addSplitNum()
	{
        if (currentSplitNum < splitItem.bagItem.info.cnt)
        {
            currentSplitNum++;
            splitNumInput.value = currentSplitNum.ToString();
            playClickMuscic();
        }
	}

	public void decSplitNum()
	{
		if (currentSplitNum > 1)
        {
            currentSplitNum--;
            splitNumInput.value = currentSplitNum.ToString();
            playClickMuscic();
        }
	}

	public void CloseSplitObj()
	{
		currentSplitNum = 1;
		splitNumInput.value = "1";
		splitObj.SetActive(false);
		playClickMuscic();
	}

	/// <summary>
	/// The dialog is closed before sending; splitItem still holds the item, so its id remains
	/// readable afterwards.
	/// </summary>
	public void sendSplitAllItem()
	{
		CloseSplitObj();
        sendSplitItemToTrade(splitItem.bagItem.info.id);
	}

	void playClickMuscic()
	{
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
}
