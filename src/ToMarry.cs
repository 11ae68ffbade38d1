/*
 * Drives the marriage page: couple models, intimacy level art, attribute rows, the progress bar,
 * the stone and upgrade state, interaction buttons, ring changing and a partner-options panel with
 * a cooldown countdown. Other code pushes data in through the public setters. setptBar stores pt,
 * and setMarryStone later reads it to decide whether the upgrade effect shows. setMarryStone also
 * sets canbuystone, which gates the stone purchase. Button names are routed as string keys through
 * ToMarryOnClick. Ring buttons carry their item id in their GameObject name, and the buy or
 * replace choice is made by reading back their label text.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Mogo.Util;
using Cross;
public class ToMarry : MonoBehaviour {
	public GameObject[] InteractionBtns;
	public GuiModelBag[] Models;
	public UISlider MarryProgress;
	public UILabel MarryProValue;
	public GuiBagItem Ringitem;
	public UILabel MarryPower;
	public Transform MarryAttParent;
	public UILabel CurLevel;
	public UILabel NextLevel;
	public TextureManager CurGradeSp;
	public TextureManager CurLevelSp;
	public UILabel[] modelNames;
	public UIButton ChangeRingBtn;
	public GameObject ChangeRingPage;
	public Transform ChangeRingList;
    public UILabel NeedItem;
    public UILabel NeedLevel;
    public UILabel NeedLevelValue;
	public UITexture bg;
	public GameObject changeBtn;
	public GameObject AddNeedItem;
	public GameObject eff;

	public GameObject SerectPanel;
	public UISprite Transbtn;
	public UISprite SwitchBg;
	int[] widths = new int[2] { 130,233 };
	Vector3[] SwitchBgpos = new Vector3[2] { new Vector3(227.2f,0,0),new Vector3(298.6f,0,0) };
	public GameObject UpdateEff;

	public UILabel transTimer;
	/// <summary>
	/// Set by setptBar when current points reach the required points; read by setMarryStone.
	/// </summary>
	bool pt;
	/// <summary>
	/// True only while setMarryStone reports a needed item, so "buyStone" clicks do nothing
	/// otherwise.
	/// </summary>
	bool canbuystone;
	public void OnDisable()
	{
		// Closing the page also hides the partner-options panel, so it is never left open for the
		// next show.
		if (SerectPanel.activeInHierarchy)
		{
			SerectPanel.SetActive(false);
		}
	}

	void _setTexture(Texture2D texture)
	{
		if(texture != null)
		{
			bg.mainTexture = texture;
		}
	}
	/// <summary>
	/// Price shown and checked by openkissPlane; stays 0 until setCurYb is called.
	/// </summary>
	int _curKissNeedYB;
	public void setCurYb(int price)
	{
		_curKissNeedYB = price;
	}
	public void OpenRingPlaneState()
	{
		// The config string is split on commas and entry 0 is skipped, so "x,A,B" yields ring ids
		// A and B. Children i of ChangeRingList are item slots and children i + 2 are their
		// buttons, which holds for at most two rings.
		string[] ringstr = LoadConfigManager.clientGeneralConfig.GetCommonConf("MarryRing")._str.split(",");
		List<int> _curList = new List<int>();
		int j;
		for (j = 0; j < ringstr.Length; j++)
        {
            if (j > 0)
                {
                    _curList.Add(Convert.ToInt32(ringstr[j]));
                }
        }
        int count = 0;
		for (int i = 0; i < _curList.Count; i++)
		{
			int tpid = _curList[i];
            // The button is named after the ring id so that OnClickBuyRing and OnClickChange can
            // parse it back with Convert.ToUInt32.
            ChangeRingList.GetChild(i + 2).name = tpid.ToString();
            if (PlayerManager.bagPacks.GetItemCount(tpid) > 0)
			{
                ChangeRingList.GetChild(i + 2).GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "replace");
			}
			else
			{
                ChangeRingList.GetChild(i + 2).GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "buy");
			}
            //根据当前婚戒等级，刷新菜单
			if (GameDataManager.marryData.marryeqp[0].tpid >= tpid)
			{
				ChangeRingList.GetChild(i).gameObject.SetActive(false);
				ChangeRingList.GetChild(i + 2).gameObject.SetActive(false);
			}
			else
			{
                ChangeRingList.GetChild(i).gameObject.SetActive(true);
                ChangeRingList.GetChild(i + 2).gameObject.SetActive(true);
                ChangeRingList.GetChild(i).GetComponent<GuiBagItem>().SetValue(tpid);
                count++ ;
			}
		}
        // count indexes widths and SwitchBgpos by count - 1, so it must be 1 or 2; with no higher
        // ring left count is 0 and the background is left as it is.
        if (count > 0)
        {
            SwitchBg.width = widths[count - 1];
            SwitchBg.transform.localPosition = SwitchBgpos[count - 1];
        }
	}
	public void OnClickChangeBtn(GameObject go)
	{
		// The buy or replace label written by OpenRingPlaneState decides the action, so both
		// places must use the same language keys.
		if (go.transform.GetChild(0).GetComponent<UILabel>().text == SystemManager.database.GetLanguagePark("newpanel", "buy"))
		{
            OnClickBuyRing(go);
        }
		else
		{
            OnClickChange(go);
        }
	}
    private void OnClickBuyRing(GameObject go)
    {
        uint tpid = Convert.ToUInt32(go.name);
        var item = LoadConfigManager.svrItemConfig.get_item_conf(tpid);
        TempShop _tempshop = new TempShop();
        _tempshop.buyType = "shop";
        _tempshop.npcid = 0u;
        _tempshop.usegold = false;
        // The buy dialog equips the ring once the purchase completes, through the callback below.
        _tempshop.gift_cid = -1;//0=noone
        _tempshop.cnt = 1u;
        _tempshop.tpid = tpid;
        _tempshop.buyCallback = () =>
        {
            OnClickChange(go);
        };
        // mktp is 1 when the item config has a "yb" price, otherwise 7. With no "conf" entry mktp
        // is left at its default.
        if (item.ContainsKey("conf"))
        {
            if (item["conf"].ContainsKey("yb"))
            {
                _tempshop.mktp = 1u;
            }
            else
            {
                _tempshop.mktp = 7u;
            }
        }
        UIToolTipManager.Instance.ShowShopSecondPad(true, _tempshop);
    }
    private void OnClickChange(GameObject go)
    {
        uint tpid = Convert.ToUInt32(go.name);
        // The bag lookup turns the template id into the owned item's instance id, which ChangeRing
        // needs. OpenRingPage then runs while the page is open, so it closes it.
        uint id = PlayerManager.bagPacks.GetItemDataBytpid(tpid).info.id;
        GameDataManager.marryData.ChangeRing(id);
        OpenRingPage();
    }
    public void OpenRingPage()
	{
		// Toggles the ring page. The list is rebuilt only on opening, so it reflects the latest
		// equipped ring and bag contents.
		if (GUIManager.MarryPanel.IsShow() == false) return;
		if (ChangeRingPage.activeInHierarchy)
		{
			ChangeRingPage.SetActive(false);
		}
		else
		{
			ChangeRingPage.SetActive(true);
			OpenRingPlaneState();
		}
	}
    private string GetGrade(int grade)
    {
        // Maps a stage number from 1 to 12 to a texture name; any other value gives an empty name.
        switch (grade)
        {
            case 1:
                return "yijiemitanghun";
            case 2:
                return "erjiexiangyahun";
            case 3:
                return "sanjieshanhuhun";
            case 4:
                return "sijieshuijinghun";
            case 5:
                return "wujiexuesonghun";
            case 6:
                return "liujiebiyinhun";
            case 7:
                return "qijiehuangjinhun";
            case 8:
                return "bajiebaijinhun";
            case 9:
                return "jiujiezuandanhun";
            case 10:
                return "shijiewangguanhun";
            case 11:
                return "shiyijietianxianghun";
            case 12:
                return "shierjiedielianhun";
        }
        return string.Empty;
    }
    private string GetLevel(int level)
    {
        // Maps a step from 0 to 10 to a texture name; any other value gives an empty name.
        switch (level)
        {
            case 0:
                return "ling";
            case 1:
                return "yi";
            case 2:
                return "er";
            case 3:
                return "san";
            case 4:
                return "si";
            case 5:
                return "wu";
            case 6:
                return "liu";
            case 7:
                return "qi";
            case 8:
                return "ba";
            case 9:
                return "jiu";
            case 10:
                return "shi";
        }
        return string.Empty;
    }
	public void ReflshMarryLvl(NetSocket.Request.s2c_marry_res obj)//刷新等级
	{
		if(GUIManager.MarryPanel.ToMarryPage.activeInHierarchy == false)return;
		//刷新当前等级
		int first_lvl = LoadConfigManager.clientGeneralConfig.GetCommonConf("curlvl")._int;
		int curLvl_Level = 1;
		// first_lvl is the number of steps per stage. With first_lvl 10: lvl 7 gives stage 1 step
		// 7; lvl 20 gives 20 % 10 = 0, so step 10 and stage 2; lvl 23 gives step 3 and stage 3.
		int curLvl_Grade = obj.lvl%first_lvl;
		if(obj.lvl <= first_lvl)//第一阶段
		{
			curLvl_Grade = obj.lvl;
		}
		else if(obj.lvl > first_lvl)//第二阶段
		{
			if(curLvl_Grade == 0)
			{
				curLvl_Grade = first_lvl;
				curLvl_Level = obj.lvl/first_lvl;
			}
			else
			{
				curLvl_Level = obj.lvl/first_lvl + 1;
			}
		}
        // The stage goes to GetGrade and the step goes to GetLevel, despite the variable names.
        CurGradeSp.LoadTextureNow(GetGrade(curLvl_Level));
        CurLevelSp.LoadTextureNow(GetLevel(curLvl_Grade));
        // At lvl 60 there is no next rank, so the next label shows the "none" text instead of
        // marryRank_61.
        if (obj.lvl == 60)//满级
        {
            CurLevel.text = SystemManager.database.GetLanguagePark("marry", "marryRank_" + obj.lvl.ToString());
            NextLevel.text = SystemManager.database.GetLanguagePark("nobility_str", "none");
        }
        else
        {
            CurLevel.text = SystemManager.database.GetLanguagePark("marry", "marryRank_" + obj.lvl.ToString());
            NextLevel.text = SystemManager.database.GetLanguagePark("marry", "marryRank_" + (obj.lvl + 1).ToString());
        }
	}
    /// <summary>
    /// 设置当前属性显示
    /// </summary>
    public void setcurPropertyInfo(Variant lvlinfo)
    {
        if (lvlinfo != null)
        {
            MarryPower.text = lvlinfo["score"]._str;
            if (lvlinfo.ContainsKey("nowlvl"))
            {
                // Rows are filled only when the child count matches the entry count exactly; any
                // mismatch leaves them unchanged. Child 0 of each row holds the numeric value.
                if (MarryAttParent.childCount == lvlinfo["nowlvl"].Count)
                {
                    for (int i = 0; i < lvlinfo["nowlvl"].Count; i++)
                    {
                        MarryAttParent.GetChild(i).GetComponent<UILabel>().text = lvlinfo["nowlvl"][i]["desc"]._str;
                        MarryAttParent.GetChild(i).GetChild(0).GetComponent<UILabel>().text = lvlinfo["nowlvl"][i]["tmpNum"]._str;
                    }
                }
            }
        }

        if (lvlinfo != null && lvlinfo.ContainsKey("nowpt") && lvlinfo.ContainsKey("nowneedpt"))
        {
            setptBar(lvlinfo);
        }
    }
    /// <summary>
    /// 设置下级属性显示
    /// </summary>
    public void setnextPropertyInfo(Variant lvlinfo)
    {
        if (lvlinfo != null)
        {
            if (lvlinfo.ContainsKey("nextlvl"))
            {
                // Next-level text goes into child 1 of each row, under the same count-match rule
                // as setcurPropertyInfo.
                if (MarryAttParent.childCount == lvlinfo["nextlvl"].Count)
                {
                    for (int i = 0; i < lvlinfo["nextlvl"].Count; i++)
                    {
                        MarryAttParent.GetChild(i).GetChild(1).GetComponent<UILabel>().text = string.Format(SystemManager.database.GetLanguagePark("newpanel", "newAtt"), lvlinfo["nextlvl"][i]["desc"]._str);
                    }
                }
            }

        }
    }
	/// <summary>
	/// 设置进度条数值及显示
	/// </summary>
	public void setptBar(Variant lvlinfo)
	{
		if(lvlinfo != null)
		{
            // With nowpt 50 and nowneedpt 200 the bar is 0.25, the text is "50/200" and pt stays
            // false.
            MarryProgress.value = lvlinfo["nowpt"]._float / lvlinfo["nowneedpt"]._float;
            MarryProValue.text = lvlinfo["nowpt"]._str + "/" + (string)lvlinfo["nowneedpt"];
            if (lvlinfo["nowpt"]._float >= lvlinfo["nowneedpt"]._float)
			{
				pt = true;
			}
			else 
			{
				pt = false;
			}
		}
	}
	/// <summary>
	/// 设置模型
	/// </summary>
	public void Set3DChaShow(charaInfo husbandData, charaInfo wifeData)
	{
		// Index 0 is the husband and index 1 the wife, for both models and name labels.
		if(Models != null && Models.Length > 0)
		{
			Models[0].SpawnGuiCharModel(Models[0].transform,husbandData.carr,(int)husbandData.sex,(int)husbandData.clothid,husbandData.weapoinid,95,true,true,null);
            modelNames[0].text = husbandData.Name;
			Models[1].SpawnGuiCharModel(Models[1].transform,wifeData.carr,(int)wifeData.sex,(int)wifeData.clothid,wifeData.weapoinid,95,true,true,null);
            modelNames[1].text = wifeData.Name;
		}
	}
	/// <summary>
	/// 设置亲密互动按钮信息
	/// </summary>
	List<Variant> _interactArr = new List<Variant>();
    public void SetInteractInfo(List<Variant> interactArr, List<Variant> Arr)
    {
        _interactArr = new List<Variant>();
        // Arr is kept for the tooltip cases of ToMarryOnClick, while interactArr supplies each
        // button's label and state by the same index.
        _interactArr = Arr;
        if (InteractionBtns == null || InteractionBtns.Length == 0) return;
        for (int j = 0; j < InteractionBtns.Length; j++)
        {
            Variant item = interactArr[j];
            InteractionBtns[j].transform.GetChild(1).GetComponent<UILabel>().text = item["desc"]._str;
            Transform Tips = InteractionBtns[j].transform.GetChild(0);
            if (_interactArr != null && _interactArr.Count > 0)
            {
                // The click lists are replaced rather than appended, so calling this again does
                // not stack handlers. The child's GameObject name becomes the key passed to
                // ToMarryOnClick.
                Tips.GetComponent<UIButton>().onClick = new List<EventDelegate>();
                EventDelegate.Add(Tips.GetComponent<UIButton>().onClick, new EventDelegate(delegate { ToMarryOnClick(Tips.name); }));
            }
            Transform btn = InteractionBtns[j].transform.GetChild(2);
            btn.GetComponent<UIButton>().onClick = new List<EventDelegate>();
            EventDelegate.Add(btn.GetComponent<UIButton>().onClick, new EventDelegate(delegate { ToMarryOnClick(btn.name); }));
            // A true state disables the action button; a false state enables it.
            if (!item["state"]._bool)
            {
                btn.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                btn.GetComponent<UIButton>().isEnabled = false;
            }
        }
    }
	public void ToMarryOnClick(string msg, UnityEngine.Object data = null)
	{
		List<Variant> _dlgArr = new List<Variant>();
		switch (msg)
		{
			// Hand and hug use entries 0 and 1 of the server dialog list. Kiss first goes through
			// a price confirmation and then uses entry 2 in openkissbox.
			case "hand":
                _dlgArr = LoadConfigManager.svrGeneralConfig.GetMarrydlg()._arr;
                GameDataManager.marryData.LoversInteract(_dlgArr[0]["id"]._uint);
				break;
			case "hug":
                _dlgArr = LoadConfigManager.svrGeneralConfig.GetMarrydlg()._arr;
                GameDataManager.marryData.LoversInteract(_dlgArr[1]["id"]._uint);
				break;
			case "kiss":
                openkissPlane();
                break;
			case "handTips":
				// Tips indices 0, 1 and 2 of the array stored by SetInteractInfo must line up with
				// hand, hug and kiss.
				UIToolTipManager.Instance.ShowRichTip(true,_interactArr[0]["tips"]._str);
				break;
			case "hugTips":
				UIToolTipManager.Instance.ShowRichTip(true,_interactArr[1]["tips"]._str);
				break;
			case "kissTips":
				UIToolTipManager.Instance.ShowRichTip(true,_interactArr[2]["tips"]._str);
				break;
			case "buyStone":
				if (canbuystone) 
				{
					TempShop _tempshop = new TempShop();
					_tempshop.buyType = "shop";
					_tempshop.npcid = 0u;
					_tempshop.usegold = false;
					_tempshop.gift_cid = -1;//0=noone
					_tempshop.cnt = 1u;
					// Fixed item 325 is bought with mktp 1, and BuyStoneBack refreshes the stone
					// display once the purchase completes.
					_tempshop.tpid = 325;
					_tempshop.mktp = 1u;
					_tempshop.buyCallback = BuyStoneBack;
					UIToolTipManager.Instance.ShowShopSecondPad(true, _tempshop); 
				}
				break;
			case "clkupdatelvl":
				GUIManager.MarryPanel.isUpdata();
				break;
			default:
				break;
		}
	}
	void BuyStoneBack()
	{
		GUIManager.MarryPanel.setMarryStone();
	}
	public void OnclickbuyStone() 
	{
		ToMarryOnClick("buyStone", null);
	}
	public void OnclickUpdata() 
	{
		ToMarryOnClick("clkupdatelvl", null);
	}
	/// <summary>
	/// 开吊亲吻提示面板
	/// </summary>
	void openkissPlane()
	{
		string kissmsg = SystemManager.database.GetLanguagePark("marry", "dokiss");
		kissmsg = DebugTrace.Printf(kissmsg, _curKissNeedYB.ToString());
		// When the price is equal to or greater than the player's yb, the player is offered the
		// shop instead, opened on toggle 2. Otherwise confirming the dialog calls openkissbox.
		if (_curKissNeedYB >= PlayerManager.characterInfo.yb)
		{
			string disc = SystemManager.database.GetLanguagePark("firstcharge", "notenoughmoney");
			UIToolTipManager.Instance.ShowDialogTip(disc, () =>
			{
				GUIManager.PadShop.SetCurrentToggle(2);
				GUIManager.PadShop.ShowPad(true);
			},null, true, "确 定", "取 消");
		}
		else
		{
			UIToolTipManager.Instance.ShowDialogTip(kissmsg, openkissbox, null, false,
			SystemManager.database.GetLanguagePark("UIMBCheck", "ok"),
			SystemManager.database.GetLanguagePark("UIMBCheck", "cancel"));
		}
	}
	void openkissbox()
	{
		List<Variant> _dlgArr = LoadConfigManager.svrGeneralConfig.GetMarrydlg()._arr;
		GameDataManager.marryData.LoversInteract(_dlgArr[2]["id"]._uint);
	}
	/// <summary>
	/// 设置婚礼戒指展示
	/// </summary>
	public void SetRingShow(bool flag,int tpid)
	{
		// flag shows or hides the change-ring button. Id 46003 also hides changeBtn and shows eff.
		// Other ids only hide eff and leave changeBtn as it is.
		ChangeRingBtn.gameObject.SetActive(flag);

		if(tpid == 46003)
		{
			changeBtn.SetActive(false);
			eff.SetActive(true);
		}
		else 
		{
			eff.SetActive(false);
		}
		Ringitem.SetValue(tpid);
	}
	public void setMarryStone(string item,string lvl,bool flag = false,string value = "") {
		// With no item needed, the upgrade effect depends only on pt. With an item, it also needs
		// flag. pt comes from the last setptBar call, so that should run first.
		if (string.IsNullOrEmpty(item))
		{//如果道具为空说明可进化
            NeedItem.text = SystemManager.database.GetLanguagePark("nobility_str", "none");
			canbuystone = false;
			AddNeedItem.SetActive(false);
			if(pt){
				SetBtnEff(true);
			}else{
				SetBtnEff(false);
			}
		}
		else
		{
            NeedItem.text = item;
			canbuystone = true;
			AddNeedItem.SetActive(true);
			if(flag && pt){
				SetBtnEff(true);
			}else{
				SetBtnEff(false);
			}
		}
        NeedLevel.text = lvl;
        NeedLevelValue.text = value;
	}
	public void SetBtnEff(bool flag)
	{
		UpdateEff.SetActive(flag);
	}
	/// <summary>
	/// 查看伴侣
	/// </summary>
	public void OnClickOpenSerectPanel()
	{
		SerectPanel.SetActive(true);
		// The stored value is a server time in seconds, keyed by character id plus "trans". A
		// missing key reads as 0, so the button starts enabled.
		int beforetm = PlayerPrefs.GetInt(PlayerManager.characterInfo.cid + "trans");
		int curtm = (int)(NetSocket.Connection.cur_server_tm / 1000);
		SetTimer(beforetm, curtm);
		if (curtm >= beforetm)
		{
			transTimer.gameObject.SetActive(false);
            Transbtn.transform.GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			transTimer.gameObject.SetActive(true);
            Transbtn.transform.GetComponent<UIButton>().isEnabled = false;
		}
	}
	bool isdoing = true;
	uint timerid;
	public void SetTimer(int nexttm,int curtm)
	{
		int nexttime = nexttm - curtm;
		// isdoing stops a second countdown from starting while one is running. With nexttm 5
		// seconds ahead, ticks show 5 down to 0 each second from now, and the next tick at -1
		// stops the timer.
		if (nexttime > 0 && isdoing)
		{
			isdoing = false;
			timerid = TimerHeap.AddTimer(0, 1000, () => { DoTimer(nexttime); nexttime--; });
		}
	}
	void DoTimer(int time)
	{
		if (time >= 0)
		{
			transTimer.text = UIUtility.get_time((uint)time, true, true);
		}
		else
		{
			// The countdown has ended, so the timer is removed, the label hidden, the transfer
			// button enabled again and a new countdown allowed.
			TimerHeap.DelTimer(timerid);
			transTimer.gameObject.SetActive(false);
			isdoing = true;
            Transbtn.transform.GetComponent<UIButton>().isEnabled = true;
		}
	}
	public void OnClickTrans()
	{
		int beforetm = PlayerPrefs.GetInt(PlayerManager.characterInfo.cid + "trans");
		int curtm = (int)(NetSocket.Connection.cur_server_tm / 1000);
		// The cooldown is checked again here, because the click can come before the countdown
		// re-enables the button.
		if (curtm >= beforetm)
		{
			GUIManager.MarryPanel.marryInfoEventCallBack("btn_lovers_trans");
			OnClickCloseSerect();
		} 
	}
	public void OnClickWhisper()
	{
		GUIManager.MarryPanel.marryInfoEventCallBack("btn_lovers_whisper");
		OnClickCloseSerect();
	}
	public void OnClickConcentric()
	{
		GUIManager.MarryPanel.marryInfoEventCallBack("btn_lovers_team");
		OnClickCloseSerect();
	}
	public void OnClickLog()
	{
		GUIManager.MarryPanel.marryInfoEventCallBack("btn_lovers_logs");
		OnClickCloseSerect();
	}
	public void OnClickCloseSerect()
	{
		SerectPanel.SetActive(false);
	}

}
