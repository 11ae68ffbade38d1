/*
 * Drives the combat skill bar: a normal-attack button, five skill slots, a rage button and a
 * flying icon, each a SkillBtnContainer whose skillId, skillbtnState and lock widgets this
 * component rewrites. Unlock rules come from configuration (book skills and nobility skills
 * through LoadConfigManager) and from the player's character info, and the lock routines decide
 * per slot position whether a button is Locked, ReadyToUnlock or Unlocked. A locked button has
 * skillId 0, so a press on it sends skill 0. New skills arrive through AddSkill, FlyNewSkill or
 * SetQuickBarArr and all end in ChangeSkill, which sets the state and then redraws the icon
 * through InitialSkillBtn. Awake publishes the single Instance and wires button events that
 * OnDestroy unhooks; presses forward the slot's current skillId to the play controller's skill
 * manager.
 */
using UnityEngine;
using Mogo.Util;
using Cross;
using Mogo.Game;

public class PlayerSkillUseController : MonoBehaviour
{

    #region 数据
    public GameObject switchTargetBtn;

	/// <summary>
	/// Gate for position-4 skills in AddSkill: while true, the first such skill is placed and
	/// unlocked, then the flag is cleared, so later position-4 skills passed to AddSkill are
	/// ignored until the flag is set true again.
	/// </summary>
	public bool isSetCloak=true;

	static protected uint TYPE_NORMAL_SKILL = 1;
	static protected uint TYPE_BOOK_SKILL = 2;
    static protected uint TYPE_CLOAK_SKILL = 3;
    static protected uint TYPE_FLY_SKILL = 4;
    static protected uint TYPE_ITEM = 5;

    /// <summary>
    /// InitialAngrySKill compares the player's cur_mission_id with this value; a mission id greater
    /// than it sets the tutorial flag that keeps a locked rage button visible.
    /// </summary>
    private static readonly uint AngrySkillShowMisId = 326;
	
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before this component wakes and
    /// after it is destroyed.
    /// </summary>
    private static PlayerSkillUseController _instance;
    public static PlayerSkillUseController Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Index 0 is the normal attack; indices 1 to 5 match a skill template's skillPos.
    /// GetSkillBtnByIndex, GetQuickBarArr, AddSkill and CheckUnlocked all rely on this numbering.
    /// </summary>
    public SkillBtnContainer skillbutton0;
    public SkillBtnContainer skillbutton1;
    public SkillBtnContainer skillbutton2;

    public SkillBtnContainer skillbutton3;
    public SkillBtnContainer skillbutton4;
    public SkillBtnContainer skillbutton5;

    /// <summary>
    /// Rage button: its skillId stays 0 while locked and becomes the nobility rage skill for the
    /// player's noblv and carr once InitialAngrySKill opens it.
    /// </summary>
    public SkillBtnContainer angrybutton;

    /// <summary>
    /// AngryFullAnim plays when rage is full; AngryNum is switched on when the rage button opens
    /// and stays on through UpdateAngryBtnState.
    /// </summary>
    public GameObject AngryFullAnim;
    public GameObject AngryNum;

    /// <summary>
    /// Temporary copy of a new skill's icon that FlyNewSkill scales and tweens onto its slot; its
    /// isFlying flag lets only one flight run at a time, later skills being placed without
    /// animation.
    /// </summary>
    public SkillBtnContainer FlySKillbtn;

    public System.Collections.Generic.List<SkillCoolDownCom> skills;

    /// <summary>
    /// Countdown sprite for the titan timer; its fillAmount is TransCd divided by ContinueTime on
    /// every tick.
    /// </summary>
    public UISprite TitanContinue;

    //0 't' 普通技能,1'T' 泰坦技能
    private bool _isCurSkillPadTaitanMode = false;
    //当前已解锁技能
    private Variant CurSkills;

    //停止信号
    object _timerHandle;
    //已经释放的时间
    float TransCd = 0f;
    //持续时间
    float ContinueTime = 0f;


    //光效技能列表
    System.Collections.Generic.List<int> lightSkills;

    #endregion


    //界面按钮及其容器list
    public System.Collections.Generic.List<SkillBtnContainer> autoFightSkilList;
    //物品栏内的书技能解锁数据
    System.Collections.Generic.List<msg_quickbar> tempquickBar = new System.Collections.Generic.List<msg_quickbar>();

    //书上的的技能解锁数据
    System.Collections.Generic.List<skillsInfo> bookskillshowArr = new System.Collections.Generic.List<skillsInfo>();

    skillsInfo angrySkillinfo = new skillsInfo();

    /// <summary>
    /// Local positions of buttons 1 to 3: ChangeSkillPadMode moves them to the taitan set when
    /// entering taitan mode and to the normal set when leaving it.
    /// </summary>
    Vector3 taitanSkill1pos = new Vector3(-196,56,0);
	Vector3 taitanSkill2pos = new Vector3(-177,164,0);
    Vector3 taitanSkill3pos = new Vector3(-78, 229, 0);
    Vector3 normalSkill1pos = new Vector3(-200.8f, 51, 0);
    Vector3 normalSkill2pos = new Vector3(-202.7f, 138.7f, 0);
    Vector3 normalSkill3pos = new Vector3(-144, 217, 0);

    /// <summary>
    /// FlySKillbtn is parked here after each flight so the next flight starts from the same place.
    /// </summary>
    Vector3 flyInitialPos = new Vector3(-568, 320, 0);

    /// <summary>
    /// Any index outside 0 to 5 yields null, which SetQuickBarArr and InitialTaitanSkillLock use to
    /// skip unknown positions.
    /// </summary>
    public SkillBtnContainer GetSkillBtnByIndex(int index)
    {
        switch (index)
        {
            case 0: return skillbutton0;
            case 1: return skillbutton1;
            case 2: return skillbutton2;
            case 3: return skillbutton3;
            case 4: return skillbutton4;
            case 5: return skillbutton5;
            default: return null;
        }
    }


    /// <summary>
    /// Returns 0 for an unknown index as well as for an empty or locked slot, since every lock path
    /// writes skillId 0.
    /// </summary>
    public int GetSkillBtnSkidByIndex(int index)
    {
        SkillBtnContainer sbc = GetSkillBtnByIndex(index);
        if (sbc != null)
        {
            return (int)sbc.skillId;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Yields the cooldown group of the slot's skill, or -1 when there is no skill, no database or
    /// no template; e.g. a locked slot holding 0 gives -1 without a database lookup.
    /// </summary>
    public int GetSkillBtnCdGroupByIndex(int index)
    {
        int skid = GetSkillBtnSkidByIndex(index);
        if (skid != 0 && SystemManager.database != null)
        {
            SkillTemplate template = SystemManager.database.GetSkill(skid);
            if (template != null)
            {
                return template.cdgroup;
            }
        }
        return -1;
    }

    /// <summary>
    /// Builds the saved form of the bar: each of buttons 0 to 5 with a nonzero skillId becomes one
    /// entry at position 49 plus its index with link type 1, and locked slots are left out. The
    /// same list instance is cleared and refilled on each call, so a result kept by a caller
    /// changes on the next call.
    /// </summary>
    public System.Collections.Generic.List<msg_quickbar> GetQuickBarArr()
    {
        tempquickBar.Clear();
        if (skillbutton0.skillId != 0)
        {
            msg_quickbar mq = new msg_quickbar();
            mq.id = (uint)skillbutton0.skillId;
            mq.pos = 49;
            mq.linktp = 1;
            tempquickBar.Add(mq);
        }
        if (skillbutton1.skillId != 0)
        {
            msg_quickbar mq = new msg_quickbar();
            mq.id = (uint)skillbutton1.skillId;
            mq.pos = 50;
            mq.linktp = 1;
            tempquickBar.Add(mq);
        }
        if (skillbutton2.skillId != 0)
        {
            msg_quickbar mq = new msg_quickbar();
            mq.id = (uint)skillbutton2.skillId;
            mq.pos = 51;
            mq.linktp = 1;
            tempquickBar.Add(mq);
        }
        if (skillbutton3.skillId != 0)
        {
            msg_quickbar mq = new msg_quickbar();
            mq.id = (uint)skillbutton3.skillId;
            mq.pos = 52;
            mq.linktp = 1;
            tempquickBar.Add(mq);
        }
        if (skillbutton4.skillId != 0)
        {
            msg_quickbar mq = new msg_quickbar();
            mq.id = (uint)skillbutton4.skillId;
            mq.pos = 53;
            mq.linktp = 1;
            tempquickBar.Add(mq);
        }
        if (skillbutton5.skillId != 0)
        {
            msg_quickbar mq = new msg_quickbar();
            mq.id = (uint)skillbutton5.skillId;
            mq.pos = 54;
            mq.linktp = 1;
            tempquickBar.Add(mq);
        }
        return tempquickBar;
    }

    /// <summary>
    /// The saved quickbar back on the bar: positions 49 to 54 are buttons 0 to 5, as GetQuickBarArr writes them.
    /// </summary>
    public void SetQuickBarArr(System.Collections.Generic.List<msg_quickbar> quickBar)
    {
        foreach (msg_quickbar mq in quickBar)
        {
            // A saved pos of 51 selects button 2; positions outside 49 to 54 give null and are
            // skipped.
            SkillBtnContainer sbc = GetSkillBtnByIndex(mq.pos - 49);
            if (sbc != null)
            {
                // isfromadd is false, so ChangeSkill unlocks the slot outright instead of leaving
                // it ReadyToUnlock.
                ChangeSkill(sbc, (int)mq.id, false);
            }
        }
    }

    //获取书上的技能解锁状态
    protected void getBookSkillForBkid(skillbooks bkdata)
    {
        // Rebuilds bookskillshowArr for one book: every entry of the client list for the book
        // becomes a skillsInfo, taking sklvl from the server entry with the same idx at the book's
        // level, or getting sklvl 0 and islearn false when no such entry exists. The list is
        // cleared first, so a missing server config leaves it empty.
        bookskillshowArr.Clear();
        Variant svrbookskill = LoadConfigManager.svrSkillConfig.get_book_conf((int)bkdata.bkid);
        Variant clientconf = LoadConfigManager.clientGeneralConfig.GetBookSkillForIndex((int)bkdata.bkid, -1);

        if (svrbookskill == null)
        {
            return;
        }
       
        if (svrbookskill.ContainsKey("bk_lvl"))
        {
            // bk_lvl is used directly as an index into the server's level table for this book.
            Variant score = svrbookskill["bk_lvl"][(int)bkdata.bk_lvl];//书的等级 固定
            Variant bk_skill = null;//书的档次对应的数组
            if (score.ContainsKey("bk_skill"))
            {
                bk_skill = score["bk_skill"];
            }

            skillsInfo skill;
            // Example: client entries with idx 0, 1 and 2 against a server level listing idx 0 and
            // 2 yield three entries, the one with idx 1 having sklvl 0; the client order is kept.
            for (int i = 0; i < clientconf._arr.Count; i++)
            {
                skill = new skillsInfo();
                skill.skid = clientconf[i]["skid"]._uint;
                skill.idx = clientconf[i]["idx"]._int;
                bool isexit = false;
                if (bk_skill != null)
                {
                    for (int j = 0; j < bk_skill._arr.Count; j++)
                    {
                        Variant bskill = bk_skill[j];
                        if (bskill["idx"]._int == skill.idx)
                        {
                            isexit = true;
                            skill.idx = bskill["idx"]._int;
                            skill.sklvl = bskill["sklvl"]._uint;
                            skill.bkid = bkdata.bkid;
                            skill.bk_lvl = bkdata.bk_lvl;
                            bookskillshowArr.Add(skill);
                            break;
                        }
                    }
                }
                // Entries the server level does not list are still added, so every client entry
                // appears exactly once.
                if (!isexit)
                {
                    skill.islearn = false;
                    skill.sklvl = 0;
                    skill.bkid = bkdata.bkid;
                    skill.bk_lvl = bkdata.bk_lvl;
                    bookskillshowArr.Add(skill);
                }

            }
           
        }
    }

    /// <summary>
    /// Picks the book id for the player's carr from a comma-separated common config list chosen by
    /// camp: camp 0 or 1 reads zcarrbookskillid, camp 2 reads xcarrbookskillid. carr is 1-based, so
    /// carr 2 reads the second item. Any other camp or a missing config returns 0, which
    /// InitialNormalSkillLock treats as no book.
    /// </summary>
    private uint isCutscenelvlLearnSkill(int carr, uint camp)
    {
        if (camp == 1 || camp == 0)
        {
            Variant data = LoadConfigManager.clientGeneralConfig.GetCommonConf("zcarrbookskillid");
            if (data != null)
            {
                string[] str = data._str.split(",");
                return System.Convert.ToUInt32(str[carr - 1]);
            }
        }
        else if (camp == 2)
        {
            Variant data = LoadConfigManager.clientGeneralConfig.GetCommonConf("xcarrbookskillid");
            if (data != null)
            {
                string[] str = data._str.split(",");
                return System.Convert.ToUInt32(str[carr - 1]);
            }
        }
        return 0;
    }



    #region 泰坦技能锁关闭

    //控制器锁关闭
    public bool IsCurSkillPadTaitanMode
    {
        get
        {
            return _isCurSkillPadTaitanMode;
        }
    }
    

    /// <summary>
    /// 战斗技能板切换
    /// </summary>
    /// <param name="toTaitan"></param>
    public void ChangeSkillPadMode(bool toTaitan)
    {
        // Entering taitan mode moves buttons 1 to 3 to the taitan positions and hides buttons 4, 5
        // and rage; leaving restores them. The flag is set before the lock routine runs because
        // each lock routine returns at once when the flag does not match its mode.
        if (toTaitan)
        {
            _isCurSkillPadTaitanMode = true;
            skillbutton1.skillGo.transform.localPosition = taitanSkill1pos;
            skillbutton2.skillGo.transform.localPosition = taitanSkill2pos;
            skillbutton3.skillGo.transform.localPosition = taitanSkill3pos;
            skillbutton4.skillGo.SetActive(false);
            skillbutton5.skillGo.SetActive(false);
            angrybutton.skillGo.SetActive(false);
            InitialTaitanSkillLock();
        }
        else
        {
            _isCurSkillPadTaitanMode = false;
            skillbutton1.skillGo.transform.localPosition = normalSkill1pos;
            skillbutton2.skillGo.transform.localPosition = normalSkill2pos;
            skillbutton3.skillGo.transform.localPosition = normalSkill3pos;
            skillbutton4.skillGo.SetActive(true);
            skillbutton5.skillGo.SetActive(true);
            angrybutton.skillGo.SetActive(true);
            InitialNormalSkillLock();
        }
    }

    /// <summary>
    /// For each nobility skill id of the player's noblv and carr, finds the button at the
    /// template's skillPos, loads the skill's icon and, for positions other than 0, shows that
    /// position's taitan unlock text and marks the button Locked with skillId 0. A missing template
    /// or button is skipped, but an empty icon name returns from the whole method, leaving later
    /// ids untouched.
    /// </summary>
    private void InitialTaitanSkillLock()
    {
        if (!_isCurSkillPadTaitanMode)
        {
            return;
        }
        //获取正确技能列表 泰坦境界  主界面
        CurSkills = LoadConfigManager.svrGeneralConfig.GetNobilitySkillListByPanel(PlayerManager.characterInfo.noblv, (uint)PlayerManager.characterInfo.carr, 5);
        int[] skids = LoadConfigManager.clientGeneralConfig.GetNobilitySkillID(PlayerManager.characterInfo.noblv, (uint)PlayerManager.characterInfo.carr);

        for (int i = 0; i < skids.Length; i++)
        {
            SkillTemplate sk = SystemManager.database.GetSkill(skids[i]);
            if (sk == null)
            {
                continue;
            }
            SkillBtnContainer skContainer = GetSkillBtnByIndex(sk.skillPos);
            if (skContainer == null)
            {
                Debug.LogError("no such skillid taitan skillpos" + skids + "  " + sk.skillPos);
                continue;
            }
            // Clears any click handler left on the lock layer by the normal-mode routines, so
            // taitan lock layers do nothing when tapped.
            UIEventListener.Get(skContainer.skillLock).onClick = null;

            //图片
            string icon = LoadConfigManager.svrSkillConfig.GetSkillIconName(skids[i]);
            if (string.IsNullOrEmpty(icon))
            {
                Debug.LogError("GetSkillIconName  = " + skContainer.skillId + icon);
                return;
            }
            if (GUIManager.Instance != null)
            {
                GUIManager.Instance._LoadTexture(icon, skContainer.skillicon);
            }
            if (skContainer.locklable != null && skContainer.skillPos != 0)
            { //显示lable
                skContainer.locklable.text = GetLockTxt(skContainer.skillPos);
                skContainer.locklable.gameObject.SetActive(true);
                if (skContainer.canunlockAnimation != null)
                    skContainer.canunlockAnimation.gameObject.SetActive(false);
                //lockbg
                skContainer.lockbg.gameObject.SetActive(true);
                //图标
                skContainer.skillicon.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                //界面层
                if (skContainer.skillLock != null)
                    if (skContainer.skillLock.activeSelf == false)
                        skContainer.skillLock.SetActive(true);
                skContainer.skillbtnState = SKillBtnState.Locked;

                skContainer.skillId = 0; //防止技能栏误触发
            }

        }
    }

    /// <summary>
    /// Only positions 1 to 3 have text; any other position yields an empty string.
    /// </summary>
    private string GetLockTxt(int pos)
    {
        string txt = string.Empty;
        switch (pos)
        {
            case 1: txt = SystemManager.database.GetLanguagePark("taitan", "skillopen_1");
                break;
            case 2: txt = SystemManager.database.GetLanguagePark("taitan", "skillopen_2");
                    break;
            case 3: txt = SystemManager.database.GetLanguagePark("taitan", "skillopen_3");
                    break;
        }
        return txt;
    }

    /// <summary>
    /// Normal-mode setup: when carr and camp resolve to a book, loads that book's skills at level
    /// 1, binds lock clicks on buttons 1 to 3 and draws the book icons on them. Then buttons 1 to 5
    /// each go through LockSkill and the rage button is rebuilt last.
    /// </summary>
    public void InitialNormalSkillLock()
    {
        if (_isCurSkillPadTaitanMode)
        {
            return;
        }
        uint camp = PlayerManager.characterInfo.camp;
        uint a = isCutscenelvlLearnSkill(PlayerManager.characterInfo.carr, camp);

        if (a > 0)
        {
            // Book level 1 is fixed here, so the server level table is read at index 1.
            skillbooks bkdata = new skillbooks(); bkdata.bkid = a; bkdata.bk_lvl = 1;
            getBookSkillForBkid(bkdata);
            InitialLockClick(skillbutton1);
            InitialLockClick(skillbutton2);
            InitialLockClick(skillbutton3);

            InitialLockBookSkills();
        }
        // LockSkill ends by rebinding the lock click, so buttons 1 to 3 end with the same handler
        // whether or not a book was found above.
        LockSkill(skillbutton1);
        LockSkill(skillbutton2);
        LockSkill(skillbutton3);
        LockSkill(skillbutton4);
        LockSkill(skillbutton5);

        InitialAngrySKill();
    }

    /// <summary>
    /// Draws, on buttons 1 to 3, the icon of each book entry whose idx equals the button's skillPos
    /// minus 1; e.g. the entry with idx 0 goes to the button at position 1. Only the icon changes,
    /// not skillId or state.
    /// </summary>
    private void InitialLockBookSkills()
    {
        for (int i = 0; i < bookskillshowArr.Count; i++)
        {
            if (bookskillshowArr[i].idx == skillbutton1.skillPos - 1)//第一技能位置
            {
                InitialLockSkillBtnIcon(skillbutton1, (int)bookskillshowArr[i].skid);
            }
            if (bookskillshowArr[i].idx == skillbutton2.skillPos - 1)
            {
                InitialLockSkillBtnIcon(skillbutton2, (int)bookskillshowArr[i].skid);
            }
            if (bookskillshowArr[i].idx == skillbutton3.skillPos - 1)
            {
                InitialLockSkillBtnIcon(skillbutton3, (int)bookskillshowArr[i].skid);
            }
        }
    }

    /// <summary>
    /// Loads a skill's icon into a button without touching its skillId or state; an empty icon name
    /// is logged and nothing is loaded.
    /// </summary>
    private void InitialLockSkillBtnIcon(SkillBtnContainer container,int skId)
    {
        string icon = LoadConfigManager.svrSkillConfig.GetSkillIconName(skId);
        if (string.IsNullOrEmpty(icon))
        {
            Debug.LogError("GetSkillIconName  = " + container.skillId + icon);
            return;
        }
        if (GUIManager.Instance != null)
        {
            GUIManager.Instance._LoadTexture(icon, container.skillicon);
        }
    }

    /// <summary>
    /// Sets a button's lock look and state by its skillPos. Positions 1 and 2 are always locked.
    /// Position 3 is locked below level 30; from level 30 it is Unlocked if its skillId is learned,
    /// otherwise shown as learnable with the unlock animation. Position 4 stays Unlocked while it
    /// holds a skill, else shows skill 19's icon locked. Position 5 keeps the bol5 label look or
    /// shows skill 801's icon locked. A button without a locklable only gets the click binding at
    /// the end.
    /// </summary>
    public void LockSkill(SkillBtnContainer skill)
    {
        if (skill.locklable != null)
        {
            if (skill.skillPos == 1)
            {
                skill.locklable.text = SystemManager.database.GetLanguagePark("ui_text", "5js");
                skill.lockbg.gameObject.SetActive(false);
                skill.skillicon.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                if (skill.skillLock != null)
                    if (skill.skillLock.activeSelf == false)
                        skill.skillLock.SetActive(true);
                skill.skillbtnState = SKillBtnState.Locked;

                // Zeroing skillId means a press sends skill 0, and GetQuickBarArr drops this slot
                // from the saved bar.
                skill.skillId = 0;
            }
            else if (skill.skillPos == 2)
            {
                skill.locklable.text = SystemManager.database.GetLanguagePark("ui_text", "10js");
                skill.lockbg.gameObject.SetActive(false);
                skill.skillicon.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                if (skill.skillLock != null)
                    if (skill.skillLock.activeSelf == false)
                        skill.skillLock.SetActive(true);
                skill.skillbtnState = SKillBtnState.Locked;

                skill.skillId = 0;
            }
            else if (skill.skillPos == 3)
            {
                if (PlayerManager.characterInfo.level >= 30)
                {
                    // The learned check reads the skillId still held by the button, which
                    // ChangeSkill stored before InitialSkillBtn called here.
                    if (GameDataManager.skillData.isLearnSkill(skill.skillId))
                    {
                        skill.locklable.gameObject.SetActive(false);
                        skill.locklable.text = string.Empty;
                        skill.lockbg.gameObject.SetActive(true);
                        skill.skillicon.transform.localScale = new Vector3(1, 1, 1);

                        if (skill.skillLock != null)
                            skill.skillLock.SetActive(false);

                        skill.skillbtnState = SKillBtnState.Unlocked;
                    }
                    else
                    {
                        skill.locklable.gameObject.SetActive(true);
                        skill.lockbg.gameObject.SetActive(false);
                        skill.skillicon.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        if (skill.locklable != null)
                        {
                            skill.locklable.text = SystemManager.database.GetLanguagePark("ui_text", "kejs");
                            skill.locklable.transform.FindChild("Sprite").gameObject.SetActive(true);
                        }

                        InitialSkUnlockAnim(skill);

                        if (skill.skillLock != null)
                            skill.skillLock.SetActive(true);
                        skill.skillbtnState = SKillBtnState.Locked;

                        skill.skillId = 0;

                        if (skill.skillLock != null)
                        {
                            // InitialLockClick at the end of this method replaces this handler;
                            // its level-30, position-3 branch opens the same panel for a Locked
                            // button.
                            UIEventListener.Get(skill.skillLock).onClick =
                            (obj) =>
                            {
                                if (GUIManager.SkillPanel != null)
                                {
                                    GUIManager.SkillPanel.OpenShowPad(true, 2);
                                }

                            };
                        }
                    }
                }
                else
                {
                    skill.locklable.text = SystemManager.database.GetLanguagePark("ui_text", "30js");
                    skill.lockbg.gameObject.SetActive(false);
                    skill.skillicon.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    if (skill.skillLock != null)
                        if (skill.skillLock.activeSelf == false)
                            skill.skillLock.SetActive(true);
                    skill.skillbtnState = SKillBtnState.Locked;

                    skill.skillId = 0;
                }
            }
            else if (skill.skillPos == 4)
            {
                // A filled slot 4 is only marked Unlocked; its icon and lock layer are left as
                // they are.
                if (skill.skillId > 0)
                {
                    skill.skillbtnState = SKillBtnState.Unlocked;
                }
                else
                {
                    // While empty, slot 4 shows skill 19's icon under the lock sprite with the
                    // shouchongzengsong text, and stays Locked with skillId 0.
                    SkbtnFourFive(skillbutton4, 19);
                    skill.skillLock.SetActive(true);
                    skill.skillLock.GetComponent<UISprite>().enabled = true;
                    skill.skillLock.GetComponent<UISprite>().spriteName = "lock";
                    skill.skillicon.enabled = true;
                    skill.skillicon.spriteName = "sk_19";
                    skill.locklable.text = SystemManager.database.GetLanguagePark("ui_text", "shouchongzengsong");
                    skill.lockbg.gameObject.SetActive(false);
                    skill.skillicon.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    if (skill.skillLock != null)
                        if (skill.skillLock.activeSelf == false)
                            skill.skillLock.SetActive(true);
                    skill.skillbtnState = SKillBtnState.Locked;
                    skill.skillId = 0;
                }
            }
            else if (skill.skillPos == 5)
            {
                // bol5 is set by SkillFiveLab; while it holds, slot 5 shows num's icon at normal
                // scale with no lock sprite and no label, and its state is not changed here.
                if (bol5)
                {
                    if (skill.skillLock != null && skill.locklable != null)
                    {
                        skill.skillLock.SetActive(true);
                        skill.skillLock.GetComponent<UISprite>().enabled = false;
                        skill.skillLock.GetComponent<UISprite>().spriteName = string.Empty;
                        skill.skillicon.enabled = true;
                        skill.skillicon.spriteName = LoadConfigManager.svrSkillConfig.GetSkillIconName(num);
                        skill.locklable.enabled = true;
                        skill.locklable.text = string.Empty;
                        skill.locklable.transform.GetChild(0).gameObject.SetActive(false);
                        skill.skillicon.transform.localScale = Vector3.one;
                    }
                }
                else
                {
                    // Without bol5, slot 5 shows skill 801's icon with the shouchongzengsong text
                    // and is Locked with skillId 0.
                    SkbtnFourFive(skillbutton5, 801);
                    skill.locklable.text = SystemManager.database.GetLanguagePark("ui_text", "shouchongzengsong");
                    skill.lockbg.gameObject.SetActive(false);
                    skill.locklable.transform.GetChild(0).gameObject.SetActive(true);
                    skill.skillicon.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    if (skill.skillLock != null)
                        if (skill.skillLock.activeSelf == false)
                            skill.skillLock.SetActive(true);
                    skill.skillbtnState = SKillBtnState.Locked;
                    skill.skillId = 0;
                }
            }
        }

        // Runs for every position, so the lock layer always ends with InitialLockClick's handler.
        InitialLockClick(skill);


    }

    /// <summary>
    /// Binds the lock layer's click. At level 30 or above, a position-3 button that is Locked or
    /// ReadyToUnlock opens the skill panel with argument 2; a button at any other position shows a
    /// tooltip for each book entry whose idx is its skillPos minus 1. The lambda reads level, state
    /// and bookskillshowArr when clicked, not when bound.
    /// </summary>
    private void InitialLockClick(SkillBtnContainer skill)
    {
        UIEventListener.Get(skill.skillLock).onClick =
            (obj) =>
            {//锁住之后点武技技能栏跳转技能界面

                if (PlayerManager.characterInfo.level >= 30 && skill.skillPos == 3)
                {
                    if (skill.skillbtnState==SKillBtnState.Locked || skill.skillbtnState==SKillBtnState.ReadyToUnlock)
                    {
                        if (GUIManager.SkillPanel != null)
                        {
                            GUIManager.SkillPanel.OpenShowPad(true, 2);
                        }
                        return;
                    }
                }
                if (skill.skillPos != 3)
                {
                    for (int i = 0; i < bookskillshowArr.Count; i++)
                    {
                        if (bookskillshowArr[i].idx == skill.skillPos - 1)
                        {
                            ShowSkillInfo(bookskillshowArr[i]);
                        }
                    }
                }

            };
    }

    #endregion

    #region 大怒气技能
    /// <summary>
    /// Rebuilds the rage button. It opens only when the 境界 system is open and noblv is above 0; it
    /// then holds the nobility rage skill, is Unlocked, gets a click that casts the skill, and
    /// shows the full or not-full look from agry. Otherwise it shows that skill's icon locked with
    /// skillId 0 and no click.
    /// </summary>
    public void InitialAngrySKill()
    {
        bool systemOpened = GUIManager.Instance.CheckSystemOpened("境界");
        bool tutorial = false;
        // tutorial turns true once the current mission id passes AngrySkillShowMisId, e.g. 327 but
        // not 326.
        if (PlayerManager.characterInfo != null)
            tutorial = PlayerManager.characterInfo.cur_mission_id > AngrySkillShowMisId;
        // A player with noblv 0 keeps the rage button locked even when the system is open.
        if (PlayerManager.characterInfo.noblv <= 0)
        {
            systemOpened = false;
        }

        uint skid = LoadConfigManager.svrGeneralConfig.GetNobilityRageByPinfo(PlayerManager.characterInfo.noblv, (uint)PlayerManager.characterInfo.carr);
		if(	!systemOpened)
		{

            InitialLockSkillBtnIcon(angrybutton, (int)skid);

            #region 显示钥匙之前代码
            angrybutton.locklable.text = SystemManager.database.GetLanguagePark("ui_text", "47zengsong");
            angrybutton.locklable.gameObject.SetActive(true);
            angrybutton.lockbg.gameObject.SetActive(true);
            angrybutton.skillicon.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            if (AngryNum.activeSelf)
            {
                AngryFullAnim.SetActive(false);
            }

            if (angrybutton.skillLock != null)
                if (angrybutton.skillLock.activeSelf == false)
                    angrybutton.skillLock.SetActive(true);
            angrybutton.skillbtnState = SKillBtnState.Locked;

            angrybutton.skillId = 0;
            #endregion
            // Removing the click makes a press on the locked rage button do nothing.
            UIEventListener.Get(angrybutton.skillbtn.gameObject).onClick = null;
            if (tutorial)
            {
                if (angrybutton.skillGo.activeSelf == false)
                    angrybutton.skillGo.SetActive(true);
            }
            else
            {
                if (angrybutton.skillGo.activeSelf)
                    angrybutton.skillGo.SetActive(true);
            }

        }
		else
		{
            if (angrybutton.skillGo.activeSelf == false)
                angrybutton.skillGo.SetActive(true);
            angrybutton.skillbtnState = SKillBtnState.Unlocked;
            angrybutton.skillId = (int)skid;
			InitialSkillBtn(angrybutton, false);
			angrybutton.lockbg.gameObject.SetActive(true);
			angrybutton.skillicon.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
			angrybutton.skillLock.SetActive (false);
			if(AngryNum.activeSelf==false)
				AngryNum.SetActive(true);
			UIEventListener.Get(angrybutton.skillbtn.gameObject).onClick =
            (obj) =>
            {
                // noblv and carr are read again when clicked, so the cast uses the player's
                // nobility at that moment rather than when the button was built.
                uint skid2=LoadConfigManager.svrGeneralConfig.GetNobilityRageByPinfo(PlayerManager.characterInfo.noblv, (uint)PlayerManager.characterInfo.carr);
                
                PlayController.Instance.components.skillmgr.UseSpecificSkill((int)skid2);
            };
			
            // A rage value of 1000 or more counts as full and plays the full animation; e.g. 999
            // shows the weilengque label instead.
            if (PlayerManager.characterInfo.agry>=1000)
			{
				UpdateAngryBtnState (true);
			}
			else
			{
				UpdateAngryBtnState (false);
			}
		}
    }

    /// <summary>
    /// Starts the titan duration countdown. TransCd is the interval_rage_buf_tm base plus a bonus
    /// from GameDataManager.skillData for carr 1 to 4 (other carr values add nothing), and
    /// ContinueTime keeps that starting value as the full length. Example: base 20 plus bonus 5
    /// gives 25 one-second ticks, starting with a full sprite. The sprite's background is loaded
    /// with the current titan icon before the loop begins.
    /// </summary>
    public void StarTaitanTimer()
    {
        TransCd = LoadConfigManager.svrGeneralConfig.get_game_general_data("interval_rage_buf_tm")._int;
        float add = 0;
        switch (PlayerManager.characterInfo.carr)
        {
            case 1:
                add = GameDataManager.skillData.GetQiSkillBySkillid(603);//3d
                break;
            case 2:
                add = GameDataManager.skillData.GetQiSkillBySkillid(653);//3d
                break;
            case 3:
                add = GameDataManager.skillData.GetQiSkillBySkillid(703);//3d
                break;
            case 4:
                add = GameDataManager.skillData.GetQiSkillBySkillid(764);//3d
                break;
            default:
                break;
        }
        TransCd+=add;
        ContinueTime = TransCd;
        UISprite bg = TitanContinue.transform.GetChild(0).GetComponent<UISprite>();
        GUIManager.Instance._LoadTexture(GUIManager.WuxunPanel.GetCurTaitanIcon(), bg);
        TitanContinue.gameObject.SetActive(true);

        // Ticks TaitanTranCD every 1000 ms; the handle is kept so the tick can clear its own
        // timer.
        _timerHandle = APP.Instance.timer.doLoop(1000, TaitanTranCD, true);
    }

    //泰坦持续时间显示倒计时
    private void TaitanTranCD()
    {
        // Each tick lowers TransCd by 1 and sets the fill to TransCd / ContinueTime; with 25 in
        // all, the first tick gives 24/25 = 0.96. Once TransCd is below 2, the timer is cleared
        // and the sprite hidden, so the last fill drawn is 1/ContinueTime.
        if (TransCd >= 2)//第二秒显示CD
        {
            TransCd--;
            if (TitanContinue.gameObject.activeInHierarchy == false)
                TitanContinue.gameObject.SetActive(true);

            TitanContinue.fillAmount =(float)TransCd/ContinueTime;
        }
        else
        {
            APP.Instance.timer.clearTimer(_timerHandle);
            TitanContinue.gameObject.SetActive(false);
        }
    }

    private void GetCurTaiTanIcon()
    {
        if (CurSkills == null)
        {
            return;
        }

        for (int i = 0; i < (int)CurSkills; i++)
        {
        }
    }
    #endregion

    //大招满显示
    public void UpdateAngryBtnState(bool isFull)
    {
        // Only an Unlocked rage button changes: full hides the label and plays the full animation,
        // not full shows the weilengque label and stops the animation. A call on a locked button
        // returns at once.
        if (angrybutton.skillbtnState != SKillBtnState.Unlocked)
            return;
        if (AngryNum.activeSelf == false)
            AngryNum.SetActive(true);
        if (isFull)
        {
            if (angrybutton.locklable.gameObject.activeSelf)
            {
                angrybutton.locklable.gameObject.SetActive(false);
            }
            AngryFullAnim.SetActive(true);
        }
        else
        {
            if (!angrybutton.locklable.gameObject.activeSelf)
            {
                angrybutton.locklable.gameObject.SetActive(true);
            }
            angrybutton.locklable.text = SystemManager.database.GetLanguagePark("ui_text", "weilengque");
            if (AngryFullAnim.activeSelf)
            {
                AngryFullAnim.SetActive(false);
            }
        }


    }



    //新手引导相关,存剧情技能巴
    public skillsInfo getSkillInfo(SkillBtnContainer skill)
    {
        // Returns the first book entry whose idx is the button's skillPos minus 1, or null when
        // there is none, e.g. before any book has been loaded.
        for (int i = 0; i < bookskillshowArr.Count; i++)
        {
            if (bookskillshowArr[i].idx == skill.skillPos - 1)
            {
                return bookskillshowArr[i];
            }
        }
        return null;
    }

    #region 更改技能处理
    private void ShowSkillInfo(skillsInfo curdata)
    {
        UIToolTipManager.Instance.ShowPad(true,curdata);
    }



    /// <summary>
    /// 类型 0 普通技能1，书技能2，斗气技能3，神翼技能4，物品技能5,统一返回数组
    /// </summary>
    /// <param name="type"></param>
    public void AddSkill(int skillid, int type = 0,bool isAdd=false)
    {
        // Routes a skill to the button at its template's skillPos. Unknown ids, position 0 and
        // positions above 5 are ignored. Position 4 goes through only while isSetCloak is true,
        // and is then unlocked at once whatever isAdd says.
        SkillTemplate skTemp = SystemManager.database.GetSkill(skillid);
        if (skTemp == null)
            return;

        if (skTemp.skillPos == 0)
        {
            return;
        }
        switch (skTemp.skillPos)
        {
            case 1:
                ChangeSkill(skillbutton1, skTemp.skillID, isAdd);
                break;
            case 2:
                ChangeSkill(skillbutton2, skTemp.skillID, isAdd);
                break;
            case 3:
                ChangeSkill(skillbutton3, skTemp.skillID, isAdd);
                break;
            case 4:
                if (isSetCloak)
                {
                    ChangeSkill(skillbutton4, skTemp.skillID, isAdd);
                    UnlockSkill(skillbutton4);
                    isSetCloak = false;
                }
                break;
            case 5:
                ChangeSkill(skillbutton5, skTemp.skillID, isAdd);
                break;
        }
    }


    /// <summary>
    /// Clears a slot only when it still holds the removed id, then redraws book icons on buttons 1
    /// to 3. Positions 2 and 3 are blanked and relocked; positions 4 and 5 fall back to another
    /// owned skill of the same type when one exists.
    /// </summary>
    public void RemoveSkill(uint skillid)
    {
        SkillTemplate skTemp = SystemManager.database.GetSkill((int)skillid);
        if (skTemp == null)
            return;

        if (skTemp.skillPos == 0)
        {
            return;
        }
        switch (skTemp.skillPos)
        {
            case 1:
                if (skillbutton1.skillId == skillid)
                {
                }
                break;
            case 2:
                if (skillbutton2.skillId == skillid)
                    removesingleSkill(skillbutton2);
                break;
            case 3:
                if (skillbutton3.skillId == skillid)
                    removesingleSkill(skillbutton3);
                break;
            case 4:
                if (skillbutton4.skillId == skillid)
                    removeSpeSkill(skillbutton4);
                break;
            case 5:
                if (skillbutton5.skillId == skillid)
                    removeSpeSkill(skillbutton5);
                break;
        }
        InitialLockBookSkills();
    }

    //只有武技可以enter
    private void removesingleSkill(SkillBtnContainer skillbtn)
    {
        // The icon is blanked and skillId zeroed before LockSkill, so LockSkill's position-3
        // learned check sees 0.
        if (skillbtn.skillicon != null)
        {
            skillbtn.skillicon.spriteName = string.Empty;
        }
        skillbtn.skillId = 0;

        LockSkill(skillbtn);
    }

    private void removeSpeSkill(SkillBtnContainer skillbtn)
    {
        if (PlayerManager.Instance == null)
        {
            skillbtn.skillId = 0;
            LockSkill(skillbtn);
        }

        // Looks up the skill_type of the slot's skill and asks PlayerManager for owned skills of
        // that type: none left hides the icon and relocks the slot; otherwise the first one is
        // placed through AddSkill. Afterwards the change-skill panel is closed when
        // SkillChangeController exists.
        Variant skvariant = LoadConfigManager.svrSkillConfig.get_skill_conf(skillbtn.skillId);
        if (skvariant != null && skvariant.ContainsKey("skill_type"))
        {
            System.Collections.Generic.List<skillsInfo> curslist = PlayerManager.Instance.GetCurrentTypeSkil(skvariant["skill_type"]._uint);
            if (curslist == null || curslist.Count == 0)
            {
                if (skillbtn.skillicon != null)
                {
                    skillbtn.skillicon.enabled = false;
                    skillbtn.skillicon.spriteName =  string.Empty ;
                }


                skillbtn.skillId = 0;
                LockSkill(skillbtn);
            }
            else
            {
                if (skillbtn.skillicon != null)
                {
                    skillbtn.skillicon.spriteName = string.Empty;
                }
                // Zeroing first keeps ChangeSkill from returning early when the replacement has
                // the id the slot already held.
                skillbtn.skillId = 0;
                AddSkill((int)curslist[0].skid);
            }
        }
        if (SkillChangeController.Instance != null)
        {
            SkillChangeController.Instance.CloseChangeSkillPanel();

        }
    }

    /// <summary>
    /// Animates a newly gained skill onto its slot: FlySKillbtn shows the icon at twice size, then
    /// after a timer delay of 1000 shrinks to 0.1 over 1.2 s while moving to the slot over 1.3 s.
    /// When the move ends, it is hidden and reset, the slot gets the skill through ChangeSkill with
    /// isfromadd true, and the quickbar is saved. While another flight runs, the skill is placed at
    /// once with no animation.
    /// </summary>
    public void FlyNewSkill(uint skillid)
    {
        SkillBtnContainer targetBtnContainer = null;
        SkillTemplate skTemp = SystemManager.database.GetSkill((int)skillid);
        if (skTemp == null)
            return;
        if (skTemp.skillPos == 0)
        {
            return;
        }

        switch (skTemp.skillPos)
        {
            case 1:
                targetBtnContainer = skillbutton1;
                break;
            case 2:
                targetBtnContainer = skillbutton2;
                break;
            case 3:
                targetBtnContainer = skillbutton3;
                break;
            case 4:
                targetBtnContainer = skillbutton4;
                break;
            case 5:
                targetBtnContainer = skillbutton5;
                break;
        }

        if (targetBtnContainer == null)
        {
            Debug.LogError("targetBtnContainer is null");
            return;
        }

        if (!FlySKillbtn.isFlying)
        {
            // The target is marked flying so any ChangeSkill on it during the flight returns
            // without effect.
            targetBtnContainer.isFlying = true;
            FlySKillbtn.skillId = (int)skillid;
            FlySKillbtn.isFlying = true;

            InitialSkillBtn(FlySKillbtn, false);
            FlySKillbtn.skillGo.transform.localScale = Vector3.one * 2f;
            FlySKillbtn.skillGo.SetActive(true);


            FrameTimerHeap.AddTimer(1000, 0, () =>
            {
                TweenScale.Begin(FlySKillbtn.skillGo, 1.2f, Vector3.one * 0.1f);
                TweenPosition tweenTest = TweenPosition.Begin(FlySKillbtn.skillGo, 1.3f, targetBtnContainer.skillGo.transform.localPosition);

                // Replacing onFinished with a new list drops any handler left from an earlier
                // tween on this object before the new one is attached.
                tweenTest.onFinished = new System.Collections.Generic.List<EventDelegate>();
                EventDelegate tweenFinished = new EventDelegate(() =>
                {
                    FlySKillbtn.skillGo.SetActive(false);
                    FlySKillbtn.skillGo.transform.localScale = Vector3.one * 2f;
                    FlySKillbtn.skillGo.transform.localPosition = flyInitialPos;
                    FlySKillbtn.isFlying = false;
                    // Both flags are cleared before ChangeSkill because ChangeSkill returns at
                    // once for a flying button.
                    targetBtnContainer.isFlying = false;
                   

                    ChangeSkill(targetBtnContainer, (int)skillid, true);

                    if (PlayerManager.Instance != null)
                    {
                        PlayerManager.Instance.SaveQuickbar();
                    }
                });

                tweenTest.SetOnFinished(tweenFinished);
            });
        }
        else
        {
            ChangeSkill(targetBtnContainer, (int)skillid, true);
        }

    }


    /// <summary>
    /// Puts skillid into a button. A flying button, or one already holding this id, is left alone.
    /// From an add, a Locked button goes to ReadyToUnlock and other states keep theirs; otherwise
    /// the button is unlocked outright. Then the unlock animation is hidden, the id stored and the
    /// icon redrawn.
    /// </summary>
    private void ChangeSkill(SkillBtnContainer skillcontainer,int skillid,bool isfromadd)
    {
        if (skillcontainer.isFlying)
        {
            return;
        }
        if(skillcontainer.skillId==skillid)
        {
            return;
        } 		
		if(skillcontainer.skillicon!=null&&skillcontainer.skillicon.enabled==false)
        {
			skillcontainer.skillicon.enabled=true;
		}

        if (isfromadd)
        {
            switch (skillcontainer.skillbtnState)
            {
                case SKillBtnState.Locked:
                    EnterReadyTolock(skillcontainer);
                    break;
                case SKillBtnState.ReadyToUnlock:
                    break;
                case SKillBtnState.Unlocked:
                    break;
            }

        }
        else
        {
            UnlockSkill(skillcontainer);
        }

        StopSkUnloadAnim(skillcontainer);
        skillcontainer.skillId = skillid;
        InitialSkillBtn(skillcontainer,isfromadd);

        // Slot 4's label held placeholder text while empty, so it is blanked once a skill is
        // placed.
        if(skillcontainer.skillPos==4)
        {
            skillcontainer.locklable.text=string.Empty;
        }
    }


    /// <summary>
    /// Each entry goes through AddSkill, so the same position rules apply and entries at position 0
    /// or above 5 are dropped.
    /// </summary>
    public void SetBookSkillBar(System.Collections.Generic.List<skillsInfo> skills,bool isFromAdd)
    {
        for (int i = 0; i < skills.Count; i++)
        {
            AddSkill((int)skills[i].skid,0,isFromAdd);
        }
    }


    /// <summary>
    /// 设置普通技能
    /// </summary>
    /// <param name="skillid"></param>
    /// <param name="skilllvl"></param>
    public void SetNormalSkil(int skillid, int skilllvl)
    {

        // Button 0 has no lock state: it is shown if hidden, given the id and redrawn; an id of 0
        // or less leaves the icon as it was.
        if (!skillbutton0.skillGo.activeSelf)
        {
            skillbutton0.skillGo.SetActive(true);
        }
        skillbutton0.skillId=skillid;
        InitialSkillBtn(skillbutton0);

    }



	//消耗的时候播放动画
	public void InitialSkUnlockAnim(SkillBtnContainer skillbtn)
    {
        // Restarts the sprite animation from its first frame on every call, so a repeated call
        // replays it rather than resuming it; a button without the animation is ignored.
        if (skillbtn.canunlockAnimation == null)
        {
            return;
        }
        skillbtn.canunlockAnimation.gameObject.SetActive(true);
        UISpriteAnimation curpag = skillbtn.canunlockAnimation.gameObject.GetComponent<UISpriteAnimation>();
        //实例化类，得到帧动画，
        curpag.RebuildSpriteList();//重设，刷新
        curpag.ResetToBeginning();//重置，帧动画播放 index=0

        curpag.Play();
    }

    //不能消耗的时候关闭动画
    public void StopSkUnloadAnim(SkillBtnContainer skillbtn)
    {
        if (skillbtn.canunlockAnimation == null)
        {
            return;
        }
        skillbtn.canunlockAnimation.gameObject.SetActive(false);

    }


    /// <summary>
    /// Moves a button to ReadyToUnlock. At position 3 the lock layer stays up with the kejs text,
    /// the unlock animation and a click that opens the skill panel; other positions first go
    /// through UnlockSkill, whose Unlocked state is then overwritten with ReadyToUnlock.
    /// </summary>
    public void EnterReadyTolock(SkillBtnContainer skill)
    {

        if (skill.skillPos == 3)
        {
            if (skill.locklable != null)
            {
                skill.locklable.text = SystemManager.database.GetLanguagePark("ui_text", "kejs");
                skill.locklable.transform.FindChild("Sprite").gameObject.SetActive(true);
            }


            InitialSkUnlockAnim(skill);
            if (skill.skillLock != null)
            {
                UIEventListener.Get(skill.skillLock).onClick =
                (obj) =>
                {//锁住之后点武技技能栏跳转技能界面
                    if (GUIManager.SkillPanel != null)
                    {
                        GUIManager.SkillPanel.OpenShowPad(true, 2);
                    }

                };
            }
        }
        else
        {
            UnlockSkill(skill);
        }

        skill.skillbtnState = SKillBtnState.ReadyToUnlock;

        skill.lockbg.gameObject.SetActive(true);

        skill.skillicon.transform.localScale = Vector3.one;


    }

    /// <summary>
    /// Hides the lock layer, plays the cooldown-over effect for the slot's position when
    /// SkillCdController exists, and marks the button Unlocked with the icon at normal scale.
    /// </summary>
    private void UnlockSkill(SkillBtnContainer skill)
    {
        if(skill!=null)
            if (skill.skillLock != null && skill.skillLock.activeSelf == true)
                skill.skillLock.SetActive(false);

        if (SkillCdController.Instance != null)
            SkillCdController.Instance.PlayCdOverEff(skill.skillPos);

        if (skill.skillLock.gameObject.activeSelf)
        {
            skill.skillLock.gameObject.SetActive(false);
        }
        skill.skillbtnState = SKillBtnState.Unlocked;
        skill.lockbg.gameObject.SetActive(true);
        skill.skillicon.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Index 0 always counts as unlocked; 1 to 5 compare the button state with Unlocked, so
    /// ReadyToUnlock reads false; any other index gives false.
    /// </summary>
    public bool CheckUnlocked(int index)
    {
        switch (index)
        {
            case 0:
                return true;
            case 1:
                return skillbutton1.skillbtnState == SKillBtnState.Unlocked;
            case 2:
                return skillbutton2.skillbtnState == SKillBtnState.Unlocked;
            case 3:

                return skillbutton3.skillbtnState == SKillBtnState.Unlocked;
            case 4:

                return skillbutton4.skillbtnState == SKillBtnState.Unlocked;
            case 5:
                return skillbutton5.skillbtnState == SKillBtnState.Unlocked;
        }
        return false;
    }


    public void AddAidSkill(skillsInfo skill)
    {
        

    }



    #endregion


    #region 私有技能处理通用方法

    /// <summary>
    /// 重置技能框样式
    /// </summary>
    /// <param name="container"></param>
    private void InitialSkillBtn(SkillBtnContainer container,bool fromAdd=false)
    {
        // Redraws a button from its skillId: clears the sprite, loads the icon, and when fromAdd
        // is true and slot 5 holds a light skill, fires slot 5 at once through OnButton5Down. At
        // level 30 or above, a learned skill in slot 3 sends button 3 back through LockSkill,
        // which marks it Unlocked. An id of 0 or less returns before anything changes.
        if (container.skillId <= 0)
        {
            return;
        }
        container.skillicon.spriteName = string.Empty;


        //图片
        string icon = LoadConfigManager.svrSkillConfig.GetSkillIconName(container.skillId);
        if (string.IsNullOrEmpty(icon))
        {
            Debug.LogError("GetSkillIconName  = " + container.skillId + icon);
            return;
        }
        if (GUIManager.Instance != null)
        {
            GUIManager.Instance._LoadTexture(icon, container.skillicon);
        }

		//添加技能时添加特效
        if (fromAdd)
        {
            if (container.skillPos == 5 && container.skillId > 0 && IsLightSkill(container.skillId))
            {
                OnButton5Down();
            }
        }


        if (PlayerManager.characterInfo.level >= 30)
        {
            if (container.skillPos == 3)
            {
                if (GameDataManager.skillData.isLearnSkill(container.skillId))
                {
                    LockSkill(skillbutton3);
                }
            }
        }
    }

    /// <summary>
    /// Parses the lightSkill common config into lightSkills on the first call, dropping duplicates,
    /// and answers from that cache afterwards; e.g. items 5, 7, 5 give the list 5, 7. Every item
    /// has to parse as an int.
    /// </summary>
    public bool IsLightSkill(int skId)
    {
        if(lightSkills==null)
        {
            lightSkills=new System.Collections.Generic.List<int>();
            string ss = LoadConfigManager.clientGeneralConfig.GetCommonConf("lightSkill")._str;
            string[] ww = ss.split(",");
            foreach (string sd in ww)
            {
                int ka = int.Parse(sd);
                if (!lightSkills.Contains(ka))
                {
                    lightSkills.Add(ka);
                }
            }
        }
        return lightSkills.Contains(skId);
    }

    /// <summary>
    /// Loads the icon of a given skill into a button without changing its skillId or state;
    /// LockSkill and LabelFalse use it to show a placeholder icon on empty slots 4 and 5.
    /// </summary>
    private void SkbtnFourFive(SkillBtnContainer container, int skId)
    {
        //图片
        string icon = LoadConfigManager.svrSkillConfig.GetSkillIconName(skId);
        if (string.IsNullOrEmpty(icon))
        {
            Debug.LogError("GetSkillIconName  = " + container.skillId + icon);
            return;
        }
        if (GUIManager.Instance != null)
        {
            GUIManager.Instance._LoadTexture(icon, container.skillicon);
        }
    }

    #endregion


    #region 界面加载
    /// <summary>
    /// Sets the singleton and binds button events before other components' Start runs;
    /// autoFightSkilList holds buttons 1 to 3 in that order.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        autoFightSkilList = new System.Collections.Generic.List<SkillBtnContainer>();
		autoFightSkilList.Add (skillbutton1);
		autoFightSkilList.Add (skillbutton2);
		autoFightSkilList.Add(skillbutton3);

        InitialSkillBtnsClick();
    }

    /// <summary>
    /// SkillCdController is set up in Start, after all Awake calls, so its Instance is already
    /// assigned when present.
    /// </summary>
    void Start()
    {
        if (SkillCdController.Instance != null)
            SkillCdController.Instance.Initial();
    }

    #endregion

    #region 按钮时间监听方法
    /// <summary>
    /// A release before norSkPressStartTimer counts as a tap and attacks once. Example: pressed at
    /// 10.0 s with a 0.3 tick, a release at 10.2 s attacks, while one at 10.5 s does not because
    /// the repeat timer has already attacked. The repeat timer is stopped either way.
    /// </summary>
    private void OnButton0Up()
    {
        if (norSkPressStartTimer > Time.realtimeSinceStartup)
        {
            NormalAttack();
        }
        if (normalTimerId!=0)
        {
            TimerHeap.DelTimer(normalTimerId);
            normalTimerId = 0;
        }
    }

    /// <summary>
    /// Swipe off button 0: type 1 switches target to remote characters, type 2 to monsters, type 0
    /// does nothing. The hold timer is stopped in every case so a swipe does not keep attacking.
    /// </summary>
    private void OnButton1SwipeOut(int type)
    {
        switch (type)
        {
            case 0: break;
            case 1:
                if (PlayController.Instance != null && PlayController.Instance.IsValid())
                {
                    PlayController.Instance.components.skillmgr.SwitchEnemy(ObjectType.RemoteCharacter);
                }
                break;
            case 2:
                if (PlayController.Instance != null && PlayController.Instance.IsValid())
                {
                    PlayController.Instance.components.skillmgr.SwitchEnemy(ObjectType.Monster);
                }
                break;
        }
        if (normalTimerId != 0)
        {
            TimerHeap.DelTimer(normalTimerId);
            normalTimerId = 0;
        }
    }

    /// <summary>
    /// 增加换目标按钮
    /// </summary>
    public void OnClickSwitchEnemy()
    {
        if (PlayController.Instance != null && PlayController.Instance.IsValid())
        {
            PlayController.Instance.components.skillmgr.SwitchEnemy(ObjectType.RemoteCharacter);
        }
    }


    //0技能按钮
    private float norSkPressStartTimer = 0f;
	private uint normalTimerId = 0;
	/// <summary>
	/// Seconds: both the tap window and the hold repeat interval for button 0, i.e. 300 ms for the
	/// timer at its default.
	/// </summary>
	private float normalSkillUseTick = 0.3f;
    /// <summary>
    /// Records the tap deadline and starts a timer that first fires after normalSkillUseTick and
    /// then repeats at the same interval, so holding button 0 attacks every 0.3 s at the default.
    /// Any earlier timer is deleted first so only one runs.
    /// </summary>
    private void OnButton0Pressed()
    {
        norSkPressStartTimer = Time.realtimeSinceStartup + normalSkillUseTick;

        if (normalTimerId != 0)
        {
            TimerHeap.DelTimer(normalTimerId);
            normalTimerId = 0;
        }
        if (normalTimerId == 0)
        {
            normalTimerId = TimerHeap.AddTimer((uint)(normalSkillUseTick * 1000), (int)(normalSkillUseTick * 1000), () =>
                {
                    NormalAttack();
                });
        }

    }

    /// <summary>
    /// Fires button 0's current skill only while the play controller exists and reports itself
    /// valid.
    /// </summary>
    private void NormalAttack()
    {
        if (PlayController.Instance != null && PlayController.Instance.IsValid())
        {
            PlayController.Instance.components.skillmgr.UseSkill(skillbutton0.skillId, false);
        }
    }


    private void OnButton1Down()
    {
        if (PlayController.Instance != null && PlayController.Instance.IsValid())
        {
            PlayController.Instance.components.skillmgr.UseSkill(skillbutton1.skillId, false);
        }
    }

    private void OnButton2Down()
    {
        if (PlayController.Instance != null && PlayController.Instance.IsValid())
        {
            PlayController.Instance.components.skillmgr.UseSkill(skillbutton2.skillId, false);
        }
    }
    private void OnButton3Down()
    {
        if (PlayController.Instance != null && PlayController.Instance.IsValid())
        {
            PlayController.Instance.components.skillmgr.UseSkill(skillbutton3.skillId, false);
        }

    }

    /// <summary>
    /// When button 4 has a label and skillPiFengStr.Instance reports IsReadyToset, the press goes
    /// to its OnClickPanel instead of casting the slot's skill.
    /// </summary>
    private void OnButton4Down()
    {
        if (skillbutton4.locklable != null && skillPiFengStr.Instance != null && skillPiFengStr.Instance.IsReadyToset)
        {
            skillPiFengStr._instance.OnClickPanel();
        }
        else if (PlayController.Instance != null && PlayController.Instance.IsValid())
        {
            PlayController.Instance.components.skillmgr.UseSkill(skillbutton4.skillId, false);
        }
    }

    /// <summary>
    /// A swipe on button 4 asks PlayerManager to show the UI for the slot skill's skill_type with
    /// slot number 4; a missing config is logged and ignored.
    /// </summary>
    private void OnButton4SwipeOut(int type)
    {
        Variant conf = LoadConfigManager.svrSkillConfig.get_skill_conf(skillbutton4.skillId);
        if (conf == null)
        {
            Debug.LogError("OnButton4SwipeOut skillconfig is numm" + skillbutton4.skillId);
            return;
        }
        if (conf.ContainsKey("skill_type"))
        {
            PlayerManager.Instance._shortcutBtnEventBack("showUI", conf["skill_type"]._uint, 4);
        }

    }

    private void OnButton5Down()
    {
        if (PlayController.Instance != null && PlayController.Instance.IsValid())
        {
            PlayController.Instance.components.skillmgr.UseSkill(skillbutton5.skillId, false);
        }
    }

    /// <summary>
    /// bol5 and num record that slot 5's current skill was reported through SkillFiveLab; LockSkill
    /// then keeps slot 5 showing num's icon, and LabelFalse clears bol5 when none of its skills is
    /// learned.
    /// </summary>
    bool bol5;
    int num;
    /// <summary>
    /// Separate cache of the lightSkill config, filled the same way as lightSkills on the first
    /// matching call.
    /// </summary>
    System.Collections.Generic.List<int> lightSkllsList;
    /// <summary>
    /// When skId is slot 5's current skill, bol5 and num are set; a light skill then shows the bare
    /// icon on slot 5 for 90 seconds through SkillLabelView, while any other skill clears button
    /// 4's label. A skId matching slot 4 clears button 4's label. Ids in neither slot change
    /// nothing.
    /// </summary>
    public void SkillFiveLab(int skId)
    {
        if (skId == skillbutton5.skillId)
        {
            bol5 = true;
            num = skillbutton5.skillId;
            if(lightSkllsList==null)
            {
                lightSkllsList = new System.Collections.Generic.List<int>();
                string ss=LoadConfigManager.clientGeneralConfig.GetCommonConf("lightSkill")._str;
                string[] sw = ss.split(",");
                foreach(string s in sw)
                {
                    int five = System.Convert.ToInt32(s);
                    if (!lightSkllsList.Contains(five))
                    {
                        lightSkllsList.Add(five);
                    }
                }
            }

            if (lightSkllsList.Contains(num))
            {
                SkillLabelView(skillbutton5);
            }
            else
            {
                skillbutton4.locklable.text = string.Empty;
            }

        }
        if (skId == skillbutton4.skillId)
        {

            skillbutton4.locklable.text = string.Empty;
        }
    }

    /// <summary>
    /// Shows the lock layer with its sprite disabled and an empty label, so only the icon at normal
    /// scale is seen, keeps the button in labelF and schedules LabelFalse after 90 seconds; a
    /// second call within that time schedules a second LabelFalse.
    /// </summary>
    private void SkillLabelView(SkillBtnContainer skillbtn)
    {
        if (skillbtn.skillLock != null && skillbtn.locklable != null)
        {
            skillbtn.skillLock.SetActive(true);

            skillbtn.skillLock.GetComponent<UISprite>().enabled = false;
            skillbtn.skillLock.GetComponent<UISprite>().spriteName = string.Empty;
            skillbtn.locklable.enabled = true;
            skillbtn.locklable.text = string.Empty;
            skillbtn.locklable.transform.GetChild(0).gameObject.SetActive(false);
            skillbtn.lockbg.gameObject.SetActive(true);
            skillbtn.skillicon.transform.localScale = Vector3.one;
            labelF = skillbtn;

            Invoke("LabelFalse",90f);
        }

    }

    SkillBtnContainer labelF;

    /// <summary>
    /// After the delay, if any of skills 801, 802 or 803 is learned, the lock layer and label are
    /// hidden; otherwise the button returns to the locked slot-5 look with skill 801's icon and
    /// bol5 is cleared so LockSkill also draws it locked.
    /// </summary>
    private void LabelFalse()
    {
        if (labelF != null)
        {
            if (GameDataManager.skillData.isLearnSkill(801) || GameDataManager.skillData.isLearnSkill(802) || GameDataManager.skillData.isLearnSkill(803))
            {
                labelF.skillLock.SetActive(false);
                labelF.skillLock.GetComponent<UISprite>().enabled = false;
                labelF.skillLock.GetComponent<UISprite>().spriteName = string.Empty;
                labelF.lockbg.gameObject.SetActive(true);
                labelF.skillicon.transform.localScale = Vector3.one;
                labelF.locklable.enabled = false;
                labelF.locklable.text = string.Empty;
            }
            else
            {
                labelF.skillLock.SetActive(true);
                labelF.skillLock.GetComponent<UISprite>().enabled = true;
                labelF.skillLock.GetComponent<UISprite>().spriteName = "lock";
                labelF.locklable.transform.GetChild(0).gameObject.SetActive(true);
                SkbtnFourFive(skillbutton5, 801);
                labelF.locklable.text = SystemManager.database.GetLanguagePark("ui_text", "shouchongzengsong");
                labelF.lockbg.gameObject.SetActive(false);
                labelF.skillicon.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                bol5 = false;
            }


        }
    }

    /// <summary>
    /// A swipe on button 5 asks PlayerManager to show the UI for the slot skill's skill_type with
    /// slot number 5; a missing config or key does nothing.
    /// </summary>
    private void OnButton5SwipeOut(int type)
    {
        Variant temp3 = LoadConfigManager.svrSkillConfig.get_skill_conf(skillbutton5.skillId);
        if (temp3 != null && temp3.ContainsKey("skill_type"))
        {
            PlayerManager.Instance._shortcutBtnEventBack("showUI", (uint)temp3["skill_type"], 5);
        }
    }

    #endregion
    #region 按钮事件初始化
    /// <summary>
    /// 绑定事件
    /// </summary>
    public void InitialSkillBtnsClick()
    {
        // Button 0 uses press, release and swipe to tell taps from holds and to switch targets;
        // buttons 1 to 5 cast on click, and 4 and 5 also open their skill-type UI on swipe.
        skillbutton0.skillbtn.OnBtnPressed.AddListener(OnButton0Pressed);
		skillbutton0.skillbtn.OnBtnUp.AddListener(OnButton0Up);
        skillbutton0.skillbtn.OnSwipeOut.AddListener(OnButton1SwipeOut);

        skillbutton1.skillbtn.OnBtnClick.AddListener(OnButton1Down);
        skillbutton2.skillbtn.OnBtnClick.AddListener(OnButton2Down);
        skillbutton3.skillbtn.OnBtnClick.AddListener(OnButton3Down);
        skillbutton4.skillbtn.OnBtnClick.AddListener(OnButton4Down);
        skillbutton4.skillbtn.OnSwipeOut.AddListener(OnButton4SwipeOut);

        skillbutton5.skillbtn.OnBtnClick.AddListener(OnButton5Down);
        skillbutton5.skillbtn.OnSwipeOut.AddListener(OnButton5SwipeOut);
    }
    #endregion

    #region Destory
    /// <summary>
    /// Clears Instance first so callers going through it get null, then removes each listener added
    /// in InitialSkillBtnsClick with the same method.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;

        skillbutton0.skillbtn.OnBtnPressed.RemoveListener(OnButton0Pressed);
		skillbutton0.skillbtn.OnBtnUp.RemoveListener(OnButton0Up);
        skillbutton0.skillbtn.OnSwipeOut.RemoveListener(OnButton1SwipeOut);

        skillbutton1.skillbtn.OnBtnClick.RemoveListener(OnButton1Down);
        skillbutton2.skillbtn.OnBtnClick.RemoveListener(OnButton2Down);
        skillbutton3.skillbtn.OnBtnClick.RemoveListener(OnButton3Down);
        skillbutton4.skillbtn.OnBtnClick.RemoveListener(OnButton4Down);
        skillbutton4.skillbtn.OnSwipeOut.RemoveListener(OnButton4SwipeOut);

        skillbutton5.skillbtn.OnBtnClick.RemoveListener(OnButton5Down);
        skillbutton5.skillbtn.OnSwipeOut.RemoveListener(OnButton5SwipeOut);
    }
    #endregion
}
