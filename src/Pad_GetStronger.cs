/*
 * Runs a combat-strength diagnosis panel. It checks the player's equipment, enhancement, stones,
 * additional attributes, pets and purchasable features against configured thresholds, scores each
 * aspect and reveals the findings one by one as table rows. Awake resets the indicators and calls
 * analyStart. analyStart builds the result entries through analysCombatData and isAnalyStateArr,
 * totals the earned score in _myppt against the possible score in _maxPt, grows the pool of
 * StrongerTemple rows and sets each indicator colour through isAllBest. Update then calls
 * _onProcess every frame until the entries run out, when it shows the final percentage and clears
 * isReCheck so OnClickCheck can start a new run. getAnalycombatPt and its helpers estimate the
 * combat gain quoted in each finding.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
public class Pad_GetStronger : PadBase {
	public UISlider checkSlider;
	/// <summary>
	/// Dots revealed by checkLoading, which indexes up to Progres/15 = 6, so the array needs at
	/// least seven elements.
	/// </summary>
	public GameObject[] checkPoint;			
	public UISprite checkCircle; 
	public UILabel  checkScore;
	/// <summary>
	/// Red, green and unchecked images per indicator slot, indexed by the same idx as the keys of
	/// _analyResultArr; hideWarningSprite touches indices 0 to 6, so each array needs seven
	/// elements.
	/// </summary>
	public GameObject[] _redWarnImgArr;
	public GameObject[] _greenWarnImgArr;
	public GameObject[] _unCheckImgArr;
	public UITable uitable;
	/// <summary>
	/// Prefab cloned into uitable by analyStart to grow the strongerList pool; each clone must
	/// carry a StrongerTemple, since its component is added to the pool.
	/// </summary>
	public GameObject itemtemple;			
	/// <summary>
	/// Prefab cloned for section headings; additemTemple treats clones without a StrongerTemple as
	/// headings and records them for closeObjAndClear to destroy.
	/// </summary>
	public GameObject titleTemple;		
	public UILabel allcombtLabel;   			
	public UITexture strongerBG;		
	/// <summary>
	/// Pool of result rows; rows are hidden rather than destroyed between runs and reused by index
	/// through _urAnaNum.
	/// </summary>
	private List<StrongerTemple> strongerList = new List<StrongerTemple>();
	private List<GameObject>     titleObjList = new List<GameObject>();
	private float 			     ANALYTM = 0.5f;			//总体延迟
	private float 			 	 EFFTM = 0.05f;				//比较取值时间
	private float				 ROUNDEFFTM=0.1f;			//外圈更新时间
	/// <summary>
	/// _roundeffTm, _effTm and _oldTm hold the realtimeSinceStartup of the last circle step, digit
	/// flicker and result step, compared against ROUNDEFFTM, EFFTM and ANALYTM in _onProcess.
	/// </summary>
	private float 				 _roundeffTm;				
	private float  				 _effTm;					
	private float 				 _oldTm;
	/// <summary>
	/// Next indicator slot to light, from 0 up to the 7 keys of _analyResultArr; it advances once
	/// per shown entry regardless of that entry's type and is reset to 0 when a run ends.
	/// </summary>
	private int 				 _imgsetNum;                
	private int 				 _ncessaryNum;        
	/// <summary>
	/// True until the matching heading has been added in the current run, so each heading appears
	/// only once; analyStart sets them back to true.
	/// </summary>
	private bool				 _necesasaryFlag=true;
	private bool				 _urgentNeedFlag=true;
	private bool				 _recomArrFlag=true;
	/// <summary>
	/// Number shown in checkScore: a random value while animating, the final percentage at the end.
	/// </summary>
	private int 				 _showcompt;			
	/// <summary>
	/// Percentage the circle has reached; it climbs by one every ROUNDEFFTM seconds toward the
	/// earned percentage.
	/// </summary>
	private int 				 _roundPro;				
	/// <summary>
	/// Index of the next pooled StrongerTemple row to fill; additemTemple reads it and _onProcess
	/// increments it after each row.
	/// </summary>
	private int 				 _urAnaNum;
	private int 				 _neAnaNum;				
	private int 				 _reAnaNum;		
	/// <summary>
	/// True while a run is being animated; _onProcess does work only when it is set, and
	/// OnClickCheck refuses to restart while it is.
	/// </summary>
	private bool 				 isReCheck=true;        
	/// <summary>
	/// Result entries from analysCombatData, each a group with "state" (0 urgent, 1 recommended, 2
	/// feature not yet obtained, 3 met), "type" and, except for state 3, "data" for the row.
	/// </summary>
	private List<Cross.Variant> _analyData;
	/// <summary>
	/// Indicator colour per aspect in key order: 1 shows red, 2 green and 0 neither. isAllBest
	/// overwrites values, and they carry over between runs because the dictionary is created only
	/// once.
	/// </summary>
	private Dictionary<string,int> _analyResultArr=new Dictionary<string, int>{{"equip",2},{"mount",2},{"pet",2},{"streng",2},{"stone",2},{"cloak",2},{"vip",2}};  
	/// <summary>
	/// Groups of type names, each with an "arr" list, read from config on the first run and reused
	/// by isAllBest to decide which indicator key a set of entries feeds.
	/// </summary>
	private List<Cross.Variant> _analyTypeArr;
	/// <summary>
	/// Equipment positions that accept stones, in the order geteqpStoneCompt hands out the
	/// remainder bonus; position 6 appears twice and earns +2 when reached.
	/// </summary>
	private int[] _equipStoneArr={6,6,10,13,3,5,7,14};         //戒指两个,手套,衣服,裤子,帽子,鞋,项链

	/// <summary>
	/// _maxPt is the possible score and _myppt the earned score; scored aspects add BESTPT to
	/// _maxPt and one of BADPT, BETTERPT, BETTERPT1 or BESTPT to _myppt, and their ratio times 100
	/// is the percentage shown.
	/// </summary>
	private float _maxPt = 0;          
	private float _myppt=0;				//总体分数
	/// <summary>
	/// Points earned per aspect: 0.3 for an urgent finding, 0.6 for a recommendation, 0.5 for a
	/// missing purchasable feature and 1 for a met aspect.
	/// </summary>
	private float BADPT=0.3f;          
	private float BETTERPT=0.6f;
	private float BETTERPT1=0.5f;
	private float BESTPT=1;             

	/// <summary>
	/// Ordinary equipment positions in the order geteqpStrengCompt hands out the enhancement
	/// remainder: a position among the first remander entries gets one extra level, and a repeated
	/// position matches at its first occurrence.
	/// </summary>
	private int[] _equipStrenArr={6,10,8,13,1,1,14,4,2,9,9,3,5,7,7};

	/// <summary>
	/// The same remainder order for items above position 15, used by geteqpwhStrengCompt with a
	/// remainder below 10.
	/// </summary>
	private int[] _whequipStrenArr={16,20,17,22,22,21,21,20,18,18,19};
	private string lenStr = string.Empty;
	/// <summary>
	/// Sort letters appended to row names by analyDataSort; the "combatsort" list may hold at most
	/// as many types as there are letters, 21.
	/// </summary>
	private string[] alphatArr={"a","b","c","d","e","f","g","h","i","j","k","l","m","n","o","p","q","r","s","t","u"};
	/// <summary>
	/// The split "combatsort" config, loaded on first use by analyDataSort and kept for the panel's
	/// lifetime.
	/// </summary>
	private string[] lenStrArr;
	protected override void OnEnable ()
	{
		base.OnEnable ();
	}
	protected override void Awake ()
	{
		base.Awake ();
		// Indicators are reset before analyStart so the slider and images start from zero when the
		// first run begins.
		hideWarningSprite ();
		analyStart ();            
	}
	void Update()
	{
		// Drives the whole reveal animation; _onProcess returns at once when no run is active.
		_onProcess ();
	}
	/// <summary>
	/// 检测圆圈的进度条从0开始加载
	/// </summary>
	/// <returns>The loading.</returns>
	private IEnumerator checkLoading()           //进度条
	{  
		// Advances in steps of 5 every 0.15 seconds, so 20 steps over about 3 seconds, showing one
		// dot per 15 percent: at 45 percent checkPoint[3] becomes active.
		int Progres=0;
		while (Progres<100) 
		{
			Progres+=5;
			checkSlider.value = Progres/100f;
			checkCircle.fillAmount = Progres/100f; 
			int cout=Progres/15;
			int icout = Progres/7;
			checkPoint[cout].SetActive(true);
			yield return new WaitForSeconds(0.15f);
		}
	}
	/// <summary>
	/// 关闭所有StrongerTemple,隐藏所有的标题标签
	/// </summary>
	private void closeObjAndClear()
	{
		// Headings are created fresh for each run, so they are destroyed; result rows are only
		// hidden so the next run can reuse them.
		for(int j=0;j<titleObjList.Count;j++)
		{
			Destroy(titleObjList[j]);
		}
		titleObjList.Clear();
		for(int i=0;i<strongerList.Count;i++)
		{
			strongerList[i].gameObject.SetActive(false);
		}
		// Asks the NGUI table to lay out its children again after the change.
		uitable.repositionNow = true;
	}
	/// <summary>
	/// 添加item  //动态添加项
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="data">Data.</param>
	private void additemTemple(int type,Cross.Variant data=null)
	{
		// Types 1 to 3 create a heading from titleTemple, differing in which label is visible or
		// in its text; types 4 to 6 take the pooled row at _urAnaNum, so the caller must keep
		// strongerList long enough and advance _urAnaNum afterwards. The name prefix set here plus
		// the letter from analyDataSort forms the object's name.
		GameObject itemObj=null;
		switch(type)
		{
		case 1:
			itemObj= NGUITools.AddChild(uitable.gameObject,titleTemple);
			itemObj.name="atitle";
			itemObj.transform.FindChild("label").gameObject.SetActive(true);
			itemObj.transform.FindChild("label1").gameObject.SetActive(false);
			break;
		case 2:
			itemObj= NGUITools.AddChild(uitable.gameObject,titleTemple);
			itemObj.name="dtitle";
			itemObj.transform.FindChild("label").gameObject.SetActive(false);
			itemObj.transform.FindChild("label1").gameObject.SetActive(true);
			break;
		case 3:
			itemObj= NGUITools.AddChild(uitable.gameObject,titleTemple);
			itemObj.name="ttitle";
			itemObj.transform.FindChild("label").GetComponent<UILabel>().text =SystemManager.database.GetLanguagePark("lan_panel","tuijian");
			break;
		case 4:
			// Example: the third row shown in a run uses strongerList[2], because _urAnaNum counts
			// the rows already filled.
			itemObj =strongerList[_urAnaNum].gameObject;
			itemObj.name="bitem";
			break;
		case 5:
			itemObj =strongerList[_urAnaNum].gameObject;
			itemObj.name="jitem";
			break;
		case 6:
			itemObj =strongerList[_urAnaNum].gameObject;
			itemObj.name="uitem";
			break;
		}
		if(itemObj!=null)
		{
			itemObj.SetActive(true);
			// Only rows carry a StrongerTemple; they receive the entry's "data" group and get the
			// sort letter appended, e.g. "jitem" plus "c" for the third type in combatsort.
			// Headings have no component and are recorded for later destruction.
			StrongerTemple strongT = itemObj.GetComponent<StrongerTemple>();
			if(strongT !=null)
			{
				strongT.showValue(data["data"]);
				itemObj.name=itemObj.name+analyDataSort(data);
			}
			else
			{
				titleObjList.Add(itemObj);
			}
		}
		uitable.repositionNow = true;
	}
	private void hideWarningSprite()    //隐藏红色或绿色
	{
		allcombtLabel.text =PlayerManager.characterInfo.combpt.ToString();   
		checkSlider.value=0;
		// Also shows the player's current combat value and rewinds the slider, since
		// setWarningState advances it by 0.15 per lit slot.
		for(int i=0;i<7;i++)
		{
			_redWarnImgArr[i].SetActive(false);
			_greenWarnImgArr[i].SetActive(false);
			_unCheckImgArr[i].SetActive(true);
		}
	}
	private void _setTowerBg(Texture2D txt)    //设置背景图片
	{
		if(txt != null)
		{
			strongerBG.mainTexture =txt;
		}
	}
	/// <summary>
	/// 重新进行战力诊断
	/// </summary>
	public void OnClickCheck()
	{
		// While a run is animating the click is ignored, so two runs never share the counters and
		// pooled rows at once.
		if(isReCheck)
		{
			return;
		}
		// Indicators and rows are cleared before analyStart repopulates them.
		hideWarningSprite ();
		closeObjAndClear ();
		analyStart ();
	}
	public void OnClickClosed()
	{
		ShowPad(false);
	}
	/// <summary>
	/// 诊断的分析过程以及进度条的设置
	/// </summary>
	/// <param name="tmSlice">Tm slice.</param>
	private void _onProcess(float tmSlice = 0)       
	{
		// Runs three independent timers each frame: digit flicker every EFFTM, circle step every
		// ROUNDEFFTM and one result entry every ANALYTM seconds. realtimeSinceStartup is used, so
		// the animation runs regardless of Time.timeScale.
		if(!isReCheck)                              
		{
			return;
		}            
		float timeset=Time.realtimeSinceStartup;
		if (timeset - _effTm >= EFFTM) 
		{
			_effTm = timeset;
			// Random.Range with int bounds excludes the upper bound, so 0 to 98 is shown, padded
			// to two digits: 7 becomes "07".
			_showcompt=UnityEngine.Random.Range (0,99);
			string scorebox=_showcompt>=10?_showcompt.ToString():"0"+_showcompt.ToString();
			checkScore.text=scorebox;
		}
		if (timeset - _roundeffTm >= ROUNDEFFTM) 
		{
			// Target percentage: _myppt 4.5 of _maxPt 9 gives 50. The fill lags one step behind
			// _roundPro because it is set before the increment.
			int showcom=(int)Mathf.Ceil(_myppt/_maxPt*100);
			if(_roundPro<showcom)
			{
				checkCircle.fillAmount=_roundPro/100f;
				_roundPro++;
			}
			_roundeffTm=timeset;
		}
		// Everything below runs at most once per ANALYTM, 0.5 seconds.
		if (timeset - _oldTm < ANALYTM)
		{
			return;
		}
		_oldTm = timeset;
		string analyAdd=(string)LoadConfigManager.clientGeneralConfig.GetCommonConf("analyAdd");
		string analyReduction=(string)LoadConfigManager.clientGeneralConfig.GetCommonConf("analyReduction");
		string infoLinkUrl=(string)LoadConfigManager.clientGeneralConfig.GetCommonConf("infoLinkUrl");
		if((_analyData!=null)&&(_analyData.Count>0))                //给出分析结果，并显示分析数组内容
		{
			string commparepver=string.Empty;;          //分析数组内容
			string commpareninfo=string.Empty;          //提升数组内容
			string pclinkUrl=string.Empty;              //连接
			// One entry is taken per step with Pop; the else branch below runs once _analyData is
			// empty, and that ends the run.
			Cross.Variant _anadataobj=_analyData.Pop();
			// States 0 and 1 go under the heading added by type 2 and use row type 5; state 2 uses
			// heading type 1 and row type 4; state 3 adds no row and only lights the next slot.
			// Each entry lights at most one slot, so slots light in key order, not by the entry's
			// own type.
			switch (_anadataobj["state"]._int) {
			case 0:
				if (_urgentNeedFlag) {
					additemTemple (2);
					_urgentNeedFlag = false;
				}
				if(_imgsetNum<_analyResultArr.Count)
				{
					setWarningState(_imgsetNum);
					_imgsetNum++;
				}
				commparepver=DebugTrace.Printf(analyAdd,new string[]{"0"});
				commpareninfo=DebugTrace.Printf(analyReduction,new string[]{"0"});
				pclinkUrl = DebugTrace.Printf(infoLinkUrl,new string[]{"0"});
				additemTemple (5,_anadataobj);
				_urAnaNum++;
				break;
			case 1:
				if (_urgentNeedFlag) {
					additemTemple (2);
					_urgentNeedFlag = false;
				}
				if(_imgsetNum<_analyResultArr.Count)
				{
					setWarningState(_imgsetNum);
					_imgsetNum++;
				}
				commparepver=DebugTrace.Printf(analyAdd,new string[]{"2"});
				commpareninfo=DebugTrace.Printf(analyReduction,new string[]{"2"});
				pclinkUrl = DebugTrace.Printf(infoLinkUrl,new string[]{"2"});
				additemTemple (5,_anadataobj);
				_urAnaNum++;
				break;
			case 2:
				if (_necesasaryFlag) {
					_necesasaryFlag=false;
					additemTemple (1);
				}
				_ncessaryNum++;
				commparepver=DebugTrace.Printf(analyAdd,new string[]{"1"});
			commpareninfo=DebugTrace.Printf(analyReduction,new string[]{"1"});
				pclinkUrl = DebugTrace.Printf(infoLinkUrl,new string[]{"1"});
				additemTemple (4,_anadataobj);
				_urAnaNum++;
				if (_imgsetNum < _analyResultArr.Count) {
					setWarningState (_imgsetNum);
					_imgsetNum++;
				}
				break;
			case 3:

				if (_imgsetNum < _analyResultArr.Count) {
					setWarningState (_imgsetNum);
					_imgsetNum++;
				}
				break;
			}
		}
		else                                 //给出分析结果，数组为全绿或全红
		{
			// Lights any slots not yet reached, so all seven indicators show their result even
			// when fewer entries than slots were listed.
			while (_imgsetNum<_analyResultArr.Count) 
			{
				setWarningState (_imgsetNum);
				_imgsetNum++;
			}
			_imgsetNum = 0;
			// Final percentage, rounded up: earned 7 of 8 gives 87.5 and shows 88.
			_showcompt=(int)Mathf.Ceil(_myppt/_maxPt*100);
			string scorebox=_showcompt>=10?_showcompt.ToString():"0"+_showcompt.ToString();
			checkScore.text=scorebox;
			_showcompt=0;           
			_roundPro=0;
			_urAnaNum = 0;
			_neAnaNum = 0;
			_reAnaNum = 0;
			// Clearing isReCheck stops _onProcess and re-enables OnClickCheck; the counters above
			// are reset here so the next run starts from the first pooled row.
			isReCheck=false;
		}
	}
	private void analyStart()
	{
		RoleInfo roleinfo=PlayerManager.characterInfo;      //角色属性信息
		// Threshold config for the current role; each element has a "type" and, depending on the
		// type, a "qual" list with minNum/maxNum or item ids, plus an optional "fun".
		List<Cross.Variant> combatConf=LoadConfigManager.clientGeneralConfig.getcombatConfByInfo(roleinfo);
		List<Cross.Variant> tempData=new List<Cross.Variant>();     
		for (int i = 0; i < combatConf.Count; i++) {         //整理诊断数组
			Cross.Variant combatObj=combatConf[i];
			if(combatObj.ContainsKey("attTmchk"))            //攻击时间
			{
			}                      
		}
		// Loaded on the first run only and kept afterwards.
		if(_analyTypeArr==null)
		{
			_analyTypeArr=LoadConfigManager.clientGeneralConfig.getTypeArr();  //写死的xml中的数组
		}
		// Flags and totals are reset before analysCombatData because that call and isAnalyStateArr
		// add to _maxPt and _myppt.
		_necesasaryFlag=true;
		_urgentNeedFlag=true;
		_recomArrFlag=true;
		_maxPt=0;
		_myppt=0;
		_analyData=analysCombatData(combatConf);
		// Grows the row pool so every entry could take a row; a negative difference adds nothing
		// and the pool never shrinks. State 3 entries take no row, so the pool may be larger than
		// what a run uses.
		int trundata=_analyData.Count-strongerList.Count;
		for(int i=0;i<trundata;i++)
		{
			GameObject itemObj= NGUITools.AddChild(uitable.gameObject,itemtemple);
			StrongerTemple strongT =itemObj.GetComponent<StrongerTemple>();
			strongerList.Add(strongT);
		}
		// Must follow analysCombatData because isAllBest reads _analyData.
		isAllBest ();
		// Setting this last starts the reveal in _onProcess on the next Update.
		isReCheck=true; 
	}
	private void isAllBest()
	{
		// For each type group the indicator goes red (1) if any entry whose type is in the group's
		// "arr" has state 0 or 1, and green (2) otherwise, so state 2 and 3 entries count as fine.
		// Example: a group with arr ["equip","armor"] and an armor entry in state 0 sets
		// _analyResultArr["equip"] to 1.
		for (int i = 0; i < _analyTypeArr.Count; i++) 
		{
			Cross.Variant anatype=_analyTypeArr[i];           //"type", "equip", "pet", "streng", "stone", "mount" 
			List<Cross.Variant> anatypearr=anatype ["arr"]._arr;  
			bool isAllget=true;                               
			string getStrtype=string.Empty;
			foreach(string type in anatypearr)
			{
				foreach(Cross.Variant item in _analyData)
				{
					if(isAllget && (string)item["type"]==type&&(int) item["state"]<2)
					{
						isAllget=false;
						break;
					}
				}
				// getStrtype ends as the last name in the group that is also an indicator key; a
				// group with no such name changes nothing.
				foreach(KeyValuePair<string,int> pair in _analyResultArr)
				{
					if(type==pair.Key)
					{
						getStrtype=pair.Key;
					}
				}
			}
			int getvalue = isAllget?2:1;
			if (_analyResultArr.ContainsKey(getStrtype))
			{
				_analyResultArr[getStrtype]=getvalue;
			}
		}			
	}
	/// <summary>
	/// 显示绿色或红色指示灯
	/// </summary>
	/// <param name="idx">Index.</param>
	public void setWarningState(int idx)       
	{
		int value=0;                  //type对应结果中的一个值：vip,equip,mount.....对应2,0,2.....等
		// idx picks the key at that position in the dictionary's enumeration, and the image arrays
		// are indexed by the same idx; value 0 hides both colours and leaves the unchecked image
		// as it was.
		List<string> keys=new List<string>(_analyResultArr.Keys);
		string getKey=keys[idx];
		if (_analyResultArr.ContainsKey(getKey))
		{

			value=_analyResultArr[getKey];
		}
		switch (value) 
		{
		case 0:
			_redWarnImgArr[idx].SetActive(false);
			_greenWarnImgArr[idx].SetActive(false);
			break;
		case 1:
			_unCheckImgArr[idx].SetActive(false);
			_redWarnImgArr[idx].SetActive(true);
			_greenWarnImgArr[idx].SetActive(false);
			break;
		case 2:
			_unCheckImgArr[idx].SetActive(false);
			_redWarnImgArr[idx].SetActive(false);
			_greenWarnImgArr[idx].SetActive(true);
			break;
		}
		// Each lit slot advances the slider by 0.15, so seven slots add up to 1.05.
		checkSlider.value +=0.15f;
	}
	/// <summary>
	/// 获取玩家身上的装备list
	/// </summary>
	/// <returns>The selfEqp.</returns>
	/// <param name="iswh">If set to <c>true</c> iswh.</param>
	private List<EquipmentItem> getselfEqp(bool iswh=false)
	{
		// Splits the items of EquipmentPackIndexs by configured position: above 15 when iswh is
		// true, 15 and below otherwise.
		List<EquipmentItem> eqparr=new List<EquipmentItem>();
		foreach(KeyValuePair<uint,EquipmentItem> _kv in PlayerManager.bagPacks.EquipmentPackIndexs)
		{
			int itemPos=LoadConfigManager.svrItemConfig.getEqpPosByTpid(_kv.Value.info.tpid);
			if(iswh && itemPos>15)
			{
				eqparr.Add(_kv.Value);
			}
			else if(!iswh && itemPos<=15)
			{
				eqparr.Add(_kv.Value);
			}
		}
		return eqparr;
	}
	/// <summary>
	/// 是否投资满级
	/// </summary>
	/// <returns><c>true</c>满级，<c>false</c>否.</returns>
	private bool isUplvlInvestAll()
	{
		// True only when the invested amount exactly reaches maxcostyb; a missing key gives false,
		// and since the subtraction is unsigned and unchecked, an amount above the maximum wraps
		// to a nonzero value and also gives false.
		Cross.Variant investConf=LoadConfigManager.svrGeneralConfig.GetUplvlInvest();
		if(!investConf.ContainsKey("maxcostyb"))
		{
			return false;
		}
		UInt32 cost_yb_invest =(UInt32) investConf["maxcostyb"] - GameDataManager.playerFunData.uplvlInvestAll;
		if(cost_yb_invest==0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// 是否有宠物
	/// </summary>
	/// <returns><c>true</c>, if has exepet was ised, <c>false</c> otherwise.</returns>
	private bool isHasExepet()
	{
		uint tpid;
		// Looks for any item whose configured position is 12, first in the bag and then in
		// EquipmentPackIndexs; the first match ends the search.
		foreach(var items in PlayerManager.bagPacks.BagItemPackIndexs )
		{
			tpid = items.Value.info.tpid;
			int equipPos= LoadConfigManager.svrItemConfig.getEqpPosByTpid(tpid);
			if(equipPos==12)
			{
				return true;
			}
		}
		foreach(var items in PlayerManager.bagPacks.EquipmentPackIndexs )
		{  
			tpid = items.Value.info.tpid;
			int equipPos= LoadConfigManager.svrItemConfig.getEqpPosByTpid(tpid);
			if(equipPos==12)
			{
				return true;
			} 
		}
		return false;
	}
	/// <summary>
	/// 所有装备的强化等级
	/// </summary>
	/// <returns>The streng_lvl.</returns>
	private uint geteqpStrengLvl()
	{
		// Total enhancement level (flvl) over items at positions up to 15; items without info add
		// nothing. analysCombatData compares this sum with minNum and maxNum.
		uint myLvl=0;
		List<EquipmentItem> eqparr=getselfEqp ();
		foreach(EquipmentItem item in eqparr)
		{
			if(item.info!=null)
			{
				myLvl+=item.info.flvl;
			}
		}
		return myLvl;
	}
	/// <summary>
	/// 所有坐骑的覆灵等级
	/// </summary>
	/// <returns>The streng_lvl.</returns>
	private uint getwheqpStrengLvl()
	{
		// Same sum over items above position 15, using their fh level instead.
		uint myLvl=0;
		List<EquipmentItem> eqparr=getselfEqp(true);
		foreach(EquipmentItem item in eqparr)
		{
			if(item.info!=null)
			{
				myLvl+=item.info.fh;
			}
		}
		return myLvl;
	}
	/// <summary>
	/// 所有装备的宝石等级
	/// </summary>
	/// <returns>The stone_lvl.</returns>
	private uint geteqpStoneLvl()
	{
		// Sums the configured stnlvl of every stone inlaid in items up to position 15; stones
		// whose config lacks stnlvl add nothing.
		uint myLvl=0;
		List<EquipmentItem> eqparr=getselfEqp ();
		foreach(EquipmentItem item in eqparr)
		{
			if((item.info.stn!=null)&&(item.info.stn.Count>0))
			{
				foreach(StoneInfo items in item.info.stn)
				{
					Cross.Variant eqpStonevar =LoadConfigManager.svrItemConfig.get_item_conf(items.tpid);   //配置文件中宝石的tpid
					if(eqpStonevar!=null&&eqpStonevar.ContainsKey("conf")&&eqpStonevar["conf"].ContainsKey("stnlvl"))
					{
						myLvl+=(uint)eqpStonevar["conf"]["stnlvl"];
					}
				}
			}
		}
		return myLvl;
	}
	/// <summary>
	/// 获取宝石的战力值
	/// </summary>
	/// <returns>The eqp stone compt.</returns>
	/// <param name="averageLvl">Average level.</param>
	/// <param name="remander">Remander.</param>
	public int geteqpStoneCompt(int averageLvl,int remander)
	{
		// Estimates the combat gain from raising every stone to a target level. The caller passes
		// maxNum/28 and the remainder; remander/4 leading entries of _equipStoneArr get a higher
		// target (integer division, so the Ceil changes nothing). Example: maxNum 100 gives 3 and
		// 16, so entries {6,6,10,13}: position 6 targets 5, positions 10 and 13 target 4, the rest
		// 3.
		int myCompt=0;
		int defaultCompt=0;
		List<EquipmentItem> eqparr=getselfEqp ();
		foreach(EquipmentItem item in eqparr)
		{
			bool isStrenPos=false;                                  //不兼容的宝石
			Cross.Variant eqpvar=LoadConfigManager.svrItemConfig.get_item_conf(item.info.tpid);       //身上的宝石
			// Items whose position is not in _equipStoneArr are skipped.
			foreach(int i in _equipStoneArr)
			{
				if(i==(int)eqpvar["conf"]["pos"])
				{
					isStrenPos=true;
					break;
				}
			}
			if(!isStrenPos)
			{
				continue;
			}
			int addLvl=averageLvl;
			for(int i=0;i<(int)Mathf.Ceil((remander/4));i++)                                            //修正值
			{
				int value=_equipStoneArr[i];
				if((int)eqpvar["conf"]["pos"]==value)
				{
					if(value==6)
					{
						addLvl=addLvl + 2;
					}
					else
					{
						addLvl=addLvl+1;
					}
					break;
				}
			}
			List<StoneInfo> stoneArr=item.info.stn ;                                            //身上的宝石数组
			// An item with no stone list ends the whole calculation with 0, discarding the sums
			// from earlier items.
			if(stoneArr==null)
			{
				return 0;
			}
			// Four stone slots are checked per item; slots past the list, null or with tpid 0
			// count as empty.
			for(int i=0;i<4;i++)
			{
				if((i<stoneArr.Count)&&(stoneArr[i] != null)&&(stoneArr[i].tpid!=0))//在原有基础求出战力差
				{
					int itempid = (int)stoneArr[i].tpid;
					int lvl = LoadConfigManager.clientGeneralConfig.getdeEqpStonelvlBytpid(itempid);
					// An existing stone below target adds its own combat to myCompt and a
					// same-kind stone at the target level to defaultCompt; a stone at or above
					// target adds nothing.
					if(lvl < addLvl)
					{
						Cross.Variant eqpStonevar =LoadConfigManager.svrItemConfig.get_item_conf((uint)itempid);      //配置文件中的宝石conf
						if(eqpStonevar!=null)
						{
							Dictionary<string,int> stoneAttArr=UIUtility.getAttData(eqpStonevar["conf"]["att"][0]);
							myCompt+=UIUtility.GetAttToCombpt(stoneAttArr,PlayerManager.characterInfo);
							itempid = LoadConfigManager.clientGeneralConfig.getdeEqpStoneTpidByStntpLvl((int)eqpStonevar["conf"]["stntp"],addLvl);
							if(itempid > 0)
							{
								stoneAttArr=UIUtility.getAttData(LoadConfigManager.svrItemConfig.get_item_conf((uint)itempid)["conf"]["att"][0]);
								defaultCompt+=UIUtility.GetAttToCombpt(stoneAttArr,PlayerManager.characterInfo);
							}
						}

					}

				}																	//求默认宝石
				else                                                          
				{//在添加情况下求战力值


					// An empty slot adds the default stone for this position at the target level.
					int itempid = LoadConfigManager.clientGeneralConfig.getdefalultEqpStoneTpid((int)eqpvar["conf"]["pos"],addLvl);
					Cross.Variant itemVa = LoadConfigManager.svrItemConfig.get_item_conf((uint)itempid);
					if(itemVa!=null)
					{
						Dictionary<string,int> defaultAttArr=UIUtility.getAttData(itemVa["conf"]["att"][0]);
						defaultCompt+=UIUtility.GetAttToCombpt(defaultAttArr,PlayerManager.characterInfo);
					}
				}
			}
		}
		// Gain is the target combat minus the current combat of the stones that fall short.
		return defaultCompt-myCompt;
	}
	/// <summary>
	/// 获取所有附加属性的总和
	/// </summary>
	/// <returns>The add att compt.</returns>
	/// <param name="averageLvl">Average level.</param>
	/// <param name="remander">Remander.</param>
	private int getAddAttCompt(int averageLvl,int remander)
	{
		// Estimates the gain from raising the additional attribute on positions 6 and 3 to a
		// target level; the caller passes maxNum/2 and maxNum%2, and an odd maxNum raises position
		// 6 by one. Example: maxNum 9 gives target 5 for position 6 and 4 for position 3.
		Cross.Variant addAttArr=new Cross.Variant ();
		RoleInfo myinfo=PlayerManager.characterInfo;
		List<EquipmentItem> eqparr=getselfEqp ();
		foreach(EquipmentItem item in eqparr)
		{
			Cross.Variant eqpvar=LoadConfigManager.svrItemConfig.get_item_conf(item.info.tpid);
			int poslvl=(int)eqpvar["conf"]["pos"];
			if((poslvl!=6)&&(poslvl!=3))
			{
				continue;
			}
			int addLvl=averageLvl;
			if((poslvl==6)&&(remander>0))          //护腕索引
			{                                     //索引3和数组_equipStrenArr[i]=3
				addLvl+=1;
			}
			// With an existing attribute, the target-level values are added and the current-level
			// values then subtracted per key, clamped at 0, from the running total that also holds
			// earlier items.
			if((item.info.addition_att!=null)&&(item.info.addition_att.att_id!=0))      //在原有基础求出战力差
			{
				Cross.Variant doubleAttArr=getadditionAtt(eqpvar["conf"],(int)item.info.addition_att.att_id ,(int)item.info.addition_att.att_lvl);
				Cross.Variant itemOneAttArr=getadditionAtt(eqpvar["conf"],(int)item.info.addition_att.att_id ,(int)addLvl);
				foreach(string i in itemOneAttArr.StrKeys)
				{
					if(addAttArr.ContainsKey(i))
					{
						addAttArr[i]=(int)addAttArr[i]+itemOneAttArr[i]._int;
					}
					else
					{
						addAttArr[i]=itemOneAttArr[i];
					}
				}
				foreach(string i in doubleAttArr.StrKeys)
				{
					if(addAttArr.ContainsKey(i))
					{
						int mzhye=(int)addAttArr[i]-(int)doubleAttArr[i]; 
						addAttArr[i]=mzhye<=0?0:mzhye;
					}
				}
			} 
			else                                                               //求默认附加属性
			{
				// Without one, the position's default attribute at the target level is added in
				// full; a config without addition_att_grp yields null and the item is skipped.
				int attId=LoadConfigManager.clientGeneralConfig.getdefalultAddattIdbyPos(poslvl);
				Cross.Variant defaultAttArr=getadditionAtt(eqpvar["conf"] , attId,addLvl);
				if(defaultAttArr==null)
				{
					continue;
				}
				foreach(string i in defaultAttArr.StrKeys)
				{
					if(addAttArr.ContainsKey(i)) 
					{
						addAttArr[i]=  (int)addAttArr[i]+ defaultAttArr[i]._int;
					}
					else
					{
						addAttArr[i]=defaultAttArr[i];
					}
				}
			}
		}
		// Converts the summed attribute map into one combat number for the current role.
		Dictionary<string,int> dicdefaultAttArr=UIUtility.getAttData(addAttArr);
		return UIUtility.GetAttToCombpt(dicdefaultAttArr,myinfo);
	}
	/// <summary>
	/// 把附加属性的值付给addAttArr
	/// </summary>
	/// <returns>The additional att.</returns>
	/// <param name="confData">Conf data.</param>
	/// <param name="att_id">Att identifier.</param>
	/// <param name="attlvl">Attlvl.</param>
	private Cross.Variant getadditionAtt(Cross.Variant confData,int att_id,int attlvl)
	{
		// Returns a one-key group mapping the attribute's name to its "add" value at level attlvl,
		// an empty group when the group config lacks "group", and null when the item has no
		// addition_att_grp.
		Cross.Variant retArr=new Cross.Variant ();
		if(!confData.ContainsKey("addition_att_grp"))
		{
			return null;
		}
		Cross.Variant getvalues=LoadConfigManager.svrItemConfig.get_eqp_addition_att_grp((int)confData["addition_att_grp"]);
		if(getvalues!=null&&getvalues.ContainsKey("group"))
		{
			Cross.Variant attName = LoadConfigManager.svrItemConfig.get_addition_att_lvl((string)getvalues["group"][att_id]["name"]);
			Cross.Variant attValObj= attName["att_lvl"][attlvl]; //获取一个变量
			int value=(int) attValObj["add"];
			string keyname=(string) attName["name"];
			retArr[keyname]=value;   //给键赋值
		}
		return retArr;
	}
	/// <summary>
	/// 获取每个类型分析数组结果的conf模块下的内容analyConfPanelObj,属性提升的数值等
	/// </summary>
	/// <returns>The analy state arr.</returns>
	/// <param name="data">Data.</param>
	/// <param name="type">Type.</param>
	private Cross.Variant isAnalyStateArr(Cross.Variant data,string type)                  
	{
		// Turns one aspect's candidate rows into findings. flg grades a check 0 urgent, 1
		// recommended, 2 met; the item, badmonCarrlvl and class checks run in turn, each adding
		// BESTPT to _maxPt and its earned points to _myppt when it produces a result. Returns
		// urgentNeed and recomArr lists of text entries, and compt.
		int flg=0;
		Cross.Variant ary_badAry =new Cross.Variant();    //infoDesc、type、infolinkDesc，fun
		Cross.Variant ary_commptAry =new Cross.Variant();    //infoDesc、type、infolinkDesc，fun
		Cross.Variant newanaryArr=new Cross.Variant ();    //urgentNeed==ary_badAry、recomArr==ary_commptAry、compt==

		RoleInfo myroleinfo = PlayerManager.characterInfo;
		int badCom=0;
		bool hasResult=false;
		int pos=0;
		// With several rows, the first one whose badtpid or besttpid item is worn is used,
		// otherwise row 0; getAnalycombatPt repeats the same choice for the equipment types.
		if(data.Count>1)
		{
			for (int i = 0; i < data.Count; i++) 
			{
				Cross.Variant temconfobj = data[i];
				if(temconfobj.ContainsKey ("badtpid")) 
				{
					List<EquipmentItem> badnumArr=isHasEqpByTpid((int)temconfobj["badtpid"]);
					if((badnumArr!=null) && (badnumArr.Count>0))
					{
						badCom = i;
						break;
					}
					else{
						List<EquipmentItem> bestnumArr=new List<EquipmentItem>();
						if(temconfobj.ContainsKey ("besttpid")) 
						{
							bestnumArr=isHasEqpByTpid((int)temconfobj["besttpid"]);
						}
						if((bestnumArr!=null) && (bestnumArr.Count>0))
						{
							badCom = i;
							break;
						}
					}
				}
			}
		}
		Cross.Variant temdataobj =data[badCom];        // badtpid和shownext和infoind的数据
		string idlocal=(string)temdataobj ["id"];      //具体某一条目的Id
		int effectvalue=0;                             //提升量
		if(temdataobj.ContainsKey("badtpid"))    //物品>badtpid           
		{
			List<EquipmentItem> bestnumArr=new List<EquipmentItem>();
			if(temdataobj.ContainsKey ("besttpid")) 
			{
				bestnumArr=isHasEqpByTpid((int)temdataobj["besttpid"]);
			}              
			List<EquipmentItem> badnumArr=isHasEqpByTpid(temdataobj["badtpid"]._int);    
			Cross.Variant badvalue=LoadConfigManager.svrItemConfig.get_item_conf((uint)temdataobj["badtpid"]);  //物品配置文件中的虚拟物品id			
			Cross.Variant itemconf= badvalue["conf"]; 
			pos= (int)itemconf["pos"];                                            //checkitem配置文件的内容
			// Positions 18, 21, 22, 7, 9 and 1 are treated as holding two items. Wearing the bad
			// item gives 1, except at those positions with exactly one bad item and no best item,
			// which gives 0.
			if((badnumArr!=null)&&(badnumArr.Count>0))               //身上有该装备
			{
				flg=1;
				switch(pos)
				{
				case 18:
				case 21:
				case 22:
				case 7:
				case 9:
				case 1:
					if(badnumArr.Count==1)             //数量跟穿戴最大数量对比
					{
						if((bestnumArr!=null)&&(bestnumArr.Count==0))
						{
							flg=0;
						}
					}
					else if(badnumArr.Count==2)
					{
						flg=1;
					}
					break;
				}
			}
			else if((bestnumArr!=null)&&(bestnumArr.Count>0))           //最好值中与背包有匹配的\有物品数值
			{
				switch(pos)
				{
				case 18:
				case 21:
				case 22:
				case 7:
				case 9:
				case 1:
					if(bestnumArr.Count==1)
					{
						flg=0;
					}
					else if(bestnumArr.Count==2)
					{
						flg=2; 
					}
					break;
				default:
					if(bestnumArr.Count==1)
					{
						flg=2; 
					}
					break;
				}
			}
			hasResult=true;
		}
		// Text comes from the language key type+id+"_item_"+flg; its placeholders receive an item
		// link and the gain.
		if((flg != 2)&&hasResult)                
		{
			_maxPt+=BESTPT;
			string commpareinfo=SystemManager.database.GetLanguagePark("combatAnaly",type+idlocal+"_item_"+flg);
			// shownext quotes the next tier after the item worn at this position, or after tier 0
			// when nothing is worn, with its gain.
			if(temdataobj.ContainsKey("shownext"))
			{
				List<EquipmentItem> eqparr=getSelfEqpByPos(pos);
				int nexttpid=0;
				if(eqparr.Count>0)         //获得下一阶装备id
				{
					nexttpid=LoadConfigManager.clientGeneralConfig.getNextItemtpid(pos,(int)eqparr[0].info.tpid);
				}
				else{
					nexttpid=LoadConfigManager.clientGeneralConfig.getNextItemtpid(pos,(int)0);
				}				
				Cross.Variant tempdat=APP.createGroup(new object[]{"type",type,"qual",APP.createGroup(new object[]{"badtpid",temdataobj["badtpid"],"besttpid",nexttpid})});
				badCom=getAnalycombatPt(tempdat);
				effectvalue+=badCom;
				string hasnameobj=SystemManager.database.GetLanguagePark("itemname",nexttpid.ToString());
				Cross.Variant qualData = LoadConfigManager.svrItemConfig.get_item_conf((uint)nexttpid);  //装备配置文件中的conf
				string hasqualcolor=UIUtility.GetItemQualColorName((int)qualData["conf"]["qual"]); 
				
				string linkTmp=bagitemLinkStr((uint)nexttpid);
				commpareinfo=DebugTrace.Printf(commpareinfo,new string[]{linkTmp,badCom.ToString()});
			}
			else if (temdataobj.ContainsKey ("showtpid")) 
			{		
				Cross.Variant tempdat =APP.createGroup(new object[]{"type",type,"qual",data});
				badCom=getAnalycombatPt(tempdat);
				effectvalue+=badCom;
				string hasnameobj=SystemManager.database.GetLanguagePark("itemname",(string)temdataobj["showtpid"]);
				Cross.Variant qualData=LoadConfigManager.svrItemConfig.get_item_conf((uint)temdataobj["showtpid"]);
				string hasqualcolor=UIUtility.GetItemQualColorName((int)qualData["conf"]["qual"]);
				if (temdataobj.ContainsKey ("needtpid"))            //needtpid存在且showtpid也存在
				{
					string neednameobj=SystemManager.database.GetLanguagePark("itemname",(string)temdataobj["needtpid"]);                             
					Cross.Variant needData=LoadConfigManager.svrItemConfig.get_item_conf((uint)temdataobj["needtpid"]);
					string needqualcolor=UIUtility.GetItemQualColorName((int)needData["conf"]["qual"]); 

					string linktmp =bagitemLinkStr((uint)temdataobj["needtpid"]);
					string  linkshow =bagitemLinkStr((uint)temdataobj["showtpid"]);

					commpareinfo=DebugTrace.Printf(commpareinfo,new string[]{linktmp,linkshow,badCom.ToString()});//必现的文本替换
				}
				else{                                     //只有showtpid存在
					string  linkshow =bagitemLinkStr((uint)temdataobj["showtpid"]);
					commpareinfo=DebugTrace.Printf(commpareinfo,new string[]{linkshow,badCom.ToString()});
				}
			}
			else{
				Cross.Variant tempdat =APP.createGroup(new object[]{"type",type,"qual",data});
				badCom=getAnalycombatPt(tempdat);
				effectvalue+=badCom;
				Cross.Variant qualData=LoadConfigManager.svrItemConfig.get_item_conf((uint)temdataobj["besttpid"]);
				string hasqualcolor=UIUtility.GetItemQualColorName((int)qualData["conf"]["qual"]);
				string hasnameobj=SystemManager.database.GetLanguagePark("itemname",(string)temdataobj["besttpid"]);  //当前物品
				if(temdataobj.ContainsKey("needtpid"))
				{
					string neednameobj=SystemManager.database.GetLanguagePark("itemname",(string)temdataobj["needtpid"]);
					Cross.Variant needData=LoadConfigManager.svrItemConfig.get_item_conf((uint)temdataobj["needtpid"]);
					string needqualcolor=UIUtility.GetItemQualColorName((int)needData["conf"]["qual"]); 

					string linktemp=bagitemLinkStr((uint)temdataobj["needtpid"]);
					commpareinfo=DebugTrace.Printf(commpareinfo,new string[]{linktemp,badCom.ToString()});
				}
				else{  
					string linktemp=bagitemLinkStr((uint)temdataobj["besttpid"]);
					commpareinfo=DebugTrace.Printf(commpareinfo,new string[]{linktemp, badCom.ToString()});
				}
			}
			string pclinkUrl=SystemManager.database.GetLanguagePark("combatAnaly",type + idlocal+"_itemlink_"+ flg);//获取链接方式
			string fun=(string) temdataobj ["funtpid"];
			// flg 0 goes to the urgent list, flg 1 to the recommended list.
			if(flg==0)
			{
				ary_badAry.pushBack(APP.createGroup(new object[]{"infoDesc",commpareinfo,"type",type,"infolinkDesc",pclinkUrl,"fun",fun}));
				_myppt+=BADPT;	
			}
			else
			{
				ary_commptAry.pushBack(APP.createGroup(new object[]{"infoDesc",commpareinfo,"type",type,"infolinkDesc",pclinkUrl,"fun",fun}));	
				_myppt+=BETTERPT;
			}
			
		}
		else if(flg==2)
		{
			// A met item check still counts toward both totals, so it raises the percentage.
			_maxPt+=BESTPT;
			_myppt+=BESTPT;
		}
		hasResult=false;
		uint myClasslvl=0;
		uint bestClasslvl=0;
		// Compares the first item worn at the badtpid's position: its t_lvl against the number of
		// transfer_att stages. Example with 5 stages: t_lvl 3 gives 0, 4 gives 1, 5 or more gives
		// 2.
		if(temdataobj.ContainsKey("badmonCarrlvl"))      //坐骑进阶
		{
			Cross.Variant classConf=LoadConfigManager.svrItemConfig.get_item_conf((uint)temdataobj["badtpid"]);
			List<EquipmentItem> badnumArr=getSelfEqpByPos((int) classConf["conf"]["pos"]);
			if((badnumArr!=null)&&(badnumArr.Count>0))
			{
				EquipmentItem badvalue=badnumArr[0];
				if(badvalue!=null)
				{
					myClasslvl=badvalue.info.t_lvl;
					Cross.Variant getcarrConf=getMongrpObj(badvalue.info.tpid);
					if(getcarrConf!=null)
					{
						Cross.Variant eattConf=getcarrConf["transfer_att"];
						bestClasslvl=(uint) eattConf.Count;        
						if(myClasslvl<bestClasslvl-1)
						{
							flg=0;
						}
						if(myClasslvl==bestClasslvl-1)
						{
							flg=1;
						}
						if(myClasslvl>=bestClasslvl)
						{
							flg=2;
						}
						// Gain is the combat of all stages minus that of the stages already
						// reached, through the "carrlvl" case of getAnalycombatPt.
						badCom=getAnalycombatPt(APP.createGroup(new object[]{"type","carrlvl","attArr",eattConf,"t_lvl",myClasslvl,"maxlvl",bestClasslvl})); 
						effectvalue+=badCom;
						hasResult=true;
					}
				}
			}
		}
		// A flg of 2 left from the item check is ignored here unless this check produced a result.
		if((flg != 2)&&hasResult)
		{
			_maxPt+=BESTPT;
			string commpareinfo=SystemManager.database.GetLanguagePark("combatAnaly",type+idlocal+"_monCarrlvl_"+flg);
			commpareinfo=DebugTrace.Printf(commpareinfo,new string[]{badCom.ToString()});
			string pclinkUrl=SystemManager.database.GetLanguagePark("combatAnaly",type+idlocal+"_monCarrlvllink_"+flg);//获取链接方式
			string fun=(string) temdataobj ["funcarr"];
			if(flg==0)
			{
				ary_badAry.pushBack(APP.createGroup(new object[]{"infoDesc",commpareinfo,"type",type,"infolinkDesc",pclinkUrl,"fun",fun}));
				_myppt+=BADPT;
			}
			else
			{
				ary_commptAry.pushBack(APP.createGroup(new object[]{"infoDesc",commpareinfo,"type",type,"infolinkDesc",pclinkUrl,"fun",fun}));
				_myppt+=BETTERPT;
			}
			
		}
		else if(flg==2)
		{
			if(hasResult)
			{
				_maxPt+=BESTPT;
				_myppt+=BESTPT;
			}
		}
		hasResult=false;
		uint myClass=0;
		uint bestClass=0; 
		// Here myClass holds the configured target and bestClass the player's level; only type
		// "pet" reads a level (pet_breeder_lvl), others compare 0. Example with target 5: level 3
		// gives 0, 4 gives 1, 5 or more gives 2. The check needs the badtpid item to be worn.
		if(temdataobj.ContainsKey ("badClass"))                                //两条记录值（nowlv和bestlv）
		{
			myClass=(uint)temdataobj["badClass"];
			List<EquipmentItem> badnumArr=isHasEqpByTpid((int)temdataobj["badtpid"]);
			if((badnumArr!=null)&&(badnumArr.Count>0))
			{
				switch(type)
				{
				case "pet":
					bestClass=myroleinfo.pet_breeder_lvl;   //培育等级
					break;
				}
				if(bestClass<myClass-1)
				{
					flg=0;
				}
				if(bestClass==myClass-1)
				{
					flg=1;
				}
				if(bestClass>=myClass)
				{
					flg=2;
				}
				hasResult=true;
			}
		}
		// The bestClass target is checked only while flg is 0, which may be left over from the
		// item or badmonCarrlvl checks when badClass gave no result; this check also reads noblv
		// for type "nobpt".
		if(temdataobj.ContainsKey ("bestClass")&&(flg==0))                                
		{
			myClass=(uint)temdataobj["bestClass"];
			switch(type)                          //总战力中等级
			{
			case "pet":
				bestClass=myroleinfo.pet_breeder_lvl;
				break;
			case "nobpt":
				bestClass=myroleinfo.noblv;
				break;
			}
			if(bestClass<myClass-1)
			{
				flg=0;
			}
			if(bestClass==myClass-1)
			{
				flg=1;
			}
			if(bestClass>=myClass)
			{
				flg=2;
			}
			hasResult=true;
		}
		if(hasResult)                                 
		{
			if((flg != 2))
			{
				_maxPt+=BESTPT;
				string commpareinfo=SystemManager.database.GetLanguagePark("combatAnaly",type+idlocal+"_Class_"+flg);       //写死的战力提升
				string pclinkUrl=SystemManager.database.GetLanguagePark("combatAnaly",type+idlocal+"_Classlink_"+flg);
				
				// shownext quotes the gain of one more level; otherwise the gain up to the
				// configured target, through the "petclass" or "nobptclass" case of
				// getAnalycombatPt.
				if(temdataobj.ContainsKey("shownext"))
				{
					badCom=getAnalycombatPt(APP.createGroup(new object[]{"type",type+"class","myClass",bestClass,"maxClass",(bestClass+1)})); 
					effectvalue+=badCom; 
					commpareinfo=DebugTrace.Printf(commpareinfo,new string[]{(bestClass+1).ToString(),badCom.ToString()});
				}
				else{
					badCom=getAnalycombatPt(APP.createGroup(new object[]{"type",type+"class","myClass",bestClass,"maxClass",myClass}));
					effectvalue+=badCom;
					commpareinfo=DebugTrace.Printf(commpareinfo,new string[]{myClass.ToString(),badCom.ToString()});
				}               
			    string fun=(string) temdataobj ["funclass"];
				if(flg==0)
				{
					ary_badAry.pushBack(APP.createGroup(new object[]{"infoDesc",commpareinfo,"type",type,"infolinkDesc",pclinkUrl,"fun",fun}));
					_myppt+=BADPT;
				}
				else
				{
					ary_commptAry.pushBack(APP.createGroup(new object[]{"infoDesc",commpareinfo,"type",type,"infolinkDesc",pclinkUrl,"fun",fun}));
					_myppt+=BETTERPT;
				}

			}
			else if(flg==2)
				
			{
				_maxPt+=BESTPT;
				_myppt+=BESTPT;
			}
		}		
		// effectvalue sums the gains computed by the checks above.
		newanaryArr["urgentNeed"]=ary_badAry;
		newanaryArr["recomArr"]=ary_commptAry;
		newanaryArr["compt"]=effectvalue;
		return newanaryArr;
	}
	/// <summary>
	/// Builds a temporary item from the template id alone, as equipment when the config's tp is 3
	/// and generic otherwise, to produce the clickable link text used in finding descriptions.
	/// </summary>
	private string bagitemLinkStr(uint tpid)
	{
		EquipInfo tinfo=new EquipInfo();
		tinfo.tpid=tpid;
		Cross.Variant itemConf = LoadConfigManager.svrItemConfig.get_item_conf(tinfo.tpid);
		BagItem item;
		if((int)itemConf["tp"] ==3){
			item=BagItem.Create(BagItemType.Equement);
		}
		else{
			item=BagItem.Create(BagItemType.Generic);
		}
		item.Init(tinfo);
		
		return UIUtility.Show_item(item,string.Empty,0);
	}
	/// <summary>
	/// 查询角色身上是否有某个装备
	/// </summary>
	/// <returns>The has equip by tpid.</returns>
	/// <param name="tpid">Tpid.</param>
	private List<EquipmentItem> isHasEqpByTpid(int tpid)                  
	{
		// Returns every item in EquipmentPackIndexs with this template id, so the count can be 0,
		// 1 or 2 at the two-item positions; it never returns null.
		List<EquipmentItem> retArr =new List<EquipmentItem>();
		foreach(var items in PlayerManager.bagPacks.EquipmentPackIndexs )
		{
			if(tpid==items.Value.info.tpid)
			{
				retArr.Add(items.Value);
			}
		}
		return retArr;
	}
	/// <summary>
	/// 获取背包里的某个装备ID列表
	/// </summary>
	/// <returns>The self eqp by position.</returns>
	/// <param name="pos">Position.</param>
	private List<EquipmentItem> getSelfEqpByPos(int pos)          
	{
		// Same as isHasEqpByTpid but matches by configured position; items whose config lacks pos
		// are skipped.
		List<EquipmentItem> retargs= new List<EquipmentItem>();
		foreach(var items in PlayerManager.bagPacks.EquipmentPackIndexs )
		{
			Cross.Variant eqpinfo = LoadConfigManager.svrItemConfig.get_item_conf(items.Value.info.tpid);
			if(eqpinfo.ContainsKey("conf")&&eqpinfo["conf"].ContainsKey("pos")&&(pos==(int)eqpinfo["conf"]["pos"]))
			{
				retargs.Add(items.Value );
			}
			
		}
		return retargs;
	}
	/// <summary>
	/// 身上所有装备的附加属性等级
	/// </summary>
	/// <returns>The add att lvl.</returns>
	private uint getAddAttLvl()
	{
		// Sums att_lvl of the additional attribute on items at positions 3 and 6; analysCombatData
		// compares it with the addatt thresholds.
		uint myLvl=0;
		List<EquipmentItem> eqparr=getselfEqp();
		foreach(EquipmentItem item in eqparr)
		{
			Cross.Variant eqpInfo=LoadConfigManager.svrItemConfig.get_item_conf(item.info.tpid);
			if(eqpInfo.ContainsKey("conf")&&eqpInfo["conf"].ContainsKey("pos"))
			{
				if((((int)eqpInfo["conf"]["pos"]==3)||((int)eqpInfo["conf"]["pos"]==6))&&(item.info.addition_att!=null))
				{
					myLvl+=item.info.addition_att.att_lvl;
				}
			}
		}
		return myLvl;
	}
	/// <summary>
	/// 分析所有数据
	/// </summary>
	/// <returns>The combat data.</returns>
	/// <param name="analyArr">Analy a.</param>
	public List<Cross.Variant> analysCombatData(List<Cross.Variant> analyArr)
	{
		// Builds the result entries, one per config element, adding to _maxPt and _myppt as it
		// goes. Feature checks (vip, exePet, weekinvest, lvlinvest) yield state 2 or 3; threshold
		// checks (cloak, streng, fhgrp, stone, addatt) yield 0, 1 or 3. Elements of type equip,
		// nobpt/whequip and armor are merged into three grouped entries after the loop; other
		// types fall through to the generic isAnalyStateArr path.
		List<Cross.Variant> retArr=new List<Cross.Variant>();
		// U_T_N and R_A collect each equip element's urgent and recommended lists; comptCom and
		// fun hold the summed gain and the first "fun" seen.
		Cross.Variant U_T_N =new Cross.Variant();
		Cross.Variant R_A =new Cross.Variant();
		int comptCom=0;
		string fun=string.Empty;
		// Same accumulators for nobpt and whequip, which share one grouped entry.
		Cross.Variant URGENT_NEED_2 =new Cross.Variant();
		Cross.Variant RECOM_ARR_2 =new Cross.Variant ();
		int comptCom_2=0;
		string fun_2=string.Empty;
		// Same accumulators for armor.
		Cross.Variant URGENT_NEED_3 =new Cross.Variant();
		Cross.Variant RECOM_ARR_3 =new Cross.Variant ();
		int comptCom_3=0;
		string fun_3=string.Empty;
		string commptStr=SystemManager.database.GetLanguagePark ("combatAnaly","comptStrDesc");  //战力提升项
		List<EquipmentItem> selfEqpArr=getselfEqp();
		List<EquipmentItem> selfEqpArr_WH=getselfEqp(true);  //坐骑数组
		for (int i=0;i<analyArr.Count;i++) 
		{
			Cross.Variant temarrobj=analyArr[i];
			Cross.Variant fobj=new Cross.Variant ();
			string analy_Tile_Str=SystemManager.database.GetLanguagePark ("combatAnaly","tile_"+temarrobj["type"]._str);
			string urlSt=SystemManager.database.GetLanguagePark ("combatAnaly","tileLink_"+temarrobj["type"]._str);//模块只能点击查看屏蔽
			string analy_Info_Link_Str=SystemManager.database.GetLanguagePark ("combatAnaly","infoLink_"+temarrobj["type"]._str);
			string commpareinfoaly=SystemManager.database.GetLanguagePark ("combatAnaly",temarrobj["type"]._str);
			// Gain for this element from getAnalycombatPt, filled into the text placeholders; for
			// the grouped types it is computed again and summed below.
			int greatertPoint=getAnalycombatPt(temarrobj);//求战力提升数值
			if(greatertPoint>0)
			{
				string commpareinfostr=DebugTrace.Printf(commptStr,new string[]{greatertPoint.ToString()});
				commpareinfoaly=DebugTrace.Printf(commpareinfoaly,new string[]{greatertPoint.ToString()});
				fobj["comptStr"]=commpareinfostr;       //ComprehensiveFighting
			}
			{
			fobj["tileDesc"]=analy_Tile_Str;
			if((temarrobj.ContainsKey("fun"))&&(temarrobj["fun"]!=null))
			{
				fobj["fun"]=temarrobj["fun"];
				fobj["linkDesc"]=urlSt;
			}
				string commpareinfo=string.Empty;
				switch(temarrobj["type"]._str)
				{
				// Each feature check adds one full point to _maxPt; lacking the feature earns 0.5
				// and a state 2 entry, having it earns 1 and a state 3 entry with no row data.
				case "vip":
					_maxPt+=BESTPT;
				if(PlayerManager.characterInfo.vip <=0) 
				{	
					fobj["type"]=temarrobj["type"];
					fobj["infoDesc"]=commpareinfoaly;
					fobj["infolinkDesc"]=analy_Info_Link_Str;
					retArr.Add(APP.createGroup(new object[]{"state",2,"data",fobj,"type","vip"}));
					
					_myppt+=BETTERPT1;
				} 
				else 
				{
						retArr.Add(APP.createGroup(new object[]{"state",3,"type","vip"})); 
						_myppt+=BESTPT;
				}
					continue;
				case "exePet":
					_maxPt+=BESTPT;
					if(!isHasExepet())
					{
					fobj["type"]=temarrobj["type"];
					fobj["infoDesc"]=commpareinfoaly;
					fobj["infolinkDesc"]=analy_Info_Link_Str;
					retArr.Add(APP.createGroup(new object[]{"state",2,"data",fobj,"type","exePet"}));	
						_myppt+=BETTERPT1;
					}
					else
					{
						retArr.Add(APP.createGroup(new object[]{"state",3,"type","exePet"}));
					 _myppt+=BESTPT;
					}
					continue;
				case "weekinvest":
					_maxPt+=BESTPT;
					if(!GameDataManager.playerFunData.WeekHadInvest)
					{
					fobj["type"]=temarrobj["type"];
					fobj["infoDesc"]=commpareinfoaly;
					fobj["infolinkDesc"]=analy_Info_Link_Str;	
					retArr.Add(APP.createGroup(new object[]{"state",2,"data",fobj,"type","weekinvest"}));
					
						_myppt+=BETTERPT1;
					}
					else
					{
						retArr.Add(APP.createGroup(new object[]{"state",3,"type","weekinvest"}));
					_myppt+=BESTPT;
					}
					continue;
				case "lvlinvest":
				_maxPt+=BESTPT;
				if(!isUplvlInvestAll())
				{
					fobj["type"]=temarrobj["type"];
					fobj["infoDesc"]=commpareinfoaly;
					fobj["infolinkDesc"]=analy_Info_Link_Str;
					retArr.Add(APP.createGroup(new object[]{"state",2,"data",fobj,"type","lvlinvest"}));
					
						_myppt+=BETTERPT1;
				}
				else
				{
					retArr.Add(APP.createGroup(new object[]{"state",3,"type","lvlinvest"}));
					
					_myppt+=BESTPT;
				}
				continue;
				case "cloak":
					_maxPt+=BESTPT;
				// Compares the education combat value with minNum and maxNum of the first qual
				// row: below minNum is state 0, below maxNum state 1, otherwise met; the text
				// quotes maxNum.
				int myCompt=GameDataManager.educationData.getCombpt();
				Cross.Variant durafun=temarrobj["qual"];
				fobj["infolinkDesc"]=analy_Info_Link_Str;
				fobj["type"]=temarrobj["type"];
				if(myCompt< (int)durafun[0]["minNum"])
				{
					commpareinfo= SystemManager.database.GetLanguagePark("combatAnaly",(string)temarrobj["type"] + "_0");
					commpareinfo = DebugTrace.Printf(commpareinfo,new string[]{(string)durafun[0]["maxNum"]});
					fobj["infoDesc"]=commpareinfo;
					retArr.Add(APP.createGroup(new object[]{"state",0,"data",fobj,"type","cloak"}));
					_myppt+=BADPT;
				}
				else if(myCompt>=(int)durafun[0]["minNum"]&&myCompt<(int)durafun[0]["maxNum"])
				{
					commpareinfo= SystemManager.database.GetLanguagePark("combatAnaly",(string)temarrobj["type"] + "_1");
					commpareinfo = DebugTrace.Printf(commpareinfo,new string[]{(string)durafun[0]["maxNum"]});
					fobj["infoDesc"]=commpareinfo;
					retArr.Add(APP.createGroup(new object[]{"state",1,"data",fobj,"type","cloak"}));
					
					_myppt+=BETTERPT;
				}
				else
				{
					retArr.Add(APP.createGroup(new object[]{"state",3,"type","cloak"}));
					_myppt+=BESTPT;
				}
					continue;
				case "streng":
					// Without ordinary gear this counts as met and earns the full points.
					if((selfEqpArr==null)||(selfEqpArr.Count==0))
				{
					retArr.Add(APP.createGroup(new object[]{"state",3,"type","streng"}));
							_maxPt+=BESTPT;
							_myppt+=BESTPT;
							continue;
						}
				_maxPt+=BESTPT;
				uint myLvl=geteqpStrengLvl();
				Cross.Variant duraStr=temarrobj["qual"];
				// Per-piece average against maxNum/15, using integer division. Example: 150 gives
				// 10. Above that the aspect counts as met, with no entry and the full points
				// earned.
				if(myLvl/selfEqpArr.Count>(int)duraStr[0]["maxNum"]/ 15)
				{
					_myppt+=BESTPT;
					continue;
				}
				fobj["type"]=temarrobj["type"];
				fobj["infolinkDesc"]=analy_Info_Link_Str;
				// Banded on the total level: below minNum is urgent, below maxNum recommended.
				// When the gain is not positive the element is dropped entirely, so _maxPt has its
				// point while _myppt gets nothing.
				if(myLvl<(uint)duraStr[0]["minNum"])
				{
					commpareinfo= SystemManager.database.GetLanguagePark("combatAnaly",(string)temarrobj["type"]+"_0");
							if(greatertPoint > 0)
							{
						commpareinfo = DebugTrace.Printf(commpareinfo,new string[]{greatertPoint.ToString()});
							}
							else
							{
								continue;
							}
					fobj["infoDesc"]=commpareinfo;
					retArr.Add(APP.createGroup(new object[]{"state",0,"data",fobj,"type","streng"}));
					_myppt+=BADPT;
				} 
				else if(myLvl>=(uint)(duraStr[0]["minNum"]) && myLvl <(uint)(duraStr[0]["maxNum"]))
				{
					commpareinfo= SystemManager.database.GetLanguagePark("combatAnaly",(string)temarrobj["type"]+"_1");
							if(greatertPoint > 0)
							{
						commpareinfo = DebugTrace.Printf(commpareinfo,new string[]{greatertPoint.ToString()});
							}
							else
							{
								continue;
							}
					fobj["infoDesc"]=commpareinfo;
					retArr.Add(APP.createGroup(new object[]{"state",1,"data",fobj,"type","streng"}));
					_myppt+=BETTERPT;
				}
				else
				{
					retArr.Add(APP.createGroup(new object[]{"state",3,"type","streng"}));
					_myppt+=BESTPT;
				}
					continue;
				case "fhgrp":
					// Same banding for the items above position 15 on their fh level, with
					// maxNum/10 as the per-piece cut-off; in the recommended band the entry is
					// kept even without a positive gain.
					if((selfEqpArr_WH==null)||(selfEqpArr_WH.Count==0))
				{
					retArr.Add(APP.createGroup(new object[]{"state",3,"type","fhgrp"}));
							_myppt+=BESTPT;
							continue;
						}
				_maxPt+=BESTPT;
				uint mywhLvl=getwheqpStrengLvl();
				Cross.Variant duraStrwh=temarrobj["qual"];
				if(mywhLvl/selfEqpArr_WH.Count>(int)duraStrwh[0]["maxNum"]/ 10)
				{
					continue;
				}
				fobj["type"]=temarrobj["type"];
				fobj["infolinkDesc"]=analy_Info_Link_Str;
				if(mywhLvl<(uint)duraStrwh[0]["minNum"])
				{
					commpareinfo= SystemManager.database.GetLanguagePark("combatAnaly",(string)temarrobj["type"]+"_0");
							if(greatertPoint > 0)
							{
						commpareinfo = DebugTrace.Printf(commpareinfo,new string[]{greatertPoint.ToString()});
							}
							else
							{
								continue;
							}
					fobj["infoDesc"]=commpareinfo;
					retArr.Add(APP.createGroup(new object[]{"state",0,"data",fobj,"type","fhgrp"}));
					_myppt+=BADPT;
				} 
				else if(mywhLvl>=(uint)duraStrwh[0]["minNum"]&&mywhLvl<(uint)duraStrwh[0]["maxNum"])
				{
					commpareinfo= SystemManager.database.GetLanguagePark("combatAnaly",(string)temarrobj["type"]+"_1");
							if(greatertPoint > 0)
							{
						commpareinfo = DebugTrace.Printf(commpareinfo,new string[]{greatertPoint.ToString()});
							}
					fobj["infoDesc"]=commpareinfo;
					retArr.Add(APP.createGroup(new object[]{"state",1,"data",fobj,"type","fhgrp"}));
					_myppt+=BETTERPT;
					
				}
				else
				{
					retArr.Add(APP.createGroup(new object[]{"state",3,"type","fhgrp"}));
					_myppt+=BESTPT;
				}
					continue;
				case "stone":
					// Stones are banded on the total stnlvl with no per-piece cut-off, and entries
					// are kept whatever the gain.
					if((selfEqpArr==null)||(selfEqpArr.Count==0))    
				{
					retArr.Add(APP.createGroup(new object[]{"state",3,"type","stone"}));
					
							_maxPt+=BESTPT;
							_myppt+=BESTPT;
							continue;
						}
				_maxPt+=BESTPT;
				uint mystolvl=geteqpStoneLvl();
				Cross.Variant durastone=temarrobj["qual"];
				fobj["type"]=temarrobj["type"];
				fobj["infolinkDesc"]=analy_Info_Link_Str;
				if(mystolvl<(uint)durastone[0]["minNum"])
				{
					commpareinfo= SystemManager.database.GetLanguagePark("combatAnaly",(string)temarrobj["type"]+"_0");
							if(greatertPoint > 0)
							{
						commpareinfo = DebugTrace.Printf(commpareinfo,new string[]{greatertPoint.ToString()});
							}
					fobj["infoDesc"]=commpareinfo;
					retArr.Add(APP.createGroup(new object[]{"state",0,"data",fobj,"type","stone"}));
					
						
					_myppt+=BADPT;
				} 
				else if(mystolvl>=(uint)durastone[0]["minNum"]&&mystolvl<(uint)durastone[0]["maxNum"])
				{
					
						commpareinfo= SystemManager.database.GetLanguagePark("combatAnaly",(string)temarrobj["type"]+"_1");
							if(greatertPoint > 0)
							{
						commpareinfo = DebugTrace.Printf(commpareinfo,new string[]{greatertPoint.ToString()});
							}			
					fobj["infoDesc"]=commpareinfo;
					retArr.Add(APP.createGroup(new object[]{"state",1,"data",fobj,"type","stone"}));
					
						
					_myppt+=BETTERPT;
					
				}
				else
				{
					retArr.Add(APP.createGroup(new object[]{"state",3,"type","stone"}));
					_myppt+=BESTPT;
				}
					continue;
				case "addatt":
					// Checked only when something is worn at position 6 or 3; banded on the summed
					// att_lvl like streng, dropping entries without a positive gain.
					List<EquipmentItem> hushiwan=getSelfEqpByPos(6);
					List<EquipmentItem> xiangl=getSelfEqpByPos(3);
					if(((hushiwan==null)||(hushiwan.Count==0))&&((xiangl==null)||(xiangl.Count==0)))
				{
					retArr.Add(APP.createGroup(new object[]{"state",3,"type","addatt"}));
							_maxPt+=BESTPT;
							_myppt+=BESTPT;
							continue;
						}
				_maxPt+=BESTPT;
				uint myAddAttLvl=getAddAttLvl();
				Cross.Variant addArrType=temarrobj["qual"];
				fobj["type"]=temarrobj["type"];
				fobj["infolinkDesc"]=analy_Info_Link_Str;
				if(myAddAttLvl<(uint)addArrType[0]["minNum"])
				{
					commpareinfo= SystemManager.database.GetLanguagePark("combatAnaly",(string)temarrobj["type"]+"_0");
							if(greatertPoint > 0)
							{
						commpareinfo = DebugTrace.Printf(commpareinfo,new string[]{greatertPoint.ToString()});
							}
							else
							{
								continue;
							}
					fobj["infoDesc"]=commpareinfo;
					retArr.Add(APP.createGroup(new object[]{"state",0,"data",fobj,"type","addatt"}));
					
						_myppt+=BADPT;
				}
				else if(myAddAttLvl>=(uint)addArrType[0]["minNum"]&&myAddAttLvl<(uint)addArrType[0]["maxNum"])
				{
					commpareinfo= SystemManager.database.GetLanguagePark("combatAnaly",(string)temarrobj["type"]+"_1");
							if(greatertPoint > 0)
							{
						commpareinfo = DebugTrace.Printf(commpareinfo,new string[]{greatertPoint.ToString()});
							}
							else
							{
								continue;
							}
					fobj["infoDesc"]=commpareinfo;
					retArr.Add(APP.createGroup(new object[]{"state",1,"data",fobj,"type","addatt"}));
					
						_myppt+=BETTERPT;
				}
				else
				{
					retArr.Add(APP.createGroup(new object[]{"state",3,"type","addatt"}));
					_myppt+=BESTPT;
				}
					continue;
				case "equip":
						// Grouped types only collect here; their scoring happens inside
						// isAnalyStateArr and their entry is built after the loop.
						Cross.Variant analyObjAry = isAnalyStateArr (temarrobj["qual"], (string)temarrobj["type"]);
					U_T_N.pushBack(analyObjAry["urgentNeed"]);
					R_A.pushBack(analyObjAry["recomArr"]);
					comptCom+=getAnalycombatPt(temarrobj);
						if (fun == string.Empty && temarrobj.ContainsKey ("fun")) {
						fun = (string)temarrobj ["fun"];
					}
					continue;
				case "nobpt":
				case "whequip":
						Cross.Variant analyObjAry_2=isAnalyStateArr (temarrobj["qual"], (string)temarrobj["type"]);
					URGENT_NEED_2.pushBack(analyObjAry_2["urgentNeed"]);
					RECOM_ARR_2.pushBack(analyObjAry_2["recomArr"]);
					comptCom_2+=getAnalycombatPt(temarrobj);
					if (fun_2 == string.Empty && temarrobj.ContainsKey ("fun")) {
						fun_2 = (string)temarrobj ["fun"];
					}
					continue;
				case "armor":
						Cross.Variant analyObjAry_3 =isAnalyStateArr (temarrobj["qual"], (string)temarrobj["type"]);
					URGENT_NEED_3.pushBack(analyObjAry_3["urgentNeed"]);
					RECOM_ARR_3.pushBack(analyObjAry_3["recomArr"]);
					comptCom_3+=getAnalycombatPt(temarrobj);
					if (fun_3 == string.Empty && temarrobj.ContainsKey ("fun")) {
						fun_3 = (string)temarrobj ["fun"];
					}
					continue;
				}	
				// Generic path for any type not handled above: state 0 if any urgent finding
				// exists, else 1 if any recommendation exists, else 3.
				Cross.Variant analyObjAry_1 =isAnalyStateArr (temarrobj["qual"], (string)temarrobj["type"]);
				string analy_Tile_Str1 = SystemManager.database.GetLanguagePark ("combatAnaly", "tile_" + (string)temarrobj ["type"]);
				if((int)analyObjAry_1["compt"]>0)
				{
					string commpareinfostr=DebugTrace.Printf(commptStr,new string[]{(string)analyObjAry_1["compt"]});
				analyObjAry_1["comptStr"]=commpareinfostr;
				}
				analyObjAry_1["tileDesc"]=analy_Tile_Str1;
				if((temarrobj.ContainsKey("fun"))&&(temarrobj["fun"]!=null))
				{
					analyObjAry_1["fun"]=temarrobj["fun"];
					analyObjAry_1["linkDesc"]=urlSt;
				}
				if(analyObjAry_1["urgentNeed"].Count>0)
				{
					retArr.Add(APP.createGroup(new object[]{"state",0,"data",analyObjAry_1,"type",temarrobj["type"]}));
				}
				else if(analyObjAry_1["recomArr"].Count>0)
				{
					retArr.Add(APP.createGroup(new object[]{"state",1,"data",analyObjAry_1,"type",temarrobj["type"]}));
				}
				else
				{
					retArr.Add(APP.createGroup(new object[]{"state",3,"type",temarrobj["type"]}));
				}
			}
		}
		{
		// The three grouped entries are appended on every call, whether or not the config had
		// elements of those types; a group with nothing collected becomes state 3.
		Cross.Variant temData=APP.createGroup(new object[]{"urgentNeed",U_T_N,"recomArr",R_A});
		string tile_str = SystemManager.database.GetLanguagePark ("combatAnaly", "tile_equip");
		string link_str = SystemManager.database.GetLanguagePark ("combatAnaly", "tileLink_equip");
		
		if(comptCom>0)
		{
			string commpareinfostr=DebugTrace.Printf(commptStr,new string[]{comptCom.ToString()});
			temData["comptStr"]=commpareinfostr;
		}
		temData["tileDesc"]=tile_str;
		if(fun!=string.Empty)
		{
			temData["fun"]=fun;
			temData["linkDesc"]=link_str;
		}
		if(U_T_N.Count>0)
		{
			retArr.Add(APP.createGroup(new object[]{"state",0,"data",temData,"type","equip"}));
		}
		else if(R_A.Count>0)
		{
			retArr.Add(APP.createGroup(new object[]{"state",1,"data",temData,"type","equip"}));
		}
		else
		{
			retArr.Add(APP.createGroup(new object[]{"state",3,"type","equip"}));
		}
		}

		{
			Cross.Variant temData=APP.createGroup(new object[]{"urgentNeed",URGENT_NEED_2,"recomArr",RECOM_ARR_2});
			string tile_str = SystemManager.database.GetLanguagePark ("combatAnaly", "tile_nobpt");
			string link_str = SystemManager.database.GetLanguagePark ("combatAnaly", "tileLink_nobpt");
			if(comptCom_2>0)
			{
				string commpareinfostr=DebugTrace.Printf(commptStr,new string[]{comptCom_2.ToString()});
				temData["comptStr"]=commpareinfostr;
			}
			temData["tileDesc"]=tile_str;
			if(fun_2!=string.Empty)
			{
				temData["fun"]=fun_2;
				temData["linkDesc"]=link_str;
			}
			if(URGENT_NEED_2.Count>0)
			{
				retArr.Add(APP.createGroup(new object[]{"state",0,"data",temData,"type","nobpt"}));
			}
			else if(RECOM_ARR_2.Count>0)
			{
				retArr.Add(APP.createGroup(new object[]{"state",1,"data",temData,"type","nobpt"}));
			}
			else
			{
				retArr.Add(APP.createGroup(new object[]{"state",3,"type","nobpt"}));
			}
		}
		{
			Cross.Variant temData=APP.createGroup(new object[]{"urgentNeed",URGENT_NEED_3,"recomArr",RECOM_ARR_3});
			string tile_str = SystemManager.database.GetLanguagePark ("combatAnaly", "tile_armor");
			string link_str = SystemManager.database.GetLanguagePark ("combatAnaly", "tileLink_armor");
			if(comptCom_3>0)
			{
				string commpareinfostr=DebugTrace.Printf(commptStr,new string[]{comptCom_3.ToString()});
				temData["comptStr"]=commpareinfostr;
			}
			temData["tileDesc"]=tile_str;
			if( fun_3 != string.Empty)
			{
				temData["fun"]=fun_3;
				temData["linkDesc"]=link_str;
			}
			if(URGENT_NEED_3.Count>0)
			{
				retArr.Add(APP.createGroup(new object[]{"state",0,"data",temData,"type","armor"}));
			}
			else if(RECOM_ARR_3.Count>0)
			{
				retArr.Add(APP.createGroup(new object[]{"state",1,"data",temData,"type","armor"}));
			}
			else
			{
				retArr.Add(APP.createGroup(new object[]{"state",3,"type","armor"}));
			}
		}
		// Result order: per-element entries in config order, then equip, nobpt and armor.
		return retArr;
	}
	/// <summary>
	/// Gets the analycombat point.
	/// </summary>
	/// <returns>The analycombat point.</returns>
	/// <param name="analyObj">Analy object.</param>
	private int getAnalycombatPt(Cross.Variant analyObj)
	{
		// Estimates the combat gain quoted for an aspect, by type; unknown types return 0.
		// Threshold types split maxNum into an even per-piece level plus a remainder handed out in
		// a fixed position order.
		int retCom=0;
		Dictionary<string,int> oldattArr=new Dictionary<string, int>();
		Dictionary<string,int> newAttArr=new Dictionary<string, int>();
			switch(analyObj["type"]._str)
			{
			// Combat of element 2 of the VIP config's first attribute set, computed without role
			// data, plus a fixed 320 when the player already has VIP.
			case "vip":
				Cross.Variant vipConf=LoadConfigManager.svrGeneralConfig.GetVipData();
				oldattArr=UIUtility.getAttData(vipConf[2]["att"][0]); 
					retCom=UIUtility.GetAttToCombpt(oldattArr,null);
				if(PlayerManager.characterInfo.vip>0)
				{
					retCom+=320;
				}
				break;
			// Remaining distance to maxNum, or 0 at or above it.
			case "cloak":
				int myComt=GameDataManager.educationData.getCombpt();
				Cross.Variant frontCombptArr=analyObj["qual"][0];
				if(myComt<(int)frontCombptArr["maxNum"])
				{
					retCom=(int)frontCombptArr["maxNum"]-myComt;
				}
				break;
			case "streng":
				uint myLvl=geteqpStrengLvl();
				Cross.Variant frontStrLvl=analyObj["qual"][0];
					if(myLvl < (uint)frontStrLvl["maxNum"])
					{
						 // Example: maxNum 160 gives 10 per piece with remainder 10, so the first
						 // 10 positions of _equipStrenArr target 11. Gain is 0 once the total
						 // reaches maxNum.
						 int average = (int) frontStrLvl["maxNum"] /15;   //装备强化值(最大值 / 15)个数平均值
						 int remander = (int) frontStrLvl["maxNum"] % 15;  //剩余值
						 retCom=geteqpStrengCompt(average,remander);
					}
				break;
			case "fhgrp":
				uint mywhLvl=getwheqpStrengLvl();
				Cross.Variant frontwhStrLvl=analyObj["qual"][0];
					if(mywhLvl < (uint)frontwhStrLvl["maxNum"])
					{
						// Split over 10 instead, with _whequipStrenArr taking the remainder.
						int averagewh = (int) frontwhStrLvl["maxNum"] /10; 
						int remanderwh = (int) frontwhStrLvl["maxNum"] % 10;
						retCom=geteqpwhStrengCompt(averagewh,remanderwh);
					}
				break;
			case "stone":
				uint mystolvl=geteqpStoneLvl();
				Cross.Variant strolvl=analyObj["qual"][0];
				if (mystolvl < (uint)strolvl["maxNum"]) 
				{
						// Split over 28 stone slots, e.g. maxNum 100 gives 3 and 16; see
						// geteqpStoneCompt.
						int stravenum28 = (int)strolvl ["maxNum"] / 28;
						int sremander28 = (int)strolvl ["maxNum"] % 28;
							retCom=geteqpStoneCompt(stravenum28,sremander28);
				}
				break;
				
				// Combat at the target class minus combat at the current one; at current class 0
				// the whole target combat is the gain.
				case "petclass":
					int getclass= (int)analyObj["myClass"];
					int maxclass=(int)analyObj["maxClass"];
					Cross.Variant   maxpurclass =LoadConfigManager.svrGeneralConfig.GetPet_breeder(maxclass);
					oldattArr=UIUtility.getAttData(maxpurclass["att"][0]);
					int temcompt=UIUtility.GetAttToCombpt(oldattArr,PlayerManager.characterInfo);
					if(getclass>0)
					{
			           Cross.Variant pcArr =LoadConfigManager.svrGeneralConfig.GetPet_breeder(getclass);
						 newAttArr=UIUtility.getAttData(pcArr["att"][0]);
						 int pcpt=UIUtility.GetAttToCombpt(newAttArr,PlayerManager.characterInfo);
						retCom=temcompt-pcpt;
					
					}
					else{
						retCom=temcompt;
					}
					break;
				case "nobptclass":
					int maxnobArr=(int)analyObj["maxClass"];
					int myNobArr=(int)analyObj["myClass"];
						Cross.Variant maxnobpurclass =LoadConfigManager.svrGeneralConfig.GetNobByid(maxnobArr);
						oldattArr=UIUtility.getAttData(maxnobpurclass["att"][0]);
						temcompt=UIUtility.GetAttToCombpt(oldattArr,PlayerManager.characterInfo);
					if(myNobArr>0)
					{

						Cross.Variant nobpurclass =LoadConfigManager.svrGeneralConfig.GetNobByid(myNobArr);
						newAttArr=UIUtility.getAttData(nobpurclass["att"][0]);
						int tempcompt=UIUtility.GetAttToCombpt(newAttArr,PlayerManager.characterInfo);
						retCom=temcompt-tempcompt;
					}
					else{
						retCom=temcompt;
					}
					break;
			// Sum of the first maxlvl transfer stages minus the first t_lvl stages, both clamped
			// by getMongrpAtt.
			case "carrlvl":
				Cross.Variant eattConf=analyObj["attArr"];
				int t_lvl=(int)analyObj["t_lvl"];
				int bestLvl=(int)analyObj["maxlvl"];
				oldattArr=getMongrpAtt(eattConf,t_lvl);
				newAttArr=getMongrpAtt(eattConf,bestLvl);
				retCom=UIUtility.GetAttToCombpt(newAttArr,PlayerManager.characterInfo)-UIUtility.GetAttToCombpt(oldattArr,PlayerManager.characterInfo);
				break;
			// Picks the qual row as isAnalyStateArr does and quotes the gap to its showtpid item,
			// or else its besttpid item; a row with neither gives 0.
			case "pet":
			case "mount":
			case "hideweapon":
			case "armor":
			case "whequip":
			case "equip":
				Cross.Variant useableNum=analyObj["qual"];
				int getnum=0;
				if(useableNum.Count>1)
				{
					for (int i = 0; i < useableNum.Count; i++) 
					{
						Cross.Variant temobj=useableNum[i];
						if (temobj.ContainsKey ("badtpid")) 
						{
							List<EquipmentItem> badnumArr=isHasEqpByTpid((int)temobj["badtpid"]);
							if((badnumArr!=null) && (badnumArr.Count>0))
							{
								getnum = i;
								break;
							}
							else{
								List<EquipmentItem> bestnumArr=new List<EquipmentItem>();
								if(temobj.ContainsKey ("besttpid")) 
								{
									bestnumArr=isHasEqpByTpid((int)temobj["besttpid"]);
								}
								if((bestnumArr!=null) && (bestnumArr.Count>0))
								{
									getnum = i;
									break;
								}
							}
						}
					}
				}
				Cross.Variant temstr=useableNum[getnum];
				if(temstr.ContainsKey("showtpid"))
				{
					retCom=getequipCompt((int)temstr["showtpid"]);
				}
				else if(temstr.ContainsKey("besttpid"))
				{
					retCom=getequipCompt((int)temstr["besttpid"]);
				}
				break;
			// maxNum split over two pieces; see getAddAttCompt.
			case "addatt":
				Cross.Variant addData=analyObj["qual"][0];
				int lvl=(int)addData["maxNum"]/2;
				int remainder=(int)addData["maxNum"]%2;
				retCom=getAddAttCompt(lvl,remainder);
				break;

			}
		return retCom;
	}
	/// <summary>
	/// 求装备的战力
	/// </summary>
	/// <returns>The equipt compt.</returns>
	/// <param name="bestTpid">Best tpid.</param>
	private int getequipCompt(int bestTpid)
	{
		// Gap between the target item and what is worn at its position, per attribute. Worn items'
		// attributes at their fp level are summed; the target's are doubled at positions 18, 21,
		// 22, 7, 9 and 1. Each key contributes target minus worn, at least 0, and keys only the
		// worn items have are ignored. Example: target 100 doubled to 200, worn 80 and 90, gives
		// 30.
		Cross.Variant equipList= LoadConfigManager.svrItemConfig.get_item_conf((uint)bestTpid);
		int pos=(int)equipList["conf"]["pos"];
		Cross.Variant realSelfAttCount=new Cross.Variant();
		Cross.Variant bestSelfAttCount=new Cross.Variant();
		Dictionary<uint,EquipmentItem> selfEquipList= PlayerManager.bagPacks.EquipmentPackIndexs;                 //角色身上的装备
		foreach(var item in selfEquipList )
		{	
			Cross.Variant src = LoadConfigManager.svrItemConfig.get_item_conf(item.Value.info.tpid);
			if(pos==(int)src["conf"]["pos"])
			{
				
				// An fp above 0 is passed as the level; otherwise level 0 is used.
				int fp_lvl= 0 ;
				if(item.Value.info.fp>0)
				{
					fp_lvl=(int)item.Value.info.fp;
				}
				Dictionary<string,int> resultList=UIUtility.getAttData(src["conf"],fp_lvl);
				foreach(var attItems in resultList)
				{
					if(realSelfAttCount.ContainsKey(attItems.Key))
					{
						realSelfAttCount[attItems.Key]._int+=attItems.Value;
					}
					else
					{
						realSelfAttCount[attItems.Key]=attItems.Value;
					}
				}
			}
		}
		Dictionary<string,int> bestFpList =new Dictionary<string, int>(); 
		bestFpList=UIUtility.getAttData(equipList["conf"],0);
		foreach(var attItems in bestFpList)
		{
			if(pos == 18||pos == 21||pos == 22||pos ==7||pos ==9 ||pos == 1)
			{
				bestSelfAttCount[attItems.Key]=attItems.Value * 2;
			}
			else
			{
				bestSelfAttCount[attItems.Key]=attItems.Value;
			}
		}
		Dictionary<string,int> sendatt=new Dictionary<string, int>();
		foreach(string i in bestSelfAttCount.StrKeys)
		{

			if(realSelfAttCount.ContainsKey(i))
			{
				int sendroleatt=(int)bestSelfAttCount[i]-(int)realSelfAttCount[i];
				sendatt[i]=sendroleatt<=0?0:sendroleatt;
			}
			else{
				sendatt[i]=(int)bestSelfAttCount[i];
			}
		} 
		return UIUtility.GetAttToCombpt(sendatt,PlayerManager.characterInfo);
	}
	/// <summary>
	/// 所有装备的强化战力
	/// </summary>
	/// <returns>The eqp streng compt.</returns>
	/// <param name="averageLvl">Average level.</param>
	/// <param name="remander">Remander.</param>
	public int geteqpStrengCompt(int averageLvl,int remander)                  //装备强化战力
	{
		// Gap between each ordinary item's current enhancement (flvl) and its target level, summed
		// per attribute and converted to combat without role data. An item whose position is among
		// the first remander entries of _equipStrenArr gets a target one higher.
		int myCompt=0;
		List<EquipmentItem> eqparr=getselfEqp ();         
		Cross.Variant myattArr=new Cross.Variant ();
		Dictionary<string ,int> toatledata=new Dictionary<string, int>();
		foreach(EquipmentItem item in eqparr)
		{
			Cross.Variant itemconf=LoadConfigManager.svrItemConfig.get_item_conf(item.info.tpid);  //物品ID索引背包或配置
			int addLvl=averageLvl;
			for(int i=0;i< remander;i++)
			{
				int value=_equipStrenArr[i];
				if((int)itemconf["conf"]["pos"]==value)            //_equipStrenArr中的值为6代表手套
				{
					addLvl+=1;
					break;
				}
			}
			Cross.Variant strenglvl=geteqpStrengAddAtt(itemconf["conf"],(int)item.info.flvl,addLvl);
			foreach(string i in strenglvl.StrKeys)
			{
				if(myattArr.ContainsKey(i))
				{	
					myattArr[i]._int+=(int)strenglvl[i];
				}
				else
				{
					myattArr[i]=strenglvl[i];
				}
			}
		}
		toatledata=UIUtility.getAttData(myattArr);
		myCompt=UIUtility.GetAttToCombpt(toatledata,null);
		return myCompt;
	}
	/// <summary>
	/// 强化增加值
	/// </summary>
	/// <returns>The strength add.</returns>
	/// <param name="confData">Conf data.</param>
	/// <param name="myLvl">My level.</param>
	private Cross.Variant geteqpStrengAddAtt(Cross.Variant confData,int myLvl,int maxlvl)    //myLvl强化等级, maxlvl满级
	{
		// Only forge_att[0] is used; the base value cancels out, so each key holds
		// GetForgeAttLvlAdd at maxlvl minus at myLvl, at least 0. Items without forge_att give an
		// empty group.
		Cross.Variant retArr=new Cross.Variant ();
		if(confData.ContainsKey("forge_att"))
		{
			Cross.Variant selfAttArr=confData["forge_att"][0];                  //角色属性forge_att[0]
			foreach(string i in selfAttArr.StrKeys)
			{
				int myAttlvl=(int)selfAttArr[i]+UIUtility.GetForgeAttLvlAdd(i,myLvl);
				int maxAttlvl=(int)selfAttArr[i]+UIUtility.GetForgeAttLvlAdd(i,maxlvl);
				retArr[i]=maxAttlvl-myAttlvl<=0?0:maxAttlvl-myAttlvl;
			}
		}
		return retArr;
	}
	/// <summary>
	/// 求坐骑强化战力
	/// </summary>
	/// <returns>The eqp streng compt.</returns>
	/// <param name="averageLvl">Average level.</param>
	/// <param name="remander">Remander.</param>
	public int geteqpwhStrengCompt(int averageLvl,int remander)  //坐骑强化
	{
		// Same as geteqpStrengCompt for the items above position 15, using fh levels,
		// _whequipStrenArr and the player's role for the combat conversion.
		int myCompt=0;
		List<EquipmentItem> eqparr=getselfEqp(true);
		Cross.Variant myattArr=new Cross.Variant ();
		foreach(EquipmentItem item in eqparr)
		{
			Cross.Variant itemconf=LoadConfigManager.svrItemConfig.get_item_conf(item.info.tpid);  //wh
			int addLvl=averageLvl;
			for(int i=0;i<remander;i++)
			{
				int value=_whequipStrenArr[i];
				if((int)itemconf["conf"]["pos"]==value)
				{
					addLvl+=1;
					break;
				}
			}
			Cross.Variant strenglvl=getwheqpStrengAddAtt(itemconf["conf"],(int)item.info.fh,addLvl);        //坐骑强化加成(附灵加成)
			foreach(string i in strenglvl.StrKeys)
			{
				if(myattArr.ContainsKey(i))
				{
					myattArr[i]._int+=(int)strenglvl[i];
				}
				else
				{
					myattArr[i]=strenglvl[i];
				}
			}
		}
		Dictionary<string,int> toatledata=UIUtility.getAttData(myattArr);
		myCompt=UIUtility.GetAttToCombpt(toatledata,PlayerManager.characterInfo);
		return myCompt;
	}
	/// <summary>
	/// 求强化增加值
	/// </summary>
	/// <returns>The strength whadd.</returns>
	/// <param name="confData">Conf data.</param>
	/// <param name="myLvl">My level.</param>
	private Cross.Variant getwheqpStrengAddAtt(Cross.Variant confData,int myLvl,int maxlvl)    //myLvl强化等级, maxlvl满级
	{
		// Requires eqp_fh_grp on the config but looks attributes up by position at both levels;
		// each attribute named at both levels gets the increase, at least 0.
		Cross.Variant retArr=new Cross.Variant ();
		if(confData.ContainsKey("eqp_fh_grp"))
		{
			List<Cross.Variant> beforeAtbribute = LoadConfigManager.svrItemConfig.GetfhSoulAttInfo((int)confData["pos"],myLvl);
			List<Cross.Variant> laterAttribute = LoadConfigManager.svrItemConfig.GetfhSoulAttInfo((int)confData["pos"],maxlvl);
			foreach(Cross.Variant att in laterAttribute)
			{
				foreach(Cross.Variant beforAtt in beforeAtbribute)
				{
					if((string)beforAtt["name"]==(string)att["name"])
					{
						retArr[beforAtt["name"]]=((int)att["value"]-(int)beforAtt["value"])<=0?0:((int)att["value"]-(int)beforAtt["value"]);
					}
				}
			}
		}
		return retArr;
	}
	/// <summary>
	/// Gets the mongrp object.
	/// </summary>
	/// <returns>The mongrp object.</returns>
	/// <param name="tpid">Tpid.</param>          获取坐骑战力,只传tpid
	private Cross.Variant getMongrpObj(uint tpid)
	{
		// Returns the transfer attribute group referenced by the item's config, or null when it
		// has none; its transfer_att list provides the stages used by isAnalyStateArr.
		Cross.Variant monArr=LoadConfigManager.svrItemConfig.get_item_conf((uint)tpid);
		Cross.Variant getvalue=monArr["conf"];                     
		if(getvalue.ContainsKey("transfer_att_grp"))
		{
			
			Cross.Variant retArr =LoadConfigManager.svrItemConfig.GetTransferAttGrpById((int)getvalue["transfer_att_grp"]);
			return retArr;
		}
		return null;
	}
	/// <summary>
	/// 坐骑属性，只需满级的减去本身的等级战力
	/// </summary>
	/// <returns>The mongrp att.</returns>
	/// <param name="transferArr">Transfer arr.</param>
	/// <param name="lvl">Lvl.</param>
	private Dictionary<string,int> getMongrpAtt(Cross.Variant transferArr,int lvl)
	{
		// Sums att[0] of the first lvl stages, clamped to the number of stages; lvl 0 or below
		// gives an empty map. Example: lvl 2 adds stages 0 and 1.
		Dictionary<string,int> retArr=new Dictionary<string, int>();
		if(lvl>transferArr.Count)
		{
			lvl=transferArr.Count;
		}
		for(int i=0;i<lvl;i++)
		{
			Cross.Variant valObj=transferArr[i];
			Cross.Variant valattArr=valObj["att"][0];
			foreach(string key in valattArr.StrKeys)
			{
				if(retArr.ContainsKey(key))
				{
					retArr[key]+=(int)valattArr[key];
				}
				else{
					retArr.Add (key, (int)valattArr[key]);
				}
			}
		}
		return retArr;
	}
	/// <summary>
	/// Analys the data sort.
	/// </summary>
	/// <returns>The data sort.</returns>
	/// <param name="data">Data.</param>
	private string analyDataSort(Cross.Variant data)
	{
		// Returns the letter whose index matches the entry's type in the "combatsort" list, e.g.
		// the third listed type gets "c"; an unlisted type or a missing "type" gives an empty
		// string.
		string retStr=string.Empty;
		if(lenStrArr==null)
		{
			lenStr=(string)LoadConfigManager.clientGeneralConfig.GetCommonConf("combatsort");
			lenStrArr=lenStr.Split(',');
		}
		if(!data.ContainsKey("type"))
		{
			return retStr;
		}
		for (int i=0;i<lenStrArr.Length;i++) 
		{
			if(String.Compare(data["type"]._str,lenStrArr[i])==0)
			{
				retStr=alphatArr[i];
				break;
			}
		}
		return retStr;
	}
}
