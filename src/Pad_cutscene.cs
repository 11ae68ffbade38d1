/*
 * Drives the guidance layer shown during scripted in-game sequences. It places a frame, arrow and
 * dialog bubble over a target widget, and reveals skill buttons one step at a time while recording
 * which guided button was pressed. It also shows short tip images that hide themselves on a timer,
 * types out NPC dialog and ending art, and runs a server-time countdown that leaves the level when
 * it expires. A guided step is shown by ShowSkillTutorial or ShowTutorial, checked with
 * isSkillClicked, and hidden by SetThisGuildOver. ResetCutScenePad clears every guide element and
 * hides the pad through the inherited ShowPad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Welrovo.GameData;
using Welrovo.Util;
using Welrovo.Game;

/// <summary>
/// Selects how ShowTutorial lays out a guide: joy shows the joystick hint and hides the arrow and
/// frame, skill keeps the arrow and frame already placed by SetSkillGuid, and move puts the dialog
/// bubble at its default spot.
/// </summary>
public enum CutsTutType
{
    joy,
    skill,
    move
}

/// <summary>
/// Holds the serialized references to every guide element; most public methods switch a subset of
/// them on or off and then call ShowPad(true), which is not defined here and so comes from the base
/// class chain.
/// </summary>
public class Pad_cutscene : PadBase
{
    public UISprite SelectFrame;
    public Transform Arrow;
    public UIWidget WidgetCollider;

    //引导时 按钮遮罩
    private bool[] skillclicked = new bool[6];
    /// <summary>
    /// Index of the skill step being guided, 0 to 4; ShowSkillTutorial sets it and clears that slot
    /// of the six click flags so an earlier press is not counted for the new step.
    /// </summary>
    private int skillidex = 0;
    /// <summary>
    /// Sprites revealed one after another by EndWordsTyping through fillAmount; ShowEnd(false) sets
    /// each back to 0 so the next showing starts blank.
    /// </summary>
    public List<UISprite> endwordslist = new List<UISprite>();
    //大招
    public GameObject bigskillicon;
    //小招
    public GameObject smallskillicon;

    //经验秘籍
    public GameObject threeBooks;
    /// <summary>
    /// Set by OnClickExpBooks and never cleared in this class, so it stays true once the book step
    /// has run.
    /// </summary>
    public bool ExpSkillBtnClicked;

    //力破
    public GameObject forcekilltipgo;
    public TextureManager KillTipSrprite;
    /// <summary>
    /// Handle of the pending auto-hide for the force tip, 0 when none; ShowForceKillTip deletes an
    /// existing one first so repeated calls restart the two-second window instead of letting an
    /// older timer hide the new tip early.
    /// </summary>
    uint hideforceTimer = 0;
    //破防
    public GameObject pfkilltipgo;
    public UISprite pfKillTipSrprite;
    /// <summary>
    /// Same restartable-timer handle as hideforceTimer, for the breakthrough tip.
    /// </summary>
    uint hidepfTimer = 0;

    //秘术
    public GameObject mpskilltip;
    public UISprite mpKillTipSrprite;
    /// <summary>
    /// Same restartable-timer handle as hideforceTimer, for the door tip.
    /// </summary>
    uint hidempTimer = 0;

    //技能图标引导
    public GameObject skillTip;

    //钛坦大招图标引导
    public GameObject killTaiTanBg;
    public UISprite killTaiTanGuiWords;

    //文字引导（如拿遗物，尽快离开等提示）
    public UILabel uiLabelGuid;


    //战神模式开启图标及已开启钛坦提示
    public GameObject taitanBtn_Skill;
    public UISprite skillIcon;
    public UILabel guidStr;
    public GameObject skillGuidWords;
    /// <summary>
    /// True after the player pressed the guided mode button; LeaveLevel reads it to decide whether
    /// the mode must be switched back off, and CloseTaitanCloth clears it.
    /// </summary>
    public bool isClickTaiTanGuidSkillButton = false;
    /// <summary>
    /// Tweens fetched from skillIcon in ShowTaiTanSkillGuid; OnClickTaiTanBtn_Skill rewinds them,
    /// so it needs ShowTaiTanSkillGuid to have run first.
    /// </summary>
    private TweenScale ts;
    private TweenPosition tp;

    // 展示击杀牌   战力统计 击杀对象提示等
    public GameObject killPfObj;
    public UILabel killPfname;

    public UITexture scenenametexture;

    public GameObject endtexture;
    public UITexture endt;

    /// <summary>
    /// Reused by both typing coroutines: EndWordsTyping keeps the current position in endwordslist
    /// here, NpcWordTyping the length of the text shown so far.
    /// </summary>
    int index;
    UISprite currentUISprite;
    int totalcount = 0;
    int currentWordIndex = 0;

    /// <summary>
    /// Reveal rate for both typing effects; one step happens after more than 1/charPerSecond
    /// seconds, e.g. 3 gives about 0.33 s per step. A value of 0 makes the float gap infinite, so
    /// no step would ever happen.
    /// </summary>
    public int charPerSecond = 3;
    float currenttime;

    public UILabel showwords;
    //箭头引导
    public UISprite guidSprite;
    public GameObject guidgo;
    public GameObject joyStickIcon;
    public GameObject guiderParent;
    public Transform guidWidgt;

    /// <summary>
    /// 倒计时
    /// </summary>
    private bool clockEnable;
    public GameObject clock;
    public UILabel timeRemain;
    public UILabel timeRemain2;
    /// <summary>
    /// Compared with the current server time every frame in onComptProcess; StartClock sets it from
    /// cur_server_tm, taken as milliseconds and divided by 1000.
    /// </summary>
    public double _endTm;//结束时间，秒为单位
    public GameObject LevaBtn;
    public GameObject exitBtn;

    //目标按钮引导
    public GameObject changeTargetBtnGuid;

    /// <summary>
    /// TimerHeap handle for the end callback of ShowHeadSpeak; 0 when none is pending.
    /// </summary>
    uint endHeadtalkTimer;
    //npc架势
    public Transform NpcModelPanelTrs;
    public GuiModelBag npcModelBag;
    public UILabel NpcName;
    public GameObject LeftFrame;
    public UILabel LeftWord;
    public GameObject RightFrame;
    public UILabel RightWord;

    public GameObject skip;
    /// <summary>
    /// TimerHeap handle for the end of ShowGuildTalk; EndGuilNpcTalk deletes it when it is
    /// non-zero.
    /// </summary>
    uint endGuidTimer;

    /// <summary>
    /// Target label and full text for NpcWordTyping, set by TypeWordStart before the coroutine is
    /// restarted; isRuning is the loop flag that coroutine checks.
    /// </summary>
    UILabel tempLabel;
    string tempWords;
    int npcwordsindex;
    bool isRuning;

    /// <summary>
    /// Overridden with an empty body and no base call, so the base class Start logic does not run
    /// for this pad.
    /// </summary>
    protected override void Start()
    {

    }

    

    /// <summary>
    /// 显示技能按钮
    /// </summary>
    public void ShowAllSkillBtn()
    {
        // Activates each of the six skill buttons that is currently inactive, plus the target
        // switch button when one exists; buttons already active are left untouched.
        if (PlayerSkillUseController.Instance.skillbutton0.skillGo.activeSelf == false)
        {
            PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
        }
        if (PlayerSkillUseController.Instance.skillbutton1.skillGo.activeSelf == false)
        {
            PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(true);
        }
        if (PlayerSkillUseController.Instance.skillbutton2.skillGo.activeSelf == false)
        {
            PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(true);
        }
        if (PlayerSkillUseController.Instance.skillbutton3.skillGo.activeSelf == false)
        {
            PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(true);
        }
        if (PlayerSkillUseController.Instance.skillbutton4.skillGo.activeSelf == false)
        {
            PlayerSkillUseController.Instance.skillbutton4.skillGo.SetActive(true);
        }
        if (PlayerSkillUseController.Instance.skillbutton5.skillGo.activeSelf == false)
        {
            PlayerSkillUseController.Instance.skillbutton5.skillGo.SetActive(true);
        }
        if(PlayerSkillUseController.Instance.switchTargetBtn != null)
        {
            PlayerSkillUseController.Instance.switchTargetBtn.SetActive(true);
        }
    }

    /// <summary>
    /// 重置技能按钮
    /// </summary>
    public void ResetSkillBtn()
    {
        // Shows every button, then passes buttons 1 to 5 to LockSkill; button 0 is the only one
        // not passed.
        ShowAllSkillBtn();
        if (PlayerSkillUseController.Instance.switchTargetBtn != null)
        {
            PlayerSkillUseController.Instance.switchTargetBtn.SetActive(true);
        }
        PlayerSkillUseController.Instance.LockSkill(PlayerSkillUseController.Instance.skillbutton1);
        PlayerSkillUseController.Instance.LockSkill(PlayerSkillUseController.Instance.skillbutton2);
        PlayerSkillUseController.Instance.LockSkill(PlayerSkillUseController.Instance.skillbutton3);
        PlayerSkillUseController.Instance.LockSkill(PlayerSkillUseController.Instance.skillbutton4);
        PlayerSkillUseController.Instance.LockSkill(PlayerSkillUseController.Instance.skillbutton5);
    }

    public void CloseAllSkillBtn(bool includeNormal)
    {
        // Buttons 1 to 5 and the switch button are always hidden; button 0 is hidden only when
        // includeNormal is true.
        if (includeNormal == true)
        {
            PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(false);
        }
        if (PlayerSkillUseController.Instance.switchTargetBtn != null)
        {
            PlayerSkillUseController.Instance.switchTargetBtn.SetActive(false);
        }
        PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(false);
        PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(false);
        PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(false);
        PlayerSkillUseController.Instance.skillbutton4.skillGo.SetActive(false);
        PlayerSkillUseController.Instance.skillbutton5.skillGo.SetActive(false);
    }

    public void ShowSkillTutorial(int step, int skillindex, string tips)
    {
        // Sets up one guided skill press. The chosen case changes which buttons are visible,
        // subscribes a handler that records the press in skillclicked, and aims the guide at the
        // button; afterwards the pad and the tutorial text for tips are shown. An index outside 0
        // to 4 changes no buttons but still shows the text.
        switch (skillindex)
        {
            // Button 0 is added to whatever is already visible.
            case 0:
                PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton0.skillbtn.OnBtnPressed.AddListener(new UnityEngine.Events.UnityAction(OnButton0Click));
                skillidex = 0;
                skillclicked[skillidex] = false;
                SetSkillGuid(skillidex, PlayerSkillUseController.Instance.skillbutton0.skillGo.transform);
                break;
            // Buttons 2 and 3 are hidden so only 0 and 1 show.
            case 1:
                PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton1.skillbtn.OnBtnPressed.AddListener(new UnityEngine.Events.UnityAction(OnButton1Down));
                skillidex = 1;
                skillclicked[skillidex] = false;
                SetSkillGuid(skillidex, PlayerSkillUseController.Instance.skillbutton1.skillGo.transform);
                break;
            // Buttons 0 to 2 show and button 3 is hidden.
            case 2:
                PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton2.skillbtn.OnBtnPressed.AddListener(new UnityEngine.Events.UnityAction(OnButton2Down));
                skillidex = 2;
                skillclicked[skillidex] = false;
                SetSkillGuid(skillidex, PlayerSkillUseController.Instance.skillbutton2.skillGo.transform);
                break;
            // Button 3 alone is shown; its handler OnButton3Down restores buttons 0 to 2 after the
            // press.
            case 3:
                PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(true);
                PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton3.skillbtn.OnBtnPressed.AddListener(new UnityEngine.Events.UnityAction(OnButton3Down));
                skillidex = 3;
                skillclicked[skillidex] = false;
                SetSkillGuid(skillidex, PlayerSkillUseController.Instance.skillbutton3.skillGo.transform);
                break;
            // Hides buttons 0 to 3 and instead adds a tooltip entry with the icon and name of the
            // skill configured for the character's carr. Pressing it uses skill 1500 when
            // PlayController is valid, sets flag 4 and shows buttons 0 to 3 again. The arrow and
            // frame are then aimed at the tooltip object.
            case 4:
                PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(false);
                PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(false);
                int skillId = LoadConfigManager.clientGeneralConfig.GetCurCarrAngerySkill(PlayerManager.characterInfo.carr);
                string skillName = SystemManager.database.GetLanguagePark("skillName", skillId.ToString());
                string iconName = LoadConfigManager.svrSkillConfig.GetSkillIconName(skillId);
                var go = UIToolTipManager.Instance.ToolSkillUseTip.AddSkillUseTip(iconName, skillName, () =>
                {
                    if (PlayController.Instance != null && PlayController.Instance.IsValid() == true)
                    {
                        PlayController.Instance.components.skillmgr.UseSpecificSkill(1500);
                    }
                    skillclicked[4] = true;
                    PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(true);
                    PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(true);
                    PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(true);
                    PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
                });
                skillidex = 4;
                skillclicked[skillidex] = false;
                SetSkillGuid(skillidex, go.transform);
                break;

        }
        ShowPad(true);
        ShowTutorial(CutsTutType.skill, tips);

    }

    public void SetSkillGuid(int skillindex, Transform trans)
    {
        // A null trans only logs an error, so none of the three guide elements move.
        if (trans == null)
        {
            UnityEngine.Debug.LogError("SetSkillGuid trans is null ");
            return;
        }
        // Aims the bubble, the highlight icon, and the frame, collider and arrow at trans.
        // Direction 7 puts the arrow left of the target, rotated 270 degrees.
        SetGuidGoPos(trans);
        SetSkillIconPos(skillindex, trans);
        SetFrameColliderPosition(7, trans);
    }

    private void SetSkillIconPos(int skillpos, Transform trans)
    {
        // Index 0 uses the big highlight, and every other index except 4 uses the small one. Index
        // 4 leaves both icons untouched, and in ShowSkillTutorial that index targets the tooltip
        // object.
        if (skillpos == 0)
        {
            bigskillicon.transform.position = trans.position;
            smallskillicon.SetActive(false);
            bigskillicon.SetActive(true);
        }
        else if (skillpos != 4)
        {
            smallskillicon.transform.position = trans.position;
            bigskillicon.SetActive(false);
            smallskillicon.SetActive(true);
        }
    }

    void OnButton0Click()
    {
        // Records the guided press of button 0 for isSkillClicked to pick up.
        skillclicked[0] = true;
        PlayerSkillUseController.Instance.skillbutton0.skillbtn.OnBtnClick.RemoveListener(new UnityEngine.Events.UnityAction(OnButton0Click));
    }

    void OnButton1Down()
    {
        // Records the press of button 1 and makes sure button 0 is visible.
        PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
        skillclicked[1] = true;
        PlayerSkillUseController.Instance.skillbutton1.skillbtn.OnBtnClick.RemoveListener(new UnityEngine.Events.UnityAction(OnButton1Down));
    }

    void OnButton2Down()
    {
        // Records the press of button 2 and shows buttons 0, 1 and 3, bringing back button 3,
        // which case 2 of ShowSkillTutorial hid.
        skillclicked[2] = true;
        PlayerSkillUseController.Instance.skillbutton3.skillGo.SetActive(true);
        PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(true);
        PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
        PlayerSkillUseController.Instance.skillbutton2.skillbtn.OnBtnClick.RemoveListener(new UnityEngine.Events.UnityAction(OnButton2Down));
    }

    void OnButton3Down()
    {
        // Records the press of button 3 and shows buttons 0 to 2, which case 3 hid.
        skillclicked[3] = true;
        PlayerSkillUseController.Instance.skillbutton2.skillGo.SetActive(true);
        PlayerSkillUseController.Instance.skillbutton1.skillGo.SetActive(true);
        PlayerSkillUseController.Instance.skillbutton0.skillGo.SetActive(true);
        PlayerSkillUseController.Instance.skillbutton3.skillbtn.OnBtnClick.RemoveListener(new UnityEngine.Events.UnityAction(OnButton3Down));
    }

    public bool isSkillClicked(int index)
    {
        // Read-and-clear check: returns true once per recorded press and resets the flag, so a
        // second call without a new press returns false. index must be 0 to 5, or the array access
        // throws.
        bool isclicked = false;
        if (skillclicked[index] == true)
        {
            isclicked = true;
            skillclicked[index] = false;
        }
        return isclicked;
    }

    //显示经验书选择
    public void ShowBooks()
    {
        // Hides the joystick, arrow, frame, skill highlights and bubble. It then calls
        // OnClickExpBooks, which hides threeBooks and shows every skill button, and finally shows
        // the pad.
        if (joyStickIcon.activeSelf == true)
        {
            joyStickIcon.SetActive(false);
        }
        if (Arrow.gameObject.activeSelf == true)
        {
            Arrow.gameObject.SetActive(false);
        }
        if (SelectFrame.gameObject.activeSelf == true)
        {
            SelectFrame.gameObject.SetActive(false);
        }
        if (bigskillicon.activeSelf == true)
        {
            bigskillicon.SetActive(false);
        }
        if (smallskillicon.activeSelf == true)
        {
            smallskillicon.SetActive(false);
        }
        if (guidgo.activeSelf == true)
        {
            guidgo.SetActive(false);
        }
        OnClickExpBooks();
        ShowPad(true);
    }

    //隐藏书 并提示使用技能大招
    public void OnClickExpBooks()
    {
        // Hides the books, shows all skill buttons and sets ExpSkillBtnClicked for any code that
        // polls it.
        threeBooks.SetActive(false);
        ShowAllSkillBtn();
        ExpSkillBtnClicked = true;
    }


    /// <summary>
    /// 显示杀人之力
    /// </summary>
    /// <param name="index"></param>
    public void ShowForceKillTip(string index)
    {
        // Loads the texture named "kill" plus index, e.g. index "3" loads "kill3", shows the tip
        // and restarts a two-second FrameTimerHeap timer that hides it.
        string SpriteName = string.Format("{0}{1}", "kill", index);
        forcekilltipgo.SetActive(true);
        KillTipSrprite.LoadTextureNow(SpriteName);
        ShowPad(true);
        if (hideforceTimer != 0)
        {
            FrameTimerHeap.DelTimer(hideforceTimer);
        }
        hideforceTimer = FrameTimerHeap.AddTimer(2 * 1000, 0, () =>
        {
            // The handle is zeroed when the timer fires, so a later call does not try to delete a
            // timer that has already run.
            hideforceTimer = 0;
            if (forcekilltipgo.activeSelf == true)
            {
                forcekilltipgo.SetActive(false);
            }
         });
    }

    /// <summary>
    /// 显示破防类型
    /// </summary>
    /// <param name="index"></param>
    public void ShowPfKillTip(string index)
    {
        // Same pattern as ShowForceKillTip but with an atlas sprite named "pfkill" plus index,
        // resized to its native size by MakePixelPerfect; ShowbwlKillTip passes "8", giving
        // "pfkill8".
        string SpriteName = string.Format("{0}{1}", "pfkill", index);
        pfkilltipgo.SetActive(true);
        pfKillTipSrprite.spriteName = SpriteName;
        pfKillTipSrprite.MakePixelPerfect();
        ShowPad(true);
        if (hidepfTimer != 0)
        {
            FrameTimerHeap.DelTimer(hidepfTimer);
        }
        hidepfTimer = FrameTimerHeap.AddTimer(2 * 1000, 0, () =>
        {
            hidepfTimer = 0;
            if (pfkilltipgo.activeSelf == true)
            {
                pfkilltipgo.SetActive(false);
            }
        });
    }

    //展示秘术提示
    public void ShowmpKillTip(string index)
    {
        // Uses the sprite "door" plus index, e.g. "door2", without resizing, and hides it after
        // two seconds with the same restartable timer.
        string SpriteName = string.Format("{0}{1}", "door", index);
        mpskilltip.SetActive(true);
        mpKillTipSrprite.spriteName = SpriteName;
        ShowPad(true);
        if (hidempTimer != 0)
        {
            FrameTimerHeap.DelTimer(hidempTimer);
        }
        hidempTimer = FrameTimerHeap.AddTimer(2 * 1000, 0, () =>
        {
            hidempTimer = 0;
            if (mpskilltip.activeSelf == true)
            {
                mpskilltip.SetActive(false);
            }
        });
    }

    //技能图标引导
    public void ShowSKilltip()
    {
        // Shows skillTip and hides it two seconds later. Unlike the tips above, the timer handle
        // is not stored, so nothing cancels or restarts it, and each call adds its own hide timer.
        if (skillTip != null)
        {
            skillTip.SetActive(true);
        }
        FrameTimerHeap.AddTimer(2 * 1000, 0, () =>
        {
            if (skillTip.activeSelf == true)
            {
                skillTip.SetActive(false);
            }
        });
    }

    //展示钛坦大招引导图片
    public void ShowKillTaiTanGuidWords(string SpritName)
    {
        // Sets the sprite and shows the panel only when both references and the name are non-null;
        // the three-second hide timer is scheduled either way.
        if (killTaiTanBg != null && SpritName != null && killTaiTanGuiWords != null)
        {
            killTaiTanGuiWords.spriteName = SpritName;
            killTaiTanBg.SetActive(true);
        }

        FrameTimerHeap.AddTimer(3 * 1000, 0, () =>
        {
            if (killTaiTanBg.activeSelf == true)
            {
                killTaiTanBg.SetActive(false);
            }
        });
    }

    //展示UiLabel文字图片
    public void ShowUiLabelGuid(string tip)
    {
        // Shows tip on uiLabelGuid when both exist, then schedules a two-second hide regardless.
        if (uiLabelGuid != null && tip != null)
        {
            uiLabelGuid.text = tip;
            uiLabelGuid.gameObject.SetActive(true);
        }

        FrameTimerHeap.AddTimer(2 * 1000, 0, () =>
        {
            if (uiLabelGuid.gameObject.activeSelf == true)
            {
                uiLabelGuid.gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// 展示战气TaiTan图标引导图片
    /// </summary>
    /// <param name="tip"></param>
    public void ShowTaiTanSkillGuid(string tip)
    {
        // Runs only when all four references and tip exist. It sets the text, looks up the skill
        // id for the character's noblv and carr, and loads that skill's icon into skillIcon. It
        // then shows the button with the guide words hidden, and the words appear one second later
        // via FrameTimerHeap.
        if (taitanBtn_Skill != null && tip != null && guidStr != null && skillGuidWords != null)
        {
            guidStr.text = tip;
            uint skillId = LoadConfigManager.svrGeneralConfig.GetNobilityRageByPinfo((uint)PlayerManager.characterInfo.noblv, (uint)PlayerManager.characterInfo.carr);
            string SkillIconName = LoadConfigManager.svrSkillConfig.GetSkillIconName((int)skillId);
            if (GUIManager.Instance != null)
            {
                GUIManager.Instance._LoadTexture(SkillIconName, skillIcon);
            }

            taitanBtn_Skill.SetActive(true);
            skillGuidWords.SetActive(false);
            // Caches the icon's tweens for OnClickTaiTanBtn_Skill. They are replayed only when at
            // least one is disabled, so a call while both are running does not restart them.
            ts = skillIcon.gameObject.GetComponent<TweenScale>();
            tp = skillIcon.gameObject.GetComponent<TweenPosition>();
            if (ts.enabled == false || tp.enabled == false)
            {
                ts.enabled = true;
                tp.enabled = true;
                ts.Play();
                tp.Play();
            }

            FrameTimerHeap.AddTimer(1 * 1000, 0, () =>
            {
                skillGuidWords.SetActive(true);
            });
        }
    }
    /// <summary>
    /// 点击开启战神模式图标
    /// </summary>
    public void OnClickTaiTanBtn_Skill()
    {
        if (taitanBtn_Skill != null)
        {
            // Picks the mode skill id from carr: 1 to 4 map to 411, 421, 431 and 441, and any
            // other value keeps 411. The player is switched into the mode with it, the icon tweens
            // are rewound and the button hidden; ts and tp must already be set.
            uint skillId = 411;
            switch (PlayerManager.characterInfo.carr)
            {
                case 1:
                    skillId = 411;
                    break;
                case 2:
                    skillId = 421;
                    break;
                case 3:
                    skillId = 431;
                    break;
                case 4:
                    skillId = 441;
                    break;
            }

            // true switches the mode on; CloseTaitanCloth passes false with the same id.
            PlayerManager.Instance.ChangeTaitanMode(PlayerManager.characterInfo.iid, skillId, true, 4);
            ts.ResetToBeginning();
            tp.ResetToBeginning();
            taitanBtn_Skill.SetActive(false);
            isClickTaiTanGuidSkillButton = true;
        }
    }
    /// <summary>
    /// 关闭钛坦衣服
    /// </summary>
    public void CloseTaitanCloth()
    {
        // Uses the same carr-to-id table as OnClickTaiTanBtn_Skill. It switches the mode off only
        // when the skill pad reports that mode as active, but clears the click flag either way.
        uint skillId = 411;
        switch (PlayerManager.characterInfo.carr)
        {
            case 1:
                skillId = 411;
                break;
            case 2:
                skillId = 421;
                break;
            case 3:
                skillId = 431;
                break;
            case 4:
                skillId = 441;
                break;
        }
        if (PlayerSkillUseController.Instance != null && PlayerSkillUseController.Instance.IsCurSkillPadTaitanMode == true)
        {
            PlayerManager.Instance.ChangeTaitanMode(PlayerManager.characterInfo.iid, skillId, false, 4);
        }
        isClickTaiTanGuidSkillButton = false;
    }

    /// <summary>
    /// 展示谁杀了boss
    /// </summary>
    public void showKillNameTip(int index)
    {
        // Builds the text from the player name, the "cutscene1" text, the text for "cutscene_job"
        // followed by index, and the "cutscene2" text, all from the "lan_panel" section. For
        // example, index 2 reads key "cutscene_job2".
        string str = PlayerManager.characterInfo.name + SystemManager.database.GetLanguagePark("lan_panel", "cutscene1")
                    + SystemManager.database.GetLanguagePark("lan_panel", "cutscene_job" + index) + SystemManager.database.GetLanguagePark("lan_panel", "cutscene2");
        killPfname.text = str;
        killPfObj.SetActive(true);
        // Invoke finds the hide method by its string name after four seconds, so renaming
        // hideShowkillTip would make this call do nothing.
        Invoke("hideShowkillTip", 4);
    }

    public void hideShowkillTip()
    {
        // Called only through Invoke by name from showKillNameTip; keep its name in step with that
        // string.
        killPfObj.SetActive(false);
    }

    /// <summary>
    /// 展示博王令提示 和破防提示用的 "（已破防解侍卫封印-优先伤）"
    /// </summary>
    public void ShowbwlKillTip()
    {
        ShowPfKillTip("8");
    }

    /// <summary>
    /// 展示场景名称
    /// </summary>
    /// <param name="show"></param>
    /// <param name="texturename"></param>
    public void ShowSceneName(bool show, string texturename)
    {
        // The texture is applied, and the pad shown, in the callback SetSceneNameTexture rather
        // than here. Hiding unloads the asset by the same name and hides the texture, but leaves
        // the pad as it is.
        if (show == true)
        {
            LuaHelper.LoadTexture(texturename, SetSceneNameTexture);
        }
        else
        {
            LuaHelper.UnloadObject(texturename, false);
            scenenametexture.gameObject.SetActive(false);
        }
    }

    void SetSceneNameTexture(Texture2D txt)
    {
        // A null texture is ignored, leaving the scene name hidden.
        if (txt != null)
        {
            scenenametexture.mainTexture = txt;
            scenenametexture.MakePixelPerfect();
            scenenametexture.gameObject.SetActive(true);
            ShowPad(true);
        }
    }

    /// <summary>
    ///  可详细展示德王轮回结束后的结算页面
    /// </summary>
    /// <param name="show"></param>
    /// <param name="endname">图片名字</param>
    public void ShowEnd(bool show, string endname)
    {
        // Showing loads the end image, and its callback starts the typing reveal; hiding unloads
        // it, hides the panel, empties every word sprite and hides the pad.
        if (show == true)
        {
            LuaHelper.LoadTexture(endname, SetEndTexure);
        }
        else
        {
            LuaHelper.UnloadObject(endname, false);
            endtexture.SetActive(false);
            for (int i = 0; i < endwordslist.Count; i++)
            {
                endwordslist[i].fillAmount = 0;
            }
            ShowPad(false);
        }
    }

    void SetEndTexure(Texture2D txt)
    {
        // Shows the end panel, hides the guide bubble, shows the pad and starts the word reveal.
        endt.mainTexture = txt;
        endtexture.SetActive(true);
        guidgo.gameObject.SetActive(false);
        ShowPad(true);
        EndTypeWordStart();
    }

    void EndTypeWordStart()
    {
        index = 0;
        // Started and stopped by its string name, which Unity requires for StopCoroutine(string)
        // to find it; a second call restarts the reveal from the first sprite.
        StopCoroutine("EndWordsTyping");
        StartCoroutine("EndWordsTyping");
    }

    private IEnumerator EndWordsTyping()
    {
        // Reveals each sprite in order by raising fillAmount in steps. For example, a height of
        // 200 gives 4 steps, filling 0, 0.25, 0.5, 0.75 and 1 (five updates, since the inner loop
        // runs while the counter is at most totalcount). One extra gap then passes before the next
        // sprite.
        if (endwordslist.Count <= 0)
            yield break;
        index = 0;
        float gap = 1f / charPerSecond;
        while (index < endwordslist.Count)
        {
            currentUISprite = endwordslist[index];
            // Step count is the height divided by 50, rounded to nearest; a height under 25 rounds
            // to 0 steps, which makes the first fill 0/0, a NaN in float arithmetic.
            totalcount = (int)(currentUISprite.height / 50f + 0.5f);
            currentWordIndex = 0;
            currenttime = Time.time;
            while (currentWordIndex <= totalcount)
            {
                // Polled every frame instead of waiting, so each step lands on the first frame
                // after more than gap seconds has passed.
                if (Time.time - currenttime > gap)
                {
                    currenttime = Time.time;
                    currentUISprite.fillAmount = currentWordIndex * 1.0f / totalcount;
                    currentWordIndex += 1;
                }

                yield return null;
            }
            index += 1;
            yield return new WaitForSeconds(gap);
        }
    }

    /// <summary>
    /// 场景引导
    /// </summary>
    /// <param name="type"></param>
    /// <param name="tip"></param>
    public void ShowTutorial(CutsTutType type, string tip)
    {
        // An empty key returns before anything changes. Otherwise the text from the "cutscene"
        // section is shown even when it comes back empty, with an error logged, and the bubble and
        // pad are shown.
        if (string.IsNullOrEmpty(tip))
        {
            return;
        }
        string words = SystemManager.database.GetLanguagePark("cutscene", tip);

        if (string.IsNullOrEmpty(words))
        {
            Debug.LogError("ShowTutorial tips ++" + words);
        }

        showwords.text = words;

        switch (type)
        {
            case CutsTutType.joy:
                Arrow.gameObject.SetActive(false);
                SelectFrame.gameObject.SetActive(false);
                joyStickIcon.SetActive(true);
                // Assigning onPress replaces any earlier handler, so repeated calls do not stack;
                // OnjoyPress hides the icon on the first press.
                UIEventListener.Get(joyStickIcon).onPress = OnjoyPress;
                break;
            case CutsTutType.skill:
                // Leaves the arrow and frame where SetSkillGuid put them.
                break;
            case CutsTutType.move:
                // null keeps the default point (470, 30), which always takes the right-hand
                // layout.
                SetGuidGoPos(null);
                break;
        }
        guidgo.SetActive(true);
        ShowPad(true);
    }

    public void CloseGuidGo()
    {
        guidgo.SetActive(false);
    }

    /// <summary>
    /// 设置 对话框位置  在游戏角色左方或者右方
    /// </summary>
    private void SetGuidGoPos(Transform target)
    {
        // Moves the helper widget onto the target to read its position in local space. A negative
        // x leaves the sprite unflipped, sets guiderParent to x 270 and puts the bubble 310 to the
        // right. Otherwise the sprite is mirrored, guiderParent goes to -270 and the bubble 310 to
        // the left. The default (470, 30) puts the bubble at (160, 160).
        Vector3 pos = new Vector3(470, 30, 0);
        Vector3 panepos = guiderParent.transform.localPosition;
        if (target != null)
        {
            guidWidgt.position = target.position;
            pos = guidWidgt.localPosition;
        }

        if (pos.x < 0)
        {
            guidSprite.flip = UIBasicSprite.Flip.Nothing;
            guiderParent.transform.localPosition = new Vector3(270, panepos.y, panepos.z);
            guidgo.transform.localPosition = new Vector3(pos.x + 70 + 240, pos.y + 130, guidgo.transform.localPosition.z);
        }
        else
        {
            guidSprite.flip = UIBasicSprite.Flip.Horizontally;
            guiderParent.transform.localPosition = new Vector3(-270, panepos.y, panepos.z);
            guidgo.transform.localPosition = new Vector3(pos.x - 310, pos.y + 130, guidgo.transform.localPosition.z);
        }
    }

    void OnjoyPress(GameObject go, bool ispress)
    {
        // Only the press-down hides the icon; release is ignored.
        if (ispress)
        {
            joyStickIcon.SetActive(false);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    public void DoGuildNow()
    {
        ShowPad(true);
    }

    private Vector3 GetEulerAnglesByType(int dir)
    {
        // Maps directions 1 to 8 to 45-degree steps around z: 1 gives 0, 3 gives 90, 7 gives 270.
        return new Vector3(0, 0, (dir - 1) * 45);

    }

    /// <summary>
    /// 设置 ArrowDir 箭头方向
    /// SelectFrame 框住选择范围的边界
    /// GoalTrs 需要包含的引导目标 transform
    /// </summary>
    /// <param name="ArrowDir"></param>
    /// <param name="GoalTrs"></param>
    private void SetFrameColliderPosition(int ArrowDir, Transform GoalTrs)
    {
        // Measures the target's widget bounds and centers the frame (padded 20) and the click
        // collider (padded 40) on them. The arrow goes 60 units beyond the bounds edge and is
        // rotated to match: 1 is below, 3 right, 5 above, 7 left, and even numbers are the
        // diagonals between. Any other value leaves both offsets 0.
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(GoalTrs);
        // height holds the x extent and width the y extent, so horizontal offsets use height and
        // vertical ones width; bounds 100 across with direction 7 give offsetx = -100/2 - 60 =
        // -110.
        float height = bounds.max.x - bounds.min.x;
        float width = bounds.max.y - bounds.min.y;
        float offsety = 0;
        float offsetx = 0;
        if (ArrowDir == 1)
        {
            offsety = -width / 2 - 60;
        }
        else if (ArrowDir == 2)
        {
            offsetx = height / 2 + 60;
            offsety = -width / 2 - 60;
        }
        else if (ArrowDir == 3)
        {
            offsetx = height / 2 + 60;
        }
        else if (ArrowDir == 4)
        {
            offsetx = height / 2 + 60;
            offsety = width / 2 + 60;
        }
        else if (ArrowDir == 5)
        {
            offsety = width / 2 + 60;
        }
        else if (ArrowDir == 6)
        {
            offsetx = -height / 2 - 60;
            offsety = width / 2 + 60;
        }
        else if (ArrowDir == 7)
        {
            offsetx = -height / 2 - 60;
        }
        else if (ArrowDir == 8)
        {
            offsetx = -height / 2 - 60;
            offsety = -width / 2 - 60;
        }
        // Bounds are measured again when the center x is exactly 0, but the offsets above keep the
        // first measurement.
        if (bounds.center.x == 0)
        {
            bounds = NGUIMath.CalculateRelativeWidgetBounds(GoalTrs);
        }
        SelectFrame.transform.position = new Vector3(GoalTrs.transform.position.x + bounds.center.x, GoalTrs.transform.position.y + bounds.center.y, -100);
        SelectFrame.width = (int)(bounds.max.x - bounds.min.x + 20);
        SelectFrame.height = (int)(bounds.max.y - bounds.min.y + 20);
        SelectFrame.gameObject.SetActive(true);
        WidgetCollider.transform.position = new Vector3(GoalTrs.transform.position.x + bounds.center.x, GoalTrs.transform.position.y + bounds.center.y, 0);
        WidgetCollider.SetDimensions((int)(bounds.max.x - bounds.min.x + 40), (int)(bounds.max.y - bounds.min.y + 40));
        Arrow.localEulerAngles = GetEulerAnglesByType(ArrowDir);
        // Offsets are added in local space to the collider's localPosition, which has just been
        // set from world coordinates.
        Vector3 pos = new Vector3(WidgetCollider.transform.localPosition.x + offsetx, WidgetCollider.transform.localPosition.y + offsety, WidgetCollider.transform.localPosition.z);
        Arrow.localPosition = pos;
        Arrow.gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏各种引导
    /// </summary>
    public void SetThisGuildOver(CutsTutType cutsceneType)
    {
        // Hides the per-step guide elements and tip panels; cutsceneType is not read. Unlike
        // ResetCutScenePad it leaves books, scene name, clock, leave button, NPC talk and pad
        // visibility alone.
        if (joyStickIcon.activeSelf == true)
        {
            joyStickIcon.SetActive(false);
        }
        if (Arrow.gameObject.activeSelf == true)
        {
            Arrow.gameObject.SetActive(false);
        }
        if (SelectFrame.gameObject.activeSelf == true)
        {
            SelectFrame.gameObject.SetActive(false);
        }
        if (bigskillicon.activeSelf == true)
        {
            bigskillicon.SetActive(false);
        }
        if (smallskillicon.activeSelf == true)
        {
            smallskillicon.SetActive(false);
        }
        if (forcekilltipgo.activeSelf == true)
        {
            forcekilltipgo.SetActive(false);
        }
        if (pfkilltipgo.activeSelf == true)
        {
            pfkilltipgo.SetActive(false);
        }
        if (guidgo.activeSelf == true)
        {
            guidgo.SetActive(false);
        }
        if (endtexture.activeSelf == true)
        {
            endtexture.SetActive(false);
        }
        if (changeTargetBtnGuid.activeSelf == true)
        {
            changeTargetBtnGuid.SetActive(false);
        }
    }
    //重置各引导ui
    public void ResetCutScenePad()
    {
        // Hides everything SetThisGuildOver hides plus the books, scene name, clock and leave
        // button, then ends any NPC talk and hides the pad.
        if (joyStickIcon.activeSelf == true)
        {
            joyStickIcon.SetActive(false);
        }
        if (Arrow.gameObject.activeSelf == true)
        {
            Arrow.gameObject.SetActive(false);
        }
        if (SelectFrame.gameObject.activeSelf == true)
        {
            SelectFrame.gameObject.SetActive(false);
        }
        if (bigskillicon.activeSelf == true)
        {
            bigskillicon.SetActive(false);
        }
        if (smallskillicon.activeSelf == true)
        {
            smallskillicon.SetActive(false);
        }
        if (forcekilltipgo.activeSelf == true)
        {
            forcekilltipgo.SetActive(false);
        }
        if (pfkilltipgo.activeSelf == true)
        {
            pfkilltipgo.SetActive(false);
        }
        if (guidgo.activeSelf == true)
        {
            guidgo.SetActive(false);
        }
        if (endtexture.activeSelf == true)
        {
            endtexture.SetActive(false);
        }
        if (threeBooks.activeSelf == true)
        {
            threeBooks.SetActive(false);
        }
        if (scenenametexture.gameObject.activeSelf == true)
        {
            scenenametexture.gameObject.SetActive(false);
        }
        if (changeTargetBtnGuid.activeSelf == true)
        {
            changeTargetBtnGuid.SetActive(false);
        }
        if (clock.activeSelf == true)
        {
            clock.SetActive(false);
        }
        if (LevaBtn.activeSelf == true)
        {
            LevaBtn.SetActive(false);
        }
        // EndGuilNpcTalk also stops the typing coroutine and deletes a pending talk timer.
        EndGuilNpcTalk();
        ShowPad(false);
    }

    void Update()
    {
        // Drives the countdown once per frame while clockEnable is set by StartClock.
        if (clockEnable == true)
        {
            onComptProcess();
        }
    }


    /// <summary>
    /// 倒计时接口
    /// </summary>
    /// <param name="length">倒计时时间长度</param>
    public void StartClock(float length)
    {
        // Shows clock, leave button and pad, then sets the end time. The first remaining time is
        // written at once, so the labels are right before the next Update.
        if (clock.activeSelf == false)//时间
        {
            clock.SetActive(true);
        }
        if (LevaBtn.activeSelf == false)//离开按钮
        {
            LevaBtn.SetActive(true);
        }
        ShowPad(true);
        // Integer division drops the milliseconds: server time 1,000,500 ms and length 60 give an
        // end of 1060 s.
        _endTm = NetSocket.Connection.cur_server_tm / 1000 + (double)length;
        clockEnable = true;
        long curtime = NetSocket.Connection.cur_server_tm / 1000;
        if (_endTm > curtime)
        {
            // The uint casts drop any fraction of _endTm before subtracting, e.g. an end of 1060.5
            // at 1000 shows 60 seconds.
            string time = UIUtility.get_time((uint)_endTm - (uint)curtime, true, true);
            timeRemain.text = time;
            timeRemain2.text = time;
        }
    }

    public void EndClock()
    {
        // Stops the per-frame update and hides the clock; it neither leaves the level nor hides
        // the leave button.
        clockEnable = false;
        if (clock.activeSelf == true)
        {
            clock.SetActive(false);
        }
    }

    void onComptProcess()
    {
        // Refreshes both labels while time remains. Once server time reaches the end, EndClock
        // clears clockEnable before LeaveLevel runs, so the exit happens only once.
        long curtime = NetSocket.Connection.cur_server_tm / 1000;
        if (_endTm > curtime)
        {
            string time = UIUtility.get_time((uint)_endTm - (uint)curtime, true, true);
            timeRemain.text = time;
            timeRemain2.text = time;
        }
        else
        {
            EndClock();
            LeaveLevel();
        }
    }


    //离开副本
    private void LeaveLevel()
    {
        //退出大厅副本时重置入场ui
        if (MapManager.Instance.currentId == Const.taitanCseMapid && GameManager.Cutscenemgr.CutscenePlaying())
        {
            // Runs only on the mode's map while a cutscene plays: hides the mode button and, if
            // the player switched the mode on through the guide, switches it off through
            // CloseTaitanCloth.
            taitanBtn_Skill.SetActive(false);
            if (isClickTaiTanGuidSkillButton == true)
            {
                isClickTaiTanGuidSkillButton = false;
                CloseTaitanCloth();
            }
        }
        // The sound and OutLevel run on every path here, whether reached from the countdown or
        // from the exit dialog.
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        GameDataManager.levelData.OutLevel();
    }

    //点击离开按钮
    public void OnClickExit()
    {

        // Asks for confirmation with the "cutscene3" text; LeaveLevel runs only on confirm, and
        // cancel has no callback.
        UIToolTipManager.Instance.ShowDialogTip(SystemManager.database.GetLanguagePark("lan_panel", "cutscene3"), LeaveLevel, null, true, "确 定", "取 消");
    }

    /// <summary>
    /// 关闭按钮只出现在离开按钮的功能
    /// </summary>
    public void ShowExitForForce()
    {
        // Swaps the leave button for exitBtn, then resets everything; ShowPad(true) comes after
        // because ResetCutScenePad hides the pad.
        LevaBtn.SetActive(false);
        clock.SetActive(false);
        exitBtn.SetActive(true);
        ResetCutScenePad();
        ShowPad(true);
    }

    /// <summary>
    /// 每次战神模式开启并被关闭后，目标切换按钮需要引导一下
    /// </summary>
    public void ShowChangeTargetGuid()
    {
        if (changeTargetBtnGuid == null)
        {
            return;
        }
        // Shows the hint and appends a one-shot handler to the switch button's NGUI onClick list.
        // The handler closes the hint and removes the entry at the slot it was added at, e.g. with
        // 2 existing handlers it sits at slot 2 and is removed when the count is 3. If the list
        // changed size meanwhile, it stays and fires on later clicks.
        changeTargetBtnGuid.SetActive(true);
        UIButton btn = PlayerSkillUseController.Instance.switchTargetBtn != null ? PlayerSkillUseController.Instance.switchTargetBtn.GetComponent<UIButton>() : null;
        if (btn != null)
        {
            int index = btn.onClick.Count;
            EventDelegate del = new EventDelegate(() =>
                {
                    OnSwicthTargetBtnClick();
                    if (btn.onClick.Count == index + 1)
                    btn.onClick.RemoveAt(index);
                });
            btn.onClick.Add(del);
        }
    }

    /// <summary>
    /// 点击目标按钮后将按钮引导关闭
    /// </summary>
    private void OnSwicthTargetBtnClick()
    {
        if (changeTargetBtnGuid != null)
        {
            changeTargetBtnGuid.SetActive(false);
        }
    }

    protected override void OnDisable()
    {
        // Stops the countdown and restores the leave button, clock and exitBtn to their default
        // visibility, undoing ShowExitForForce for the next time the pad is enabled.
        base.OnDisable();
        EndClock();
        LevaBtn.SetActive(true);
        clock.SetActive(true);
        exitBtn.SetActive(false);
    }

    /// <summary>
    /// 过场头顶聊天
    /// </summary>
    /// <param name="canskip">是否允许跳过</param>
    /// <param name="showtm">持续时间</param>
    /// <param name="endAction">回调</param>
    public void ShowHeadSpeak(bool canskip, float showtm, Action endAction)
    {
        // Schedules endAction after showtm seconds on TimerHeap, e.g. 2.5 gives 2500 ms. With
        // canskip, a skip click runs endAction and cancels the timer; otherwise the timer hides
        // skip and runs it. When canskip is false the skip button's state is not touched.
        if (!this.gameObject.activeSelf)
        {
            ShowPad(true);
        }
        if (canskip == true)
        {
            skip.SetActive(true);
            UIEventListener.Get(skip).onClick = (GameObject obj) =>
            {
                skip.SetActive(false);
                if (endAction != null)
                {
                    endAction();
                }
                if (endHeadtalkTimer != 0)
                {
                    TimerHeap.DelTimer(endHeadtalkTimer);
                    endHeadtalkTimer = 0;
                }
            };
        }
        endHeadtalkTimer = TimerHeap.AddTimer((uint)(showtm * 1000), 0, () =>
        {
            skip.SetActive(false);
            if (endAction != null)
            {
                endAction();
            }
            endHeadtalkTimer = 0;
        });
    }

    /// <summary>
    /// 过场NpcTalk
    /// </summary>
    /// <param name="content">聊天内容</param>
    /// <param name="xpos">模型位置</param>
    /// <param name="npcid">模型ID</param>
    /// <param name="isMirror">是否镜像</param>
    /// <param name="audioname">对话声音的名字</param>
    /// <param name="canSkip">是否允许跳过</param>
    /// <param name="showTm">持续时间</param>
    /// <param name="endAction">回调</param>
    public void ShowGuildTalk(string content, float xpos, int npcid, bool isMirror, string audioname, bool canSkip, float showTm, Action endAction)
    {

        // Shows the NPC panel at xpos with fixed y -472 and z -250. The model and name are set
        // only when npcid is found in npcIndexs. The localized content is typed into the left
        // frame when isMirror is true, or the right one otherwise; audioname is not read here.
        if (!this.gameObject.activeSelf)
        {
            ShowPad(true);
        }
        // The skip button is shown only when canSkip is true.
        skip.SetActive(canSkip);
        NpcModelPanelTrs.gameObject.SetActive(true);
        NpcModelPanelTrs.localPosition = new Vector3(xpos, -472, -250);
        NpcData data = null;
        SystemManager.database.npcIndexs.TryGetValue(npcid, out data);
        if (data != null)
        {
            npcModelBag.SpawnNuiModel(npcModelBag.transform, npcid, 175f, 0f, null, 0f, 0f, false, false);
            NpcName.text = data.name;
        }
        string words = SystemManager.database.GetLanguagePark("cutscene", content);
        if (isMirror == true)
        {
            LeftFrame.SetActive(true);
            RightFrame.SetActive(false);
            TypeWordStart(LeftWord, words);
        }
        else
        {
            LeftFrame.SetActive(false);
            RightFrame.SetActive(true);
            TypeWordStart(RightWord, words);
        }

        // The talk ends either on a skip click or after showTm seconds; both paths call
        // EndGuilNpcTalk and then endAction.
        if (canSkip == true)
        {
            UIEventListener.Get(skip).onClick = (GameObject obj) =>
            {
                EndGuilNpcTalk();
                if (endAction != null)
                {
                    endAction();
                }
                if (endGuidTimer != 0)
                {
                    TimerHeap.DelTimer(endGuidTimer);
                }
            };
        }
        endGuidTimer = TimerHeap.AddTimer((uint)(showTm * 1000), 0, () =>
        {
            EndGuilNpcTalk();
            if (endAction != null)
            {
                endAction();
            }
            endGuidTimer = 0;
        });
    }

    /// <summary>
    /// 过场NpcTalk结束  close
    /// </summary>
    public void EndGuilNpcTalk()
    {
        // Hides skip and the NPC panel, stops the typing coroutine and deletes the talk timer when
        // its handle is non-zero.
        skip.SetActive(false);
        StopCoroutine("NpcWordTyping");
        NpcModelPanelTrs.gameObject.SetActive(false);

        if (endGuidTimer != 0)
        {
            TimerHeap.DelTimer(endGuidTimer);
        }
    }

    //words type
    void TypeWordStart(UILabel label, string words)
    {
        // Stores the target and text, then restarts NpcWordTyping by name so a new line replaces
        // one still typing.
        tempLabel = label;
        tempWords = words;
        isRuning = false;
        StopCoroutine("NpcWordTyping");
        StartCoroutine("NpcWordTyping");
    }

    private IEnumerator NpcWordTyping()
    {
        // A null label or exactly empty text exits at once, while a null text reaches CheckBBCode
        // and throws on Length. Otherwise the label is cleared, and after each gap of
        // 1/charPerSecond seconds the shown prefix grows by one unit measured by CheckBBCode.
        // Markup and escapes therefore appear whole, and the full text is set when CheckBBCode
        // reports the end.
        if (tempLabel == null || tempWords == string.Empty)
            yield break;
        tempLabel.text = string.Empty;
        index = 0;
        isRuning = true;
        float currentTime = Time.time;
        while (isRuning)
        {
            if (Time.time - currentTime > 1f / charPerSecond)
            {
                currentTime = Time.time;
                if (CheckBBCode(tempWords, out index, index))
                {
                    tempLabel.text = tempWords.Substring(0, index);
                }
                else
                {
                    isRuning = false;
                    break;
                }
            }
            yield return null;
        }
        tempLabel.text = tempWords;
    }

    private bool CheckBBCode(string tempWord, out int index, int currentIndex)
    {
        // Moves from currentIndex past one display unit and reports whether text remains. "[" then
        // "-" skips 4, covering "[-]" plus one character, and any other "[" skips 9, such as
        // "[ff0000]" plus one. A backslash then n or r skips 3, and anything else skips 1; at or
        // past the end, index stays put.
        if (currentIndex < tempWord.Length)
        {
            if (tempWord.Substring(currentIndex, 1).Equals("["))
            {
                // Reading currentIndex + 1 needs a character after "[" or a backslash; one at the
                // very end of the text makes Substring throw.
                if (tempWord.Substring(currentIndex + 1, 1).Equals("-"))
                {
                    index = currentIndex + 4;
                }
                else
                {
                    index = currentIndex + 9;
                }
            }
            else if (tempWord.Substring(currentIndex, 1).Equals("\\"))
            {
                if (tempWord.Substring(currentIndex+1, 1).Equals("n"))
                {
                    index = currentIndex + 3;
                }
                else if (tempWord.Substring(currentIndex + 1, 1).Equals("r"))
                {
                    index = currentIndex + 3;
                }
                else
                {
                    index = currentIndex + 1;
                }
            }
            else
            {
                index = currentIndex + 1;
            }
        }
        else
        {
            index = currentIndex;
        }
        // False once index reaches the length, which stops NpcWordTyping; for "ab" the call from 0
        // returns true with index 1, and the call from 1 returns false with index 2.
        return index < tempWord.Length;
    }
}
