/*
 * Fills the sweetness page of the marriage UI from values that callers push in: attribute rows,
 * heart counts, grade and level images or text, and sweetness progress. Level numbers are split
 * into a grade and a position within it using cursweetlvl, a config value that is read once and
 * then cached. SetSweetPt and SetCanUp set the pt and canUp flags, which SetNeedSweetlvl combines
 * to show the button effect. UpGrade uses canUp and the configured level list to decide between
 * requesting a level-up and showing a tip.
 */
using UnityEngine;
using System.Collections.Generic;
public class ToHeart : MonoBehaviour
{
    public UILabel curAtt;
    public UILabel nextAtt;
    public UILabel myHeart;
    public UILabel TaHeart;
    public UILabel HeartValue;
    public Transform AttParent;
    public UILabel curLevel;
    public UILabel nextLevel;
    public TextureManager CurLvl;
    public TextureManager CurGrade;
    public UISlider Slider;
    public UILabel Sweetpt;
    public UILabel SweetVlaue;
    public UILabel SweetLVL;
    public UILabel downdesc;
    public Transform starParent;
    public UITexture bg;
    public GameObject BtnEff;
    public GameObject Ten;


    private int _cursweetlvl;

    /// <summary>
    /// pt is true when current sweetness exceeds the target, and canUp is set by callers; both gate
    /// BtnEff, and canUp also gates UpGrade.
    /// </summary>
    private bool pt=false;
    private bool canUp = false;
    #region 贴图管理
    public void OnEnable()
    {
        LuaHelper.LoadTexture("xylxbg", _setTexture);
    }
    public void OnDisable()
    {
        LuaHelper.UnloadObject("xylxbg", false);
    }
    void _setTexture(Texture2D texture)
    {
        if (texture != null)
        {
            bg.mainTexture = texture;
        }
    }
    #endregion

    public void SetPercent(string cur, string next,string desc)
    {
        curAtt.text=SystemManager.database.GetLanguagePark("ui_text","allatt")+":"+ cur;
        nextAtt.text = next;
        downdesc.text = desc;
    }

    public void SetGradeHearts(int level,bool lvlup)
    {
        // Up to 10 the level itself is the heart count; above that it is the remainder by
        // cursweetlvl, e.g. level 13 with cursweetlvl 10 lights 3 hearts and level 20 lights 10.
        int count = level <= 10 ? level : (level % cursweetlvl == 0 ? 10 : level % cursweetlvl);
        // Hearts below count get the lit sprite and their first child shown, and the rest are
        // greyed; for example, count 3 lights children 0 to 2.
        for(int j=0;j<starParent.childCount;j++)
        {
            if (j < count)
            {
                starParent.GetChild(j).GetChild(0).gameObject.SetActive(true);
                starParent.GetChild(j).GetComponent<UISprite>().spriteName = "xin";
                
            }
            else
            {
                starParent.GetChild(j).GetChild(0).gameObject.SetActive(false);
                starParent.GetChild(j).GetComponent<UISprite>().spriteName = "greyxin";
            }
        }
    }
    public void SetMyGrade(string MyGrade)
    {
        myHeart.text = MyGrade;
    }

    public void SetTAGrade(string TaGrade)
    {
        TaHeart.text = TaGrade;
    }
    /// <summary>
    /// Maps 0 to 10 to the image names zi01 to zi11; any other value gives an empty name.
    /// </summary>
    string GetGrade( int grade)
    {
        switch (grade)
        {
            case 0:
                return "zi01";
            case 1:
                return "zi02";
            case 2:
                return "zi03";
            case 3:
                return "zi04";
            case 4:
                return "zi05";
            case 5:
                return "zi06";
            case 6:
                return "zi07";
            case 7:
                return "zi08";
            case 8:
                return "zi09";
            case 9:
                return "zi10";
            case 10:
                return "zi11";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Uses the same mapping as GetGrade.
    /// </summary>
    string GetLevel(int level)
    {
        switch (level)
        {
            case 0:
                return "zi01";
            case 1:
                return "zi02";
            case 2:
                return "zi03";
            case 3:
                return "zi04";
            case 4:
                return "zi05";
            case 5:
                return "zi06";
            case 6:
                return "zi07";
            case 7:
                return "zi08";
            case 8:
                return "zi09";
            case 9:
                return "zi10";
            case 10:
                return "zi11";
            default:
                return string.Empty;
        }
    }

   public void SetCurGrade(int grade)
   {
       // Both branches load the same image; only the Ten overlay differs, and it shows for grades
       // above 10.
       if (grade > 10)
       {
           Ten.SetActive(true);
           CurGrade.LoadTextureNow(GetGrade(grade));
       }
       else
       {
           Ten.SetActive(false);
           CurGrade.LoadTextureNow(GetGrade(grade));
       }
   }

   public void SetCurLevel(int level)
   {
       CurLvl.LoadTextureNow(GetLevel(level));
   }

   public void SetCurLevelStr(int level)
   {
       int curSwGrade = 1;
       int curSwlvl = 0;
       // Level 0 shows grade 1, position 0. Otherwise, with cursweetlvl 10: level 5 gives grade 1,
       // position 5; level 13 gives 13 / 10 + 1 = 2, position 3; level 20 gives grade 3, position
       // 0, which turns into position 10 and grade 2; level 10 keeps grade 1, position 10.
       if (level == 0)
       {
           curSwGrade = 1;
           curSwlvl = 0;
       }
       else
       {
           curSwGrade = level <= 10 ? curSwGrade : level / cursweetlvl + 1;
           curSwlvl = level % cursweetlvl;
           if (curSwlvl == 0)
           {
               curSwlvl = 10;
               if (level != 10)
               {
                   curSwGrade--;
               }
           }
       }
       curLevel.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ui_text", "marrystr"), swicthNumber(curSwGrade), swicthNumber(curSwlvl));
   }

   public void SetNextLevelStr(int level)
   {
       // Splits the level the same way as SetCurLevelStr but writes to the next-level label.
       int curSwGrade = 1;
       int curSwlvl = 0;
       if (level == 0)
       {
           curSwGrade = 1;
           curSwlvl = 0;
       }
       else
       {
           curSwGrade = level <= 10 ? curSwGrade : level / cursweetlvl+1;
           curSwlvl = level % cursweetlvl;
           if (curSwlvl == 0)
           {
               curSwlvl = 10;
               if (level != 10)
               {
                   curSwGrade--;
               }
           }
       }
       nextLevel.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("ui_text", "marrystr"), swicthNumber(curSwGrade), swicthNumber(curSwlvl));
   }

   public void SetCanUp(bool flag)
   {
       canUp = flag;
   }

   public void SetNeedSweetlvl(string level)
   {
       SweetLVL.text = level;
       // The effect shows only when both flags are set, so SetSweetPt and SetCanUp must run first
       // for it to reflect current values.
       if (pt && canUp)
       {
           BtnEff.SetActive(true);
       }
       else
       {
           BtnEff.SetActive(false);
       }
   }
  
    public void SetSweetPt(int cur ,int next)
    {
        SetSlider(cur, next);
        string flag=string.Empty;
        // Equal values leave pt false; for example, 100 of 100 does not count.
        if (cur > next)
        {
            pt = true;
        }
        else
        {
            pt = false;
        }
        Sweetpt.text =SystemManager.database.GetLanguagePark("ui_text", "sweettxt")+":";
        SweetVlaue.text =flag+ cur.ToString() + "/" + next.ToString();
    }

    public void SetSlider(int cur ,int max)
    {
        // The cast keeps the division fractional; for example, 30 of 120 gives 0.25.
        Slider.value = (float)cur / max;
    }


    public void HideNextLevel()
    {
        nextLevel.text = SystemManager.database.GetLanguagePark("nobility_str", "none");
    }

    public void SetAttsinfo(Dictionary<string, int> att, int swpt, int combpt,Dictionary<string,int> next)
    {
        // Entries fill AttParent children in the dictionary's enumeration order, so AttParent
        // needs at least as many children as att has entries; a key missing from next leaves that
        // row's second label unchanged.
        Dictionary<string, int>.Enumerator atEum = att.GetEnumerator();
        int i = 0;
        while (atEum.MoveNext())
        {
            var key = atEum.Current.Key;
            var value = atEum.Current.Value;
            AttParent.GetChild(i).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("wuxun_att_name", key);
            AttParent.GetChild(i).GetChild(0).GetComponent<UILabel>().text = value.ToString();
            if (next.ContainsKey(key))
            {
                AttParent.GetChild(i).GetChild(1).GetComponent<UILabel>().text = string.Format(SystemManager.database.GetLanguagePark("newpanel", "newAtt"),next[key]);
            }
            i++;
        }
        atEum.Dispose();
        string str = string.Empty;
        // Each digit of combpt is wrapped as [yN]; for example, 305 becomes [y3][y0][y5].
        for (int j = 0; j < combpt.ToString().Length; j++)
        {
            char b = combpt.ToString()[j];
            str += string.Format("[y{0}]", b);
        }
        HeartValue.text = str;
    }
    string swicthNumber(int numb)
    {
        string str = string.Empty;
        // Each number is shown through the language key tips_level_ followed by the number.
        str = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_level_" + numb);
        return str;
    }

    public void UpGrade()
    {
        // A level-up is requested only when canUp is set and the configured level list is longer
        // than the current swlvl. Otherwise, canUp false gives the marriage-level tip, and canUp
        // true at the end of the list gives the sweetness tip.
        if (LoadConfigManager.svrGeneralConfig.GetSweetlvl().Count > GameDataManager.marryData.GetSweetData().swlvl && canUp) 
        {
            GameDataManager.marryData.LvlupSweetlvl();
        }
        else if (canUp == false)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "marrlvlLess"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
        }
        else
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "sweetLess"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
        }
    }

	public void OnClickOpenFlower()
	{
		GUIManager.MarryPanel.OpenSendFlower();
	}

    public int cursweetlvl
    {
        get 
        {
            // The config is read only while the cached value is 0 or less, so a config value of 0
            // is read again on every access.
            if (_cursweetlvl <= 0)
            {
                _cursweetlvl = LoadConfigManager.clientGeneralConfig.GetCommonConf("cursweetlvl")._int;
            }
            return _cursweetlvl;
        }
    }
}
