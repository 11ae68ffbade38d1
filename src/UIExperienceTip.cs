/*
 * Shows timed trial and expiry prompts for rides, cloaks, the panda and the Taitan model, and
 * sells permanent replacements. Expiring bag items pass through notifytimeReminder, which matches
 * each one to a permanent item in config and hands it to ShowReminder. ShowReminder stores the
 * prompt in _pet or _wing and raises a main-panel bottom tip. The timeout callbacks later read
 * those stored prompts to fill the purchase page or to route the player elsewhere. Guide missions
 * enter through CheckEXGuildDataByID and ShowExGuideData. The trial pages close through a delayed
 * OnClickSure or the Taitan timer, and purchase callbacks delete expired trial copies from the
 * bag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Cross;

public class UIExperienceTip : PadBase
{
	#region tips
	/// <summary>
	/// Notify type keys passed to _getItemPath to look up a notification image path in the general
	/// config.
	/// </summary>
	public const string strNotifyTypeFriendRequest		  = "friend";
	public const string strNotifyTypeTradeRequest		  = "trade";
	public const string strNotifyTypeNewMail			  = "mail";
	public const string strNotifyTypeMarketSell			  = "market";	
	public const string strNotifyTypeMarketoverdue		  = "marketoverdue";
	public const string strNotifyTypeInviteAddTeam		  = "team";
	public const string strNotifyTypeBACKGIFT			  = "backgift";
	public const string strNotifyTypeUplvlGift			  = "uplvlgift";
	public const string strNotifyTypeActivity             = "activity";
	public const string strNotifyTypeFlash                = "flash";
	public const string strNotifyTypeApplicationAddTeam   = "Reqteam";
	public const string strNotifyTypePrivateMsg           = "privatemsg";
	public const string strNotifyTypeClanChat             = "clanchat";
	public const string strNotifyTypeRecomFriend		  = "recommendfriend";
	public const string strNotifyTypeTimeReminderWing	  = "timeReminderWing";
	public const string strNotifyTypeTimeReminderGuard	  = "timeReminderGuard";
	public const string strNotifyTypeAccountSafe		  = "accountSafe";
	public const string strNotifyTypeTimeReminderPet	  = "timeReminderPet";
	public const string strNotifyTypeTimeReminderRide	  = "timeReminderRide";
	public const string strNotifyTypeVipOverdue		 = "vipoverdue";
	#endregion
	
	#region variables
	public GameObject ExperiencetigerPage;
	public GameObject BuffOverPage;
	public GameObject BuyTigerPage;
	public GameObject ExperienceCloakPage;
	public GameObject ExperiencePandaPage;
	public GameObject ExperienceTaitanPage;
	public UILabel RidePrice1;
	public UILabel RidePrice2;
	public GameObject Buybtn1;
	public GameObject Buybtn2;
	public UILabel Ride1SpName;
	public UILabel Ride2SpName;
	public GuiModelBag RideModel;
	public GameObject BtnEXperience;
	public GameObject BtnBuy;
	public GameObject BtnGetGrey;
	public GameObject BtnBuyInEX;
	public UILabel discount;
	public GuiModelBag BuyRideModel;
	public GuiModelBag BuyRideMode2;
	public UILabel Ride1score;
	public UILabel Ride2score;
	public GuiModelBag CloakModel;
	public UISprite CloakSprite;
	public UILabel CloakDesc;
	private System.Action _act;
	public  GuiBagItem _guiBagItem;

	public GuiModelBag PandaModel;

	public GuiModelBag TaitanModel;
	public UITexture TaitanBG;
	/// <summary>
	/// tempID caches the split "showRideID" config string on first use by GetShowRideId; tempIDo
	/// caches "deleteRideID" in OpenRidePanel.
	/// </summary>
	private string[] tempID;
	private string[] tempIDo;
	private int _taitanID;
	/// <summary>
	/// Set once the Taitan background texture arrives, so OnDisable knows to unload it.
	/// </summary>
	private bool isloadTTbg = false;
	/// <summary>
	/// Lets the first guard prompt show its bottom tip unconditionally; later ones depend on
	/// GetShowPand.
	/// </summary>
	private bool pandaCanShow = true;
	/// <summary>
	/// Latest prompts stored by ShowReminder and setRideData, read later by the timeout callbacks.
	/// </summary>
	private TmPrompt _pet = new TmPrompt();
	private TmPrompt _wing = new TmPrompt();
	private TmPrompt _ride = new TmPrompt();
	public SisterNoticeItemData _ridedata = new SisterNoticeItemData();
	private bool firsttimer = true;
	#endregion
    /// <summary>
    /// Hides every trial and purchase page so the pad opens clean next time, and releases the
    /// Taitan background only if ShowExperienceTaitan loaded it.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        ExperienceTaitanPage.SetActive(false);
        ExperiencetigerPage.SetActive(false);
        BuffOverPage.SetActive(false);
        BuyTigerPage.SetActive(false);
        ExperienceCloakPage.SetActive(false);
        ExperiencePandaPage.SetActive(false);
        if (isloadTTbg)
        {
            LuaHelper.UnloadObject("ttbg", false);
        }
    }
	#region notify tip
	private Dictionary<uint, int> CloackIDList;
	private TmPrompt temp = new TmPrompt();
	
	public void notifytimeReminder(TmPrompt objData)
	{
		if(objData == null) return;
		string _type = UIUtility.get_type_by_tpid(objData.item.tpid);
		Cross.Variant addItems = LoadConfigManager.clientGeneralConfig.get_permanentItems_by_type(_type);
		if(addItems == null) return;
		string _notifyType = string.Empty;
		bool _isPermannetItemExist = false;
		RoleInfo info = PlayerManager.characterInfo;
		// Entries restricted to another camp are skipped; the first entry matching the player's
		// carr that has a tpid supplies the comma-separated buy ids. Without such an entry the
		// method returns and no prompt is shown.
		for (int i = 0; i < addItems["itm"].Count; i++)
		{
			Cross.Variant temp = addItems["itm"][i];
			
			if (temp.ContainsKey("camp") && temp["camp"]._uint != info.camp) continue;
			
			if (temp["carr"]._int32 == info.carr && temp.ContainsKey("tpid"))
			{
				_isPermannetItemExist = true;
				
				objData.buyitem = temp["tpid"]._str.split(",");

				break;
			}
		}
		// Only wing, ride, guard and pet pick a notify type; any other type reaches ShowReminder
		// with an empty key.
		if(_isPermannetItemExist)
		{
			//开通永久物品
			if (_type == "wing")
			{
				_notifyType = strNotifyTypeTimeReminderWing;
			}
			else if (_type == "ride") 
			{
				_notifyType = strNotifyTypeTimeReminderRide;
			}
			else if (_type == "guard") 
			{
				_notifyType = strNotifyTypeTimeReminderPet;
			}
			else if (_type == "pet") 
			{
				_notifyType = strNotifyTypeTimeReminderPet;
			}
			objData.type = _type;
			ShowReminder(_getItemPath(_notifyType), objData);
			return;
		}
	}

	// Items with an expiry in the bag the server sends: each may remind of its permanent version.
	public void notifyExpiring(NetSocket.Request.s2c_bag_list msg)
	{
		// A null item list is treated as empty.
		foreach (BaseItemInfo info in msg.itms ?? new List<BaseItemInfo>())
			if (info.expire > 0) notifytimeReminder(new TmPrompt { item = info });
	}
	public void notifyVipReminder()
	{
		GUIManager.MainGUIPanel.ShowBottomTip(7, true);
	}

	/// <summary>
	/// Stores the prompt by item type for the later timeout callbacks and raises the matching
	/// bottom tip: 5 for wing, 2 for guard and pet.
	/// </summary>
	private void ShowReminder(string spritename, TmPrompt objData)
	{
		switch (objData.type)
		{
		case "wing":
			_wing = objData;
			GUIManager.MainGUIPanel.ShowBottomTip(5, true);
			break;
		case "ride":
			break;
		case "guard":
			_pet = objData;
			// The first guard prompt always shows tip 2; after that it shows only while
			// GetShowPand is set, and the flag is cleared so each set yields one tip.
			if (pandaCanShow)
			{
				pandaCanShow = false;
				GUIManager.MainGUIPanel.ShowBottomTip(2, true);
			}
			else if (PlayerManager.characterInfo.GetShowPand)
			{	
				GUIManager.MainGUIPanel.ShowBottomTip(2, true);
				PlayerManager.characterInfo.GetShowPand = false;
			}
			break;
		case "pet":
			_pet = objData;
			// The pet is unequipped before its tip appears.
			UIUtility.TakeOffEqup(_pet.item.id, false);
			GUIManager.MainGUIPanel.ShowBottomTip(2, true);
			break;
		}
	}

	/// <summary>
	/// Opens the buff-over page with bag item 44653 displayed and hides the ride purchase page that
	/// shares this pad.
	/// </summary>
	public void notifyPetTimeOutCallback()
	{
		if(_pet != null)
		{
			ShowPad(true);
			BuffOverPage.SetActive(true);
			_guiBagItem.SetValue(44653);
			BuyTigerPage.SetActive(false);
		}
	}

	/// <summary>
	/// On purchase of 44652, DeleteItem removes the expired copies listed under
	/// "delete_experiencebabyID", and OnClickSure closes the trial pages.
	/// </summary>
	public void BuyPnadaItem()
	{
		GameManager.audioManager.PlayAndCacheSoundWithName("new_xy_11");

		TempShop temp = new TempShop();
		temp.buyType = "shop";
		temp.tpid = 44652;
		temp.npcid = 0;
		temp.usegold = false;
		temp.gift_cid = -1;
		temp.cnt = 1;
		temp.mktp = 1;
		temp.buydata = null;
		temp.buyCallback = () => {
			DeleteItem(temp.tpid);
			OnClickSure();
		};

		UIToolTipManager.Instance.ShowShopSecondPad(true, temp);
	}

	public void ClosePet()
	{
		BuffOverPage.SetActive(false);
		ShowPad(false);
	}

	/// <summary>
	/// Builds a wing prompt only when the wing notify config knows this id, so ShowReminder stores
	/// it in _wing and shows tip 5.
	/// </summary>
	public void notifyCloaktimeReminder(del_education data)
	{
		Variant pathInfo = LoadConfigManager.clientGeneralConfig.GetNotifyWingInfoByTpid((int)data.id);
		if(pathInfo != null)
		{
			TmPrompt item = new TmPrompt();
			item.type = "wing";
			item.item = new BaseItemInfo();
			item.item.expire = data.expire;
			item.item.id = data.id;
			ShowReminder(_getItemPath(strNotifyTypeTimeReminderWing), item);
		}
	}
	/// <summary>
	/// Routes by the config's openid for the stored wing. A value of 1 opens the new-server
	/// activity pad, but only if the first-charge reward is not yet collected. A value of 2 opens
	/// the copy map pad, 3 opens the shop with argument 2, and 4 does nothing.
	/// </summary>
	public void notifyCloakTimeOutCallback()
	{
		if(_wing.item.id >0)
		{
			Variant pathInfo = LoadConfigManager.clientGeneralConfig.GetNotifyWingInfoByTpid((int)_wing.item.id);
			if(pathInfo == null)return;
			int ops = pathInfo["openid"]._int;
			
			if(ops == 1)
			{
				if (!GameDataManager.cardData.IsFirstChargeGet())
				{
					GUIManager.NewServerActive.SetCurrentType(3, 1, 0);
					GUIManager.NewServerActive.ShowPad(true);
				}
			}
			else if(ops == 2)
			{
				GUIManager.pad_CopyMap.ShowPad(true);
			}
			else if(ops == 3)
			{
				GUIManager.PadShop.ShowPad(true, 2);
			}
			else if(ops == 4)
			{
			}
		}
	}
	/// <summary>
	/// Fills the ride purchase page only when isShowtime is set and the stored ride prompt has
	/// exactly two buy ids. The button names carry the buy tpids that buyitem later parses. The
	/// models come from GetShowRideId, which must give at least two ids.
	/// </summary>
	public void notifyRideTimeOutCallback(bool isShowtime = false)
	{
		int[] list = GetShowRideId();
		if(isShowtime && _ride != null)
		{
			BtnEXperience.SetActive(true);
			BuyTigerPage.SetActive(false);
			BtnBuy.SetActive(false);
			if(_ride.buyitem != null && _ride.buyitem.Length == 2)
			{
				Variant itemCfg = LoadConfigManager.svrItemConfig.get_item_conf((uint)Convert.ToUInt32(_ride.buyitem[0]));
				Buybtn1.name = _ride.buyitem[0];
				Variant rideObj = LoadConfigManager.clientGeneralConfig.GetRideObj(list[0]);
				if(rideObj != null && rideObj.ContainsKey("obj"))
				{	
					BuyRideModel.SpawnNuiModel(BuyRideModel.transform, rideObj["obj"]._int);
					BuyRideModel.transform.localRotation = Quaternion.Euler(0f, 42.4f, 0);
					BuyRideModel.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
				}
				itemCfg = LoadConfigManager.svrItemConfig.get_item_conf((uint)Convert.ToUInt32(_ride.buyitem[1]));
				setPrice2(itemCfg["conf"]["yb"]._int32);
				Buybtn2.name = _ride.buyitem[1];
				Variant rideObj2  = LoadConfigManager.clientGeneralConfig.GetRideObj(list[1]);
				if(rideObj2 != null && rideObj2.ContainsKey("obj"))
				{
					BuyRideMode2.SpawnNuiModel(BuyRideMode2.transform, rideObj2["obj"]._int, 0, 0, delegate() {
						// The purchase page appears only once the second model has spawned.
						BuyTigerPage.SetActive(true);
					});
					BuyRideMode2.transform.localRotation = Quaternion.Euler(0f, 41.6f, 0);
					BuyRideMode2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				}
				discount.text = SystemManager.database.GetLanguagePark("rideprice", "discount");
			}
		}
	}
	/// <summary>
	/// Resolves the permanent ride buy ids the same way as notifytimeReminder, then stores the
	/// prompt in _ride and shows the purchase page.
	/// </summary>
	private void setRideData(TmPrompt objData)
	{
		Cross.Variant addItems = LoadConfigManager.clientGeneralConfig.get_permanentItems_by_type("ride");
		if(addItems == null) return;
		bool _isPermannetItemExist = false;
		RoleInfo info = PlayerManager.characterInfo;
		for (int i = 0; i < addItems["itm"].Count; i++)
		{
			Cross.Variant temp = addItems["itm"][i];
			
			if (temp.ContainsKey("camp") && temp["camp"]._uint != info.camp) continue;
			
			if (temp["carr"]._int32 == info.carr && temp.ContainsKey("tpid"))
			{
				_isPermannetItemExist = true;
				
				objData.buyitem = temp["tpid"]._str.split(",");
				
				break;
			}
		}

		_ride = objData;
		notifyRideTimeOutCallback(true);
	}
	/// <summary>
	/// Equips the bag item whose tpid is config "experience_end_ride", if the player has one, then
	/// closes the page either way.
	/// </summary>
	public void OnClickGet()
	{
		var _cs = PlayerManager.bagPacks.GetItemDataBytpid(LoadConfigManager.clientGeneralConfig.GetCommonConf("experience_end_ride")._uint);
		if (_cs != null)
		{
			NetSocket.Request.c2s_change_eqp _to_server = new NetSocket.Request.c2s_change_eqp();
			_to_server.id = _cs.info.id;
			_to_server.add = true;
			NetworkManager.ClientHandle.Send(_to_server);
		}
		CloseRidePage();
	}
	public void CloseRidePage()
	{
		BuyTigerPage.SetActive(false);
		ShowPad(false);
	}
	
	private void setPrice1(int yb)
	{
		RidePrice1.text = yb.ToString();
	}
	private void setPrice2( int yb)
	{
		RidePrice2.text = yb.ToString();
	}
	
	/// <summary>
	/// The shop tpid is parsed from the clicked button's name, set earlier by the ride page fill
	/// methods. After purchase, the "_320" key written by ShowExGuideData(1) is removed before the
	/// rider timer refreshes.
	/// </summary>
	public void buyitem(GameObject go)
	{
		
		TempShop temp = new TempShop();
		temp.buyType = "shop";
		temp.tpid = Convert.ToUInt32(go.name);
		temp.npcid = 0;
		temp.mktp = 1;
		temp.gift_cid = -1;
		temp.cnt = 1;
		temp.buydata = null;
		temp.buyCallback = () => {
			DeleteItem(temp.tpid);
			PlayerPrefs.DeleteKey(PlayerManager.characterInfo.cid + "_320");
			GUIManager.MainGUIPanel.setRidertimer();
			CloseRidePage();
		};
		
		UIToolTipManager.Instance.ShowShopSecondPad(true, temp);
	}

	/// <summary>
	/// Only tpid 44652 triggers deletion of the config-listed trial items; every purchase then
	/// closes the tiger and buff-over pages.
	/// </summary>
	private void DeleteItem(uint typeid)
	{
		if (typeid == 44652)
		{
			var temptag = LoadConfigManager.clientGeneralConfig.GetCommonConf("delete_experiencebabyID")._str;
			string[] pustags = temptag.split(",");
			for ( int i = 0; i < pustags.Length; i++)
			{
				_selectDeleteItem(Convert.ToUInt32(pustags[i]));
			}
		}
		CloseRide();
	}

	/// <summary>
	/// Deletes every bag item of this tpid whose expire time has passed. The server clock is in
	/// milliseconds: with cur_server_tm 90500, serverTime is 90, so an item with expire 90 is
	/// deleted and one with 91 is kept.
	/// </summary>
	public void _selectDeleteItem(uint tpid)
	{
		foreach (KeyValuePair<uint, BagItem> dict in PlayerManager.bagPacks.BagItemPackIndexs)
		{
			var _id = dict.Key;
			var _tm = dict.Value;
			long serverTime = NetSocket.Connection.cur_server_tm / 1000; //服务器当前时间，1000为秒
			if (_tm.info.tpid == tpid && serverTime >= _tm.info.expire)
			{
				PlayerManager.bagPacks.DeleteTypeExprieItems(_tm.info.id);
			}
		}
	}

	public void CloseRide()
	{
		ExperiencetigerPage.SetActive(false);
		BuffOverPage.SetActive(false);
	}
	/// <summary>
	/// Spawns the trial ride model only when none is attached, showing the page once the spawn
	/// completes. OnClickSure runs 15 seconds later to close the page even without a click.
	/// </summary>
	public void OpenExplence()
	{
		if (RideModel.transform.childCount <= 0)
		{
			Variant rideObj = LoadConfigManager.clientGeneralConfig.GetRideObj(44522);
			if(rideObj != null && rideObj.ContainsKey("obj"))
			{	
			RideModel.SpawnNuiModel(RideModel.transform, rideObj["obj"]._int, 0, 0, delegate() {
							ExperiencetigerPage.SetActive(true);
						});
			RideModel.transform.localRotation = Quaternion.Euler(0f, 35, 0);
			}
		}
		Invoke("OnClickSure", 15);
	}

	/// <summary>
	/// Shows the cloak trial only for a nonzero cloth id when no model is spawned yet; the sprite
	/// depends on sex. A null act keeps any earlier stored callback, and OnClickSure runs it when
	/// closing the cloak page.
	/// </summary>
	public void OpenCloakExplence(uint ClothID, bool sex, System.Action act = null)
	{
		if (CloakModel.transform.childCount <= 0 && ClothID > 0)
		{
			ExperienceCloakPage.SetActive(true);
			GameManager.audioManager.PlayAndCacheSoundWithName("new_xy_6");
			if (sex)
			{
				CloakSprite.spriteName = "凤天蝶舞裙";
				CloakDesc.text = SystemManager.database.GetLanguagePark("pifeng", "1");
			}
			else
			{
				CloakSprite.spriteName = "九天惟尊战袍";
				CloakDesc.text = SystemManager.database.GetLanguagePark("pifeng", "1");

			}
			CloakSprite.MakePixelPerfect();
				CloakModel.SpawnGuiCharModel
					(CloakModel.transform, (int)PlayerManager.characterInfo.camp, (int)PlayerManager.characterInfo.sex, (int)ClothID
					, 0, 0f, true, false, null, 150, false, false);
				CloakModel.transform.localRotation = Quaternion.Euler(0f, 0f, 0);
		}
		if (act != null)
		{
			_act = act;
		}
		Invoke("OnClickSure", 15);
	}
	
	/// <summary>
	/// Shows the panda page when model 44652 finishes spawning, and closes it after 15 seconds like
	/// the other trials.
	/// </summary>
	public void OpenPandaExplence()
	{
		GameManager.audioManager.PlayAndCacheSoundWithName("new_xy_7");

		ExperienceCloakPage.SetActive(false);
			PandaModel.SpawnNuiModel(PandaModel.transform, 44652, 250, 0, delegate() {
				ExperiencePandaPage.SetActive(true);
				});

			PandaModel.transform.localRotation = Quaternion.Euler(0f, 24, 0);
		Invoke("OnClickSure", 15);
	}
		
	/// <summary>
	/// Closes whichever ride, cloak or panda page is active; for the cloak it also runs the stored
	/// callback and starts guide 8. It then restores main-panel state and hides the experience
	/// panel. The Taitan page is closed by OnClickCloseTaitan instead.
	/// </summary>
	public void OnClickSure()
	{
		if (ExperiencetigerPage.activeInHierarchy)
		{
			CloseRide();
		}
		if (ExperienceCloakPage.activeInHierarchy)
		{
			if (_act != null)
			{
				_act();
			}
			ExperienceCloakPage.SetActive(false);
			GUIManager.TutorialPad.DoGuildById(8);
		}
		if (ExperiencePandaPage.activeInHierarchy)
		{
			ExperiencePandaPage.SetActive(false);
		}
		GUIManager.MainGUIPanel.CheckLevelOrMission();
		GUIManager.BagPanel.SetTransShow();
		GUIManager.MainGUIPanel.ShowArrow(true, false);
		GUIManager.ExperiencePanel.ShowPad(false);
	}

	/// <summary>
	/// Maps the guide mission type for the player's level to a trial: 1 ride, 2 panda, 3 cloak, 5
	/// Taitan. For the cloak, sex 0 gets cloth 8203 and any other value gets 8353; the sex flag is
	/// true only for sex 1. AI movement stops 0.2 seconds later.
	/// </summary>
	public void CheckEXGuildDataByID(int missionID)
	{
		int level = (int)PlayerManager.characterInfo.level;
		GuildData cfg = SystemManager.database.GetEXGuildDataByID(level, missionID);
		if (cfg != null)
		{
			if (cfg.MissionType == 1)
			{
				ShowExGuideData(1);
			}
			else if (cfg.MissionType == 2)
			{
				ShowExGuideData(2);
			}
			else if (cfg.MissionType == 3)
			{
				uint clothid = 0;
				if (PlayerManager.characterInfo.sex == 0)
				{
					clothid = 8203;
				}
				else
				{
					clothid = 8353;
				}
				ShowExGuideData(4, clothid, PlayerManager.characterInfo.sex == 1);

			}
			else if (cfg.MissionType == 5)
			{
				ShowExGuideData(5);
			}
			Invoke("StopMove",0.2f);
		}
	}
	
	private void StopMove()
	{
		PlayController.Instance.components.aiMgr.stop();
	}

	/// <summary>
	/// Index 1 unequips the ride, passes _DelNeedRide to SetEqpChangeBack and shows the ride page.
	/// It also writes 3000 under the cid plus "_320" key, so cid 123 gives "123_320". Indexes 2, 4
	/// and 5 open the experience panel first; other values do nothing.
	/// </summary>
	public void ShowExGuideData(int index, uint clothID=0, bool sex = true, System.Action act = null)
	{
		//index 如果需要介绍经验骑乘，传1
		if (index == 1)
		{
			_PutoffRide();
			PlayerManager.bagPacks.SetEqpChangeBack
				(delegate() {
					_DelNeedRide();
				});
			
			ShowPad(true);
			ShowEXperienceRide();
			PlayerPrefs.SetInt(PlayerManager.characterInfo.cid + "_320",3000);
			GUIManager.MainGUIPanel.setRidertimer();
			return;
		}
		else if (index == 4)
		{
			GUIManager.ExperiencePanel.ShowPad(true);
			OpenCloakExplence(clothID, sex, act);
			return;
		}
		else if (index == 2)
		{
			GUIManager.ExperiencePanel.ShowPad(true);
			OpenPandaExplence();
			return;
		}
		else if (index == 5)
		{
			GUIManager.ExperiencePanel.ShowPad(true);
			ShowExperienceTaitan();
			return;
		}
	}
	/// <summary>
	/// Sends an unequip request for each equipped item whose pos is the Ride slot.
	/// </summary>
	private void _PutoffRide()
	{
		foreach (KeyValuePair<uint, EquipmentItem> dict in PlayerManager.bagPacks.EquipmentPackIndexs)
		{
			var _id = dict.Key;
			var _tm = dict.Value;
			if (_tm.GetBaseItemTempValue("pos")._int32 == ((int)EM_EquipPlace.Ride))
			{
				NetSocket.Request.c2s_change_eqp _to_server = new NetSocket.Request.c2s_change_eqp();
				_to_server.id = _tm.info.id;
				_to_server.add = false;
				NetworkManager.ClientHandle.Send(_to_server);
			}
		}
	}
	/// <summary>
	/// Entries are trimmed, so "1, 2" parses as 1 and 2.
	/// </summary>
	private void _DelNeedRide()
	{
		var tempTag = LoadConfigManager.clientGeneralConfig.GetCommonConf("deleteRideID")._str;
		var puTag = tempTag.split(",");
		for ( int i = 0; i < puTag.Length; i++)
		{
			_selectDeleteItem(Convert.ToUInt32(puTag[i].Trim()));
		}
	}

	/// <summary>
	/// The split string is cached, but a new int array is parsed on every call: "3,7" yields {3,
	/// 7}.
	/// </summary>
	int[] GetShowRideId()
	{
		if (tempID == null)
		{
			tempID = LoadConfigManager.clientGeneralConfig.GetCommonConf("showRideID")._str.split(",");
		}
		
		int[] cid = new int[tempID.Length];
		for (int j = 0; j < tempID.Length; j++)
		{
			cid[j] = Convert.ToInt32(tempID[j]);
		}
		return cid;
	}

	/// <summary>
	/// Returns an empty path while the general config is not loaded.
	/// </summary>
	protected string _getItemPath(string strType)
	{
		ClientGeneralConfig generalConfig = LoadConfigManager.clientGeneralConfig;
		if (generalConfig == null) return string.Empty;
		return generalConfig.getNotificationImgPath(strType);
	}
	/// <summary>
	/// Shows the ride page in its post-trial state, with the get button greyed and the in-trial buy
	/// button hidden.
	/// </summary>
	public void OpenRidePanel()
	{
		BuffOverPage.SetActive(false);
		if (tempIDo == null)
		{
			tempIDo = LoadConfigManager.clientGeneralConfig.GetCommonConf("deleteRideID")._str.split(",");
		}

		ShowEXperienceRide();
		BtnGetGrey.SetActive(true);
		BtnBuyInEX.SetActive(false);
		GUIManager.MainGUIPanel.setRidertimer();
		GameManager.audioManager.PlayAndCacheSoundWithName("new_xy_10");
		
	}
	
	/// <summary>
	/// puTag holds two ids: the first fills slot 1, and the second supplies the price and model for
	/// slot 2. Each slot's name and model are set only when its zqmodelid is positive, and nothing
	/// is shown while _ride is null.
	/// </summary>
	private void ShowEXperienceRide()
	{
		string[] temptag = LoadConfigManager.clientGeneralConfig.GetCommonConf("experience_ride")._str.split(",");
		int[] puTag = new int[2];
		for ( int i = 0; i < temptag.Length; i++)
		{
			puTag[i] = Convert.ToInt32(temptag[i].Trim());
		}
		if(_ride != null)
		{
			ShowPad(true);
			BtnEXperience.SetActive(true);
			BtnBuy.SetActive(false);
			Variant itemCfg = LoadConfigManager.svrItemConfig.get_item_conf((uint)puTag[0]);
			Buybtn1.name = puTag[0].ToString();
			int moid = itemCfg["conf"]["zqmodelid"]._int32;
			if (moid > 0)
			{
				Ride1SpName.text = itemCfg["conf"]["itemname"]._str;
				BuyRideModel.SpawnNuiModel(BuyRideModel.transform, moid);
				BuyRideModel.transform.localRotation = Quaternion.Euler(0f, 42.4f, 0);
				BuyRideModel.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
				// The score is a fixed number wrapped in NGUI colour tags, not read from item
				// config.
				Ride1score.text = SystemManager.database.GetLanguagePark("lan_panel", "exptip1") + ": [5bff2f]" + 260 + "[-]";
			}
			
			itemCfg = LoadConfigManager.svrItemConfig.get_item_conf((uint)puTag[1]);
			setPrice2(itemCfg["conf"]["yb"]._int32);
			Buybtn2.name = puTag[1].ToString();
			moid = itemCfg["conf"]["zqmodelid"]._int32;
			if (moid > 0)
			{
				Ride2SpName.text = "[560182]" + itemCfg["conf"]["itemname"]._str;
				BuyRideMode2.SpawnNuiModel(BuyRideMode2.transform, moid, 0, 0, delegate() {
					BuyTigerPage.SetActive(true);
					BuffOverPage.SetActive(false);
					// The purchase page appears and the buff-over page hides only after the second
					// model spawns.
					BuyRideMode2.SetUpRenderQueue();
				});

				BuyRideMode2.transform.localRotation = Quaternion.Euler(0f, 41.6f, 0);
				BuyRideMode2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				Ride2score.text = SystemManager.database.GetLanguagePark("lan_panel", "exptip1") + ": [5bff2f]" + 3684 + "[-]";
			}
			discount.text = SystemManager.database.GetLanguagePark("rideprice", "discount");
		}
			
	}

	/// <summary>
	/// The background loads asynchronously, and isloadTTbg is set only if TaitanBG still exists
	/// when the texture arrives. The model is the last config entry matching the player's carr;
	/// without a match, _taitanID keeps its previous value, starting at 0.
	/// </summary>
	void ShowExperienceTaitan()
	{
		LuaHelper.LoadTexture("ttbg", (Texture2D max) => {
			if (TaitanBG != null)
			{
				TaitanBG.mainTexture = max;
				isloadTTbg = true;
			}
		} );


		ExperienceTaitanPage.SetActive(true);
		if (TaitanModel != null)
		{
			List<Variant> taitanList = LoadConfigManager.clientGeneralConfig.GetTaitanModels();
			for (int i = 0; i < taitanList.Count; i++)
			{
				if (taitanList[i]["carr"]._int == PlayerManager.characterInfo.carr)
				{
					_taitanID = taitanList[i]["moid"]._int;
				}
			}
			TaitanModel.SpawnNuiModel(TaitanModel.transform, _taitanID, 0, 0, null, 0, 0, true, false);
			SetTaitanTimer();
		}
	}

	/// <summary>
	/// Schedules OnClickCloseTaitan through the app timer with a 10000 delay.
	/// </summary>
	void SetTaitanTimer()
	{
		APP.Instance.timer.doOnce(10000, OnClickCloseTaitan, true);
	}

	/// <summary>
	/// Closes the Taitan page only once the model's layer-0 animation is past 70 percent; an
	/// earlier call leaves the page open.
	/// </summary>
	[ContextMenu("test")]
	public void OnClickCloseTaitan()
	{
		if(AniIsPlayEND())
		{
			ShowPad(false);
			ExperienceTaitanPage.SetActive(false);
		}
	}
	/// <summary>
	/// Reads the Animator on the model's first child, and a missing Animator counts as not
	/// finished. GetChild(0) is called unconditionally, so a child must exist.
	/// </summary>
	bool AniIsPlayEND()
	{
		Animator anim = TaitanModel.transform.GetChild(0).GetComponent<Animator>();
		if(anim != null)
		{
			if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.7f)
			{
				return true;
			}
		}
		return false;
	}
	 
	public void GetCloakTimerData()
	{
	}
	#endregion
}
