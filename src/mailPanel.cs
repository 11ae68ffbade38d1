/*
 * Runs the mail window. It builds one template_mail row per entry in
 * GameDataManager.mailData._mail_list and shows the selected mail's title, text, date and
 * attachments in labels and reward slots. Claim and delete clicks are passed to mailData or
 * cardData. Rows are kept in mailList by mail id, and selectId records which mail is open, so only
 * an UpdateMail for that id redraws the detail view. Several handlers treat ids above 100000 as
 * card mails, built locally from the list and claimed through cardData with the id minus 100000.
 * creatckbag must fill awardItems before UpdateMail or getMailItem runs, because both loop over
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;
using NetSocket;
using Request = NetSocket.Request;

public class mailPanel : PadBase
{
    /// <summary>
    /// The list object last rendered; ShowPad compares it by reference with mailData's list to
    /// decide whether to rebuild the rows.
    /// </summary>
    public List<mails> _mail_list = new List<mails>();

    /// <summary>
    /// Prefab cloned once per reward slot by CreateGuiBagItems.
    /// </summary>
    public GuiBagItem templateBg = null;

    /// <summary>
    /// Row prefab cloned by AddMail for each mail.
    /// </summary>
    public template_mail tmail;

    public UILabel mailTitle;
    public UILabel mailDesc;
    public UILabel mailType;
    public UILabel mailDate;

    /// <summary>
    /// Parent holding the row objects; it carries the UITable that lays them out, and its children
    /// are destroyed when the rows are rebuilt.
    /// </summary>
    public GameObject mailParant;

    /// <summary>
    /// Id of the mail the player opened; it stays 0 until a row is selected, and UpdateMail fills
    /// the detail labels only when the incoming id matches it.
    /// </summary>
    private uint selectId = 0;

    /// <summary>
    /// Rows keyed by mail id. AddMail uses Dictionary.Add, so an id must not be added twice between
    /// clears, or it throws ArgumentException.
    /// </summary>
    public Dictionary<uint,template_mail> mailList = new Dictionary<uint,template_mail>();

    /// <summary>
    /// Most recent formatted detail per mail id; a newer response for the same id replaces the
    /// stored one.
    /// </summary>
    private Dictionary<uint, Request.s2c_get_mail> mailDetilList = new Dictionary<uint, Request.s2c_get_mail>();

    public GuiBagItem[] awardItems;

    public GameObject itemCont;

    public GameObject none;
    public GameObject mail_bg;
    public GameObject right;
    public GameObject left;

    public UIScrollView uisv;


    private bool  isFirstOpen = false;

    /// <summary>
    /// Comma-separated ids from the "jiuchongtian" common config, loaded on the first
    /// formatMailData call and reused after that.
    /// </summary>
    private string[] tempids;

    /// <summary>
    /// Ids whose attachments were claimed while this panel existed; AddMail checks it so a rebuilt
    /// row does not show the attachment icon again.
    /// </summary>
    private List<uint> getMailID = new List<uint>();
    void Awake()
    {
    }
    /// <summary>
    /// Index 0 is the friend badge set by setBuddyRedPoint, and index 1 is the mail badge set by
    /// SetMailRed.
    /// </summary>
    public GameObject[] RedPoint;
    public void SetMailRed(bool isShow)
    {
        RedPoint[1].SetActive(isShow);
    }
    /// <summary>
    /// ContextMenu lets this run from the Unity inspector. Clearing awardItems and the old children
    /// first means the check below always passes, so five fresh slots spaced 120 units apart are
    /// built.
    /// </summary>
    [ContextMenu("creatckbag")]
    public void creatckbag()
    {
        awardItems = null;
        NGUITools.DestroyChildren(itemCont.transform);
        if (awardItems == null || awardItems.Length == 0)
        {
            awardItems = CreateGuiBagItems(itemCont.transform, 5, 120);
        }
    }

    // Create items on single layer
    public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width)
    {
        GuiBagItem[] items = new GuiBagItem[column];

        Vector3 temPosition = Vector3.zero;

        for (int i = 0; i < column; i++)
        {
            GameObject go = (GameObject)GameObject.Instantiate(templateBg.gameObject);

            go.transform.parent = tf;
            // Slots are laid out along x only, e.g. column 5 and width 120 place them at 0, 120,
            // 240, 360 and 480.
            temPosition.x = width * i;
            go.transform.localPosition = temPosition;
            go.transform.localScale = Vector3.one;
            go.transform.GetComponent<GuiBagItem>().Maincreat();
            go.transform.GetComponent<GuiBagItem>().SetIcon("");

            items[i] = go.transform.GetComponent<GuiBagItem>();
        }
        return items;
    }
    /// <summary>
    /// When shown, this refreshes the friend badge, switches between the empty state and the list
    /// views, and rebuilds rows only if mailData holds a different list object than the one last
    /// rendered.
    /// </summary>
    public override void ShowPad(bool isShow)
    {
        base.ShowPad(isShow);
        if (isShow)
        {
            setBuddyRedPoint();

            if (GameDataManager.mailData._mail_list.Count == 0)
            {
                NGUITools.SetActive(none, true);
                NGUITools.SetActive(mail_bg, false);
                NGUITools.SetActive(right, false);
                NGUITools.SetActive(left, false);
              
            }
            else
            {
                NGUITools.SetActive(none, false);
                NGUITools.SetActive(mail_bg, true);
                NGUITools.SetActive(right, true);
                NGUITools.SetActive(left, true);

                // This is a reference comparison, so a list changed in place keeps its old rows
                // until mailRank is called some other way.
                if (GameDataManager.mailData._mail_list != _mail_list)
                {
                    mailRank();
                }  

            }

        }
    }

    public void setBuddyRedPoint() {
        bool showBuddyRedPoint = GUIManager.FriendPanel.IsNeedShowRed();
        RedPoint[0].SetActive(showBuddyRedPoint);
    }

    /// <summary>
    /// Clears mailList and destroys the old rows first so AddMail's Dictionary.Add sees no stale
    /// ids. It walks the list from the last entry to the first, so the last mail is added first,
    /// then asks the UITable to re-lay the new children.
    /// </summary>
    public void mailRank()
    {
        mailList.Clear();
        _mail_list = GameDataManager.mailData._mail_list;
        NGUITools.DestroyChildren(mailParant.transform);
        for (int k = _mail_list.Count - 1; k >= 0; k--)
        {
            mails itemdata = _mail_list[k];

            AddMail(itemdata);
        }
        mailParant.GetComponent<UITable>().repositionNow = true;
    }

    /// <summary>
    /// True as soon as any mail has bit 0 of flag clear, the same bit that shows a row's typeicon
    /// in AddMail; an empty list gives false.
    /// </summary>
    public bool checkMailRed()
    {
        var list = GameDataManager.mailData._mail_list;
        for(int i = 0; i < list.Count; ++ i)
        {
            if ((list[i].flag & 0x00000001) != 0x00000001)
                return true;
        }
        return false;
    }

	/// <summary>
	/// The data is formatted first. If the list is empty, the empty state is shown and nothing is
	/// cached. Otherwise the detail is cached, the row's typeicon is hidden and every reward slot
	/// is cleared, and the labels and slots are filled only when data.id equals selectId.
	/// </summary>
	public void UpdateMail(Request.s2c_get_mail data)
    {
		data = formatMailData (data);
        
        if (GameDataManager.mailData._mail_list.Count == 0)
        {
            NGUITools.SetActive(none, true);
            NGUITools.SetActive(mail_bg, false);
            NGUITools.SetActive(right, false);
            NGUITools.SetActive(left, false);
            return;
        }
        else
        {
            NGUITools.SetActive(none, false);
            NGUITools.SetActive(mail_bg, true);
            NGUITools.SetActive(right, true);
            NGUITools.SetActive(left, true);
        }
        if (!mailDetilList.ContainsKey(data.id))
        {
            mailDetilList.Add(data.id, data);
        }
        else
        {
            mailDetilList[data.id] = data;
        }
		// Fetching a mail's detail hides the marker that AddMail shows for mails with flag bit 0
		// clear.
		if (mailList.ContainsKey (data.id)) {
			
			template_mail temp = mailList [data.id];
			NGUITools.SetActive(temp.typeicon.gameObject,false);
		}
		
		// Slots are cleared before the selectId check, so any detail response empties them even
		// when it belongs to another mail.
		for (int i = 0; i < awardItems.Length; i++) {
			awardItems [i].SetValue (null);
		}
      
			
			if (selectId == data.id)
			{
                // Scrolls the detail view back to its start for the newly shown mail.
                uisv.SetDragAmount(0f, 0f, false);

                if (data.title.Contains("lvl_mail#"))
                {
                    mailTitle.text = SystemManager.database.GetLanguagePark("mail", "level_title");
                }
                else
                {
                    mailTitle.text = data.title;

                    
                    // A title that splits on "/" into exactly five parts is read as a boss ranking
                    // notice: part 1 picks the title key, part 2 the monster name and part 4 the
                    // map name, and part 3 is passed through unchanged as the last argument of
                    // mail_msg1.
                    string[] strAry = ExtensionMethods.split(data.title, "/");
                    if (strAry.Length == 5)
                    {
                        mailTitle.text = SystemManager.database.GetLanguagePark("bossrank", strAry[1]);

                        string monName = SystemManager.database.GetLanguagePark("monName", strAry[2]);
                        string mapName = SystemManager.database.GetLanguagePark("mapName", strAry[4]);
                        data.msg = DebugTrace.Printf(SystemManager.database.GetLanguagePark("bossrank", "mail_msg1"), mapName, monName, strAry[3]);

                        data.frmnm = SystemManager.database.GetLanguagePark("bossrank", "mail_frmnm");
                    }
                }

                // Turns the two-character sequence backslash-n in the stored text into real line
                // breaks.
                mailDesc.text = data.msg.Replace("\\n", System.Environment.NewLine);
                // tm is passed as a double to the timer's converter and shown as year/month/day.
                mailDate.text = APP.Instance.timer.ConvertIntDateTime((double)data.tm).ToString("yyyy/MM/dd");
                mailType.text = SystemManager.database.GetLanguagePark("newpanel", "fromsSys");
				
                // k is the next free slot. Bound currency and gold are written first without a
                // bound check, so awardItems needs at least two slots; items and equipment then
                // stop once k reaches awardItems.Length.
                int k = 0;
				if (data.itm != null) {   //邮件有物品
				
				
                    if (data.itm.bndyb > 0)
                    {
                        awardItems[k].ShowAwdInfo(APP.createGroup("bndyb", data.itm.bndyb), false);
                        k++;

                    }
                    if (data.itm.gld > 0)
                    {
                        awardItems[k].ShowAwdInfo(APP.createGroup("gld", data.itm.gld), false);
                        k++;

                    }
						if (data.itm.itm != null) {		//道具
							for (int j = 0; j< data.itm.itm.Count && k < awardItems.Length; j++) {
                                // Each reward takes one slot; rewards beyond awardItems.Length
                                // are not shown.
                                awardItems[k].ShowAwdInfo(APP.createGroup("tpid", data.itm.itm[j].id, "cnt", data.itm.itm[j].cnt), false);
                            k++;
						    }
					    }
						if (data.itm.eqp != null) {		//装备
							// Equipment shares the same limit, e.g. with 5 slots, both currencies
							// and 2 items, k is 4, so only the first equipment entry is shown.
							for (int j = 0; j< data.itm.eqp.Count && k < awardItems.Length; j++) {
                                awardItems[k].ShowAwdInfo(APP.createGroup("tpid", data.itm.eqp[j].id, "flvl", data.itm.eqp[j].flvl), false);
								k++;
                            }
						}
					
				}
							
			}
			
     
     
		
    }


    /// <summary>
    /// Rewrites coded titles into localized title and message text on the same object. Branches are
    /// tested in order and the first substring match wins, so a title holding two markers takes the
    /// earlier branch. The lvl_mail# branch falls through to the final return, and titles matching
    /// nothing are returned unchanged.
    /// </summary>
    private Request.s2c_get_mail formatMailData(Request.s2c_get_mail maildata)
    {
        if (tempids == null)
        {
            tempids = ExtensionMethods.split(LoadConfigManager.clientGeneralConfig.GetCommonConf("jiuchongtian")._str, ",");
        }
        if (maildata.title.Contains("/option"))
        {
            // The text left after removing "/option" is read as a messenger config id, looked up
            // for the character's carr; if no config is found, the mail is returned unchanged.
            uint id = (maildata.title.Replace("/option", "")).ToUint();
            Variant messengerData = LoadConfigManager.clientGeneralConfig.GetMessengerConf((int)id, (uint)PlayerManager.characterInfo.carr);
            if (messengerData != null)
            {
                maildata.title = SystemManager.database.GetLanguagePark("ui_text", messengerData["title"]._str);
                maildata.frmnm=SystemManager.database.GetLanguagePark("ui_text", messengerData["frmnm"]._str);
                // The message splits on "_". With two or more parts, part 1 converting above zero
                // selects the "msg" template with parts 0 and 1, e.g. "abc_3", and otherwise the
                // "msg1" template with part 0 only, e.g. "abc_0". With fewer parts, the plain
                // "msg" text is used.
                string[] strAry = ExtensionMethods.split(maildata.msg, "_");
                if (strAry != null && strAry.Length >= 2)
                {

                    if (strAry[1].ToUint() > 0)
                    {
                        string msgContent = SystemManager.database.GetLanguagePark("ui_text", messengerData["msg"]._str);
                        maildata.msg = DebugTrace.Printf(msgContent, strAry[0], strAry[1]);
                    }
                    else
                    {
                        string msgContent = SystemManager.database.GetLanguagePark("ui_text", messengerData["msg1"]._str);
                        maildata.msg = DebugTrace.Printf(msgContent, strAry[0]);
                    }
                    
                  

                }
                else
                {
                    maildata.msg = SystemManager.database.GetLanguagePark("ui_text", messengerData["msg"]._str);
                }
            }
            return maildata;
        }else if (maildata.title.Contains("/ladder_rank_awd/")){
            // The number after the marker is shown plus one, so "/ladder_rank_awd/0" displays rank
            // 1.
            uint rank = (maildata.title.Replace("/ladder_rank_awd/", "")).ToUint();
            rank=rank+1;

            maildata.title = SystemManager.database.GetLanguagePark("ui_text", "messenger_title23");
            string lastDate = getlastDate(maildata);
            maildata.msg = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ui_text", "messenger_msg23"), rank.ToString(), lastDate);

            return maildata;

        }
        else if (maildata.title.Contains("/sellitm"))
        {
                
            // Example: "/sellitm 1001 x:yb,50" splits on ':' into "/sellitm 1001 x" and "yb,50".
            // The item id is the first word after "/sellitm " ("1001"), and the amount is the
            // second comma field ("50"). If the second part lacks "yb" or a comma, yb stays empty.
            string[] tempAry = maildata.title.Split(':');
                
            string itemId = tempAry[0].Replace("/sellitm ", "").Split(' ')[0];
            string yb = "";
            if (tempAry.Length > 1 && tempAry[1].Contains("yb") && tempAry[1].Split(',').Length > 1)
            {
                yb = tempAry[1].Split(',')[1];
            }
                
            string itemName = SystemManager.database.GetLanguagePark("itemname", itemId);

            string ret2 = DebugTrace.Printf(SystemManager.database.GetLanguagePark("mail", "t_shopSell_yb"), yb);
            // The message is three localized pieces joined: sale success with the item name, the
            // amount text, then the closing phrase.
            string msg1 = DebugTrace.Printf(SystemManager.database.GetLanguagePark("mail", "t_shopSell_sucess"),itemName) + ret2 + SystemManager.database.GetLanguagePark("mail", "t_shopSell_get");
                
            maildata.title = SystemManager.database.GetLanguagePark("newpanel", "marketMsg");
            maildata.msg = msg1;
            return maildata;
        }
        else if (maildata.title.Contains("lvl_mail#"))
        {
            string levelStr = maildata.title.Replace("lvl_mail#", "");
            maildata.title = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ui_text", "messenger_title24"), SystemManager.database.GetLanguagePark("levelName", levelStr));
            // tempids is loaded at the top of this method, so this check only guards against the
            // split returning null.
            if (tempids != null)
            {
                if (levelStr == "999" || System.Array.IndexOf<string>(tempids, levelStr) > -1)//999战力榜第一名，那些 id 需要替换标题
                {
                    maildata.title = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ui_text", "messenger_title24"), SystemManager.database.GetLanguagePark("newpanel", "tower"));
                }
            }
            maildata.msg = SystemManager.database.GetLanguagePark("ui_text", "messenger_msg24");
        }       
        else if (maildata.title.Contains("divorce_"))
        {
            // The number after "divorce_" picks the key, e.g. "divorce_2" uses messenger_marry2
            // with frmnm as its argument; Convert.ToInt32 throws FormatException if the rest is
            // not an integer.
            string str = maildata.title.Replace("divorce_", "");
            int temp= System.Convert.ToInt32(str);
            maildata.title = SystemManager.database.GetLanguagePark("ui_text", "messenger_title25");
            maildata.msg = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ui_text", "messenger_marry" + temp), maildata.frmnm);
            return maildata;
           
        }
        else if(maildata.title.Contains("getybitem_")){
            // The number after "getybitem_" picks the message key, e.g. "getybitem_3" uses
            // messenger_msg_3; a non-integer remainder throws FormatException.
            string str = maildata.title.Replace("getybitem_", "");
            int temp = System.Convert.ToInt32(str);
            maildata.title = SystemManager.database.GetLanguagePark("ui_text", "messenger_title26");
            maildata.msg = SystemManager.database.GetLanguagePark("ui_text", "messenger_msg_" + temp);
            return maildata;
        }
        else if(maildata.title.Contains("offlinetime")){
            maildata.title= SystemManager.database.GetLanguagePark("ui_text", "messenger_title27");
            maildata.msg = SystemManager.database.GetLanguagePark("ui_text", "messenger_msg_offlinetime");
            return maildata;
        }

        return maildata;

    }
	/// <summary>
	/// Adds tm minus 86400 seconds to the epoch converted to local time, giving the date one day
	/// before the mail's timestamp, and formats only its month and day.
	/// </summary>
	private static string getlastDate(Request.s2c_get_mail maildata)
	{
		System.DateTime dt = System.DateTime.MinValue;
		dt = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0))
										 .AddSeconds(maildata.tm-86400);
		{
				
				string msg = DebugTrace.Printf(SystemManager.database.GetLanguagePark("newpanel", "date"), dt.Month.ToString(), dt.Day.ToString());
				
				return msg;
			}

	}
    /// <summary>
    /// selectId is set before the request so that a later UpdateMail for this id fills the detail
    /// view.
    /// </summary>
    public void SelectMail(uint id, uint glbmail)
    {
        selectId = id;
        GameDataManager.mailData.get_mail(id, glbmail);
    }
    /// <summary>
    /// Card rows carry ids 100000 above the list entry's tp. Each entry whose tp equals id minus
    /// 100000 is copied into a new s2c_get_mail and passed straight to UpdateMail, with no server
    /// request. Each matching entry must have itm set, because its fields are read without a null
    /// check.
    /// </summary>
    public void SelectCardMial(uint id)
    {

        if (GameDataManager.mailData._mail_list != null && GameDataManager.mailData._mail_list.Count > 0)
        {
            List<mails> list = GameDataManager.mailData._mail_list;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].tp == id - 100000)
                {
                    Request.s2c_get_mail data = new Request.s2c_get_mail();
                    // glbmail carries tp here, matching the offset used to find the entry.
                    data.glbmail = (uint)list[i].tp;
                    data.id = list[i].id;
                    data.tm = list[i].tm;
                    data.title = list[i].title;
                    if (list[i].msg != null)
                    {
                        data.msg = list[i].msg;
                    }
                    else
                    {
                        data.msg = "";
                    }

                    data.frmcid = list[i].frmcid;
                    data.flag = list[i].flag;
                    data.itm = new Request.s2c_get_mail.itmC();
                    data.itm.bndyb = list[i].itm.bndyb;
                    data.itm.gld = list[i].itm.gld;
                    if (list[i].itm.itm != null && list[i].itm.itm.Count > 0)
                    {
                        List<msg_itm> a = list[i].itm.itm;
                        data.itm.itm = new List<Request.s2c_get_mail.itmCC>();
                        for (int j = 0; j < a.Count; j++)
                        {
                            Request.s2c_get_mail.itmCC temp = new Request.s2c_get_mail.itmCC();
                            temp.cnt = a[j].cnt;
                            temp.id = a[j].id;
                            data.itm.itm.Add(temp);
                        }

                    }

                    if (list[i].itm.eqp != null && list[i].itm.eqp.Count > 0)
                    {
                        List<msg_eqp> a = list[i].itm.eqp;
                        data.itm.eqp = new List<Request.s2c_get_mail.eqpC>();
                        for (int j = 0; j < a.Count; j++)
                        {
                            Request.s2c_get_mail.eqpC temp = new Request.s2c_get_mail.eqpC();
                            temp.flvl = a[j].flvl;
                            temp.id = a[j].id;
                            data.itm.eqp.Add(temp);
                        }

                    }
                    // Setting selectId before UpdateMail makes its selectId check pass, so this
                    // card mail is drawn.
                    selectId = id;
                    UpdateMail(data);
                }

            }
        }

    }
    /// <summary>
    /// Days left out of 10: whole days since tm are subtracted using the server time in
    /// milliseconds divided by 1000, e.g. 3.5 days elapsed gives goneDay 3 and shows 7 plus the
    /// localized "day" text.
    /// </summary>
    public string getMailDay(uint tm)
    {
        string rtn = "";
        uint curTime = (uint)(Connection.cur_server_tm / 1000);
        uint goneDay = (curTime - tm) / 86400;   // 1d = 24h*3600s

        uint showDay = 10 - goneDay;
        if (showDay > 10)
        {
            showDay = 10;
        }
        rtn = showDay + SystemManager.database.GetLanguagePark("newpanel", "day");
        return rtn;
    }
    /// <summary>
    /// An empty mailData list shows the empty state and returns before any row is made. Otherwise a
    /// cloned row gets the attachment icon when itms_cnt is above zero, unless the id is in
    /// getMailID. It shows typeicon while flag bit 0 is clear, is registered in mailList and has
    /// its toggle turned on.
    /// </summary>
    public void AddMail(mails data)
    {

        if (GameDataManager.mailData._mail_list.Count == 0)
        {
            NGUITools.SetActive(none, true);
            NGUITools.SetActive(mail_bg, false);
            NGUITools.SetActive(right, false);
            NGUITools.SetActive(left, false);
            return;
        }
        else
        {
            NGUITools.SetActive(none, false);
            NGUITools.SetActive(mail_bg, true);
            NGUITools.SetActive(right, true);
            NGUITools.SetActive(left, true);
        }

        template_mail temp = GameObject.Instantiate(tmail) as template_mail;
        temp.transform.parent = mailParant.transform;
        temp.transform.localScale = Vector3.one;
        NGUITools.SetActive(temp.gameObject,true);
        temp.typetext.text = SystemManager.database.GetLanguagePark("mail", "system");
        if (data.itms_cnt > 0)//有物品
        {
           
            NGUITools.SetActive(temp.icon.gameObject, true);
        }
        else
        { 
            NGUITools.SetActive(temp.icon.gameObject, false);
        }
        if ((data.flag & 0x00000001) == 0x00000001)
        {
            NGUITools.SetActive(temp.typeicon.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(temp.typeicon.gameObject, true);
        }
        // Overrides the itms_cnt check above for mails already claimed here.
        for (int j = 0; j < getMailID.Count; j++)
        {
            if (data.id == getMailID[j])
            {
                NGUITools.SetActive(temp.icon.gameObject, false);
            }
        }
        temp.dayText.text = getMailDay(data.tm);

        temp.id = data.id;
        temp.glbmail = (uint)data.glbmail;
        mailList.Add(data.id, temp);
        temp.GetComponent<UIToggle>().value = true;
        mailParant.GetComponent<UITable>().repositionNow = true;

    }

    /// <summary>
    /// After a claim, the detail slots are emptied if this is the open mail. The id is recorded and
    /// its row's attachment icon hidden only if a row exists for it.
    /// </summary>
    public void getMailItem(uint mailid)
    {

        if (mailid == selectId)
        {
            for (int i = 0; i < awardItems.Length; i++)
            {
                awardItems[i].SetValue(null);
            }
        }
        if (mailList.ContainsKey(mailid))
        {
            getMailID.Add(mailid);
            NGUITools.SetActive(mailList[mailid].icon.gameObject, false);
        }
        
    }
    /// <summary>
    /// Destroys the row if present; Dictionary.Remove on a missing id does nothing. The empty state
    /// follows mailData's list count, not mailList.
    /// </summary>
    public void DelMail(uint mailid)
    {

        if (mailList.ContainsKey(mailid))
        {
            // DestroyImmediate removes the row at once, unlike Destroy, which waits until the end
            // of the frame, so GetComponentsInChildren below no longer returns its toggle.
            GameObject.DestroyImmediate(mailList[mailid].gameObject);
            

        }
        mailList.Remove(mailid);
        if (mailid == selectId)
        {
            // When the open mail is deleted, the first remaining toggle is turned on and all
            // others off.
            UIToggle[] toggles = mailParant.GetComponentsInChildren<UIToggle>();
            for (int i = 0; i < toggles.Length; i++)
            {
                if (i == 0)
                {
                    toggles[i].value = true;
                }
                else
                {
                    toggles[i].value = false;
                }
            }
        }
        mailParant.GetComponent<UITable>().repositionNow = true;
        if (GameDataManager.mailData._mail_list.Count == 0)
        {
            NGUITools.SetActive(none, true);
            NGUITools.SetActive(mail_bg, false);
            NGUITools.SetActive(right, false);
            NGUITools.SetActive(left, false);

        }
        else
        {
            NGUITools.SetActive(none, false);
            NGUITools.SetActive(mail_bg, true);
            NGUITools.SetActive(right, true);
            NGUITools.SetActive(left, true);
        }
    }
    /// <summary>
    /// After the player confirms, mails whose row still shows the attachment icon are counted and
    /// kept, and all others are deleted: ids above 100000 through delMailSuccess and the rest
    /// through del_mail. If every mail was kept, a cannot-delete tip is shown.
    /// </summary>
    public void OnClickDelAll()
    {

        uint delNum = 0;
        UIToolTipManager.Instance.ShowSystemTip(SystemManager.database.GetLanguagePark("newpanel", "deleteAllMail"), () =>
        {

            for (int i = 0; i < GameDataManager.mailData._mail_list.Count; i++)
            {

                if (mailList.ContainsKey(GameDataManager.mailData._mail_list[i].id) && mailList[GameDataManager.mailData._mail_list[i].id].icon.gameObject.activeSelf)
                {
                    delNum = delNum + 1;

                }
                else
                {
                    if (GameDataManager.mailData._mail_list[i].id > 100000)//如果月卡邮件
                    {
                        GameDataManager.mailData.delMailSuccess(GameDataManager.mailData._mail_list[i].id);

                    }
                    else
                    {
                        GameDataManager.mailData.del_mail(GameDataManager.mailData._mail_list[i].id);
                    }
                }


            }
            if (delNum == GameDataManager.mailData._mail_list.Count)
            {

                UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "cantDeleteMail"), PopTipMsgType.SYSMSG_TYPE_CENTER3);
            }





        }
       , () =>
       {

       },
       "确定",
           "取消");
        // The click sound plays as soon as the dialog opens, before the player chooses.
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
    }

    /// <summary>
    /// Claims attachments for every listed mail: ids below 100000 through get_mail_item, the others
    /// through cardData with the offset removed, e.g. id 100003 becomes card 3.
    /// </summary>
    public void OnClickOneKey()
    {
        for (int i = 0; i < GameDataManager.mailData._mail_list.Count; i++)
        {
            if (GameDataManager.mailData._mail_list[i].id < 100000)//如果其他邮件
            {
                GameDataManager.mailData.get_mail_item(GameDataManager.mailData._mail_list[i].id);
            }
            else//如果月卡邮件
            {
                GameDataManager.cardData.php_get_card_id(GameDataManager.mailData._mail_list[i].id-100000);
            }
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");

    }
    /// <summary>
    /// Deleting is refused while the open mail's attachment icon is visible. A row for selectId
    /// must exist, or the mailList lookup throws KeyNotFoundException.
    /// </summary>
    public void OnClickDel()
    {
        if (mailList[selectId].icon.gameObject.activeSelf)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "cantDeleteMail"), PopTipMsgType.SYSMSG_TYPE_CENTER3);
            return;
        }
            UIToolTipManager.Instance.ShowSystemTip(SystemManager.database.GetLanguagePark("newpanel", "isDelete"), () =>
            {
                if (selectId > 100000)//如果月卡邮件
                {
                    GameDataManager.mailData.delMailSuccess(selectId);

                }
                else
                {
                    GameDataManager.mailData.del_mail(selectId);
                }

            }
           , () =>
           {

           },
           "确定",
           "取消");
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
    }

    /// <summary>
    /// Claims the open mail through cardData with the offset removed when its id is above 100000,
    /// otherwise through mailData.
    /// </summary>
    public void OnClickGet()
    {
        if (selectId > 100000)//如果月卡邮件
        {
           
            GameDataManager.cardData.php_get_card_id(selectId -100000);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");

        }
        else
        {
            GameDataManager.mailData.get_mail_item(selectId);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");

        }
        
    }
    /// <summary>
    /// Calling base.ShowPad directly gives the same result as the override here, because the
    /// override only adds work when showing.
    /// </summary>
    public void OnClickClose() {
        base.ShowPad(false);
    }
   
}
