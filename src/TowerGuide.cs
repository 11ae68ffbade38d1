/*
 * Drives the side panel of a tower-climb level. _scriptTowerOpen stores the level end time, fills
 * floor, chapter, description, title, target and reward icons from the level info, and schedules
 * an automatic slide of the left container. Each frame, when istower is set, the remaining time is
 * written to two labels. The container slides between x -379 and 0 using leftState and before, as
 * in the other guide panels. TowerInfo carries the display strings from the open call to the label
 * setters.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;

//爬塔类型
public class TowerGuide : MonoBehaviour
{
    public UILabel ToptimeRemain;
    public UILabel LefttimeRemain;
    public UILabel curTarget;
    public UILabel curDays;
    public UILabel curFloor;
    public UILabel titleName;
    public UILabel curDesc;
    public Transform ItemParent;
    public bool istower;
    private GuiBagItem[] bagitems;
    public UILabel leftcnt;
    public GameObject LeftContainer1;
    public GameObject btn_arrow;
    /// <summary>
    /// 0 means idle, 1 slides right toward x 0, and 2 slides left toward -379.
    /// </summary>
    int leftState = 0;
    /// <summary>
    /// Set to 1 after settling at 0 and to 2 after settling at -379; it starts at 2 so the first
    /// toggle slides right.
    /// </summary>
    int before = 2;

    public void OnClickLeftFadeOut()
    {
        if (LeftContainer1.transform.localPosition.x == -379)
        {
            leftState = 1;
        }
    }

    public void OnClickLeftFadeIn()
    {
        if (LeftContainer1.transform.localPosition.x == 0)
        {
            leftState = 2;
        }
    }

    public void OnClickLeftFade()
    {
        if (before == 1) OnClickLeftFadeIn();
        else OnClickLeftFadeOut();
    }

    float gap;

    void Update()
    {
        if (istower == true)
        {
            onTowerProcess();
            if (Time.realtimeSinceStartup - gap > 2f)
            {
                gap = Time.realtimeSinceStartup;
            }
        }

        if (leftState == 1)
        {
            // Moves 10 units per frame; from -379 the 38th step reaches x 1 and is snapped to 0.
            LeftContainer1.transform.localPosition += new Vector3(10, 0, 0);
            var pos = LeftContainer1.transform.localPosition;
            if (pos.x >= 0)
            {
                leftState = 0;
                before = 1;
                btn_arrow.transform.localRotation = Quaternion.Euler(Vector3.zero);
                LeftContainer1.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
        else if (leftState == 2)
        {
            LeftContainer1.transform.localPosition += new Vector3(-10, 0, 0);
            if (LeftContainer1.transform.localPosition.x <= -379)
            {
                leftState = 0;
                before = 2;
                btn_arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                LeftContainer1.transform.localPosition = new Vector3(-379, 0, 0);
            }
        }
    }

    public void OnPlayerIn()
    {
        // Unlike the toggle, the first callback always attempts a rightward slide; the second
        // slides back at 5000 if the container is then at 0.
        APP.Instance.timer.doOnce(2000, ()=>OnStarLeftFadeOut());
        APP.Instance.timer.doOnce(5000, ()=>OnClickLeftFadeIn());
    }

    /// <summary>
    /// Same condition and effect as OnClickLeftFadeOut, without consulting before.
    /// </summary>
    public void OnStarLeftFadeOut()
    {
        if (LeftContainer1.transform.localPosition.x == -379)
        {
            leftState = 1;
        }
    }

    //爬塔
    double _endTm;
    public double _startTm;
    private NetSocket.Request.s2c_enter_lvl_res _towerInfo = null;

    /// <summary>
    /// data must not be null, since its end_tm is read first. When info is null, only the timer and
    /// istower are set; no labels, rewards or slide are prepared.
    /// </summary>
    public void _scriptTowerOpen(NetSocket.Request.s2c_enter_lvl_res data = null, Variant info = null)
    {

        _endTm = data.end_tm;
        istower = true;
        _towerInfo = data;
        info = info == null ? info : info;
        if (info != null)
        {
            string temp = SystemManager.database.GetLanguagePark("multiLvlInfo", "floor");
            TowerInfo towerInfo = new TowerInfo();
            Variant tmlvl = LoadConfigManager.svrLevelConfig.get_level_data(info["tpid"]._uint);
            // The floor label fills the localized template with the info's index.
            towerInfo.index = DebugTrace.Printf(temp, new string[] { info["index"]._str });
            towerInfo.chapter = _setchapter(info["chapter"]._int32);
            // The description key combines chapter and index, e.g. chapter 2 and index 5 give
            // tips_2_5.
            towerInfo.desc = UIUtility.GetHtmlText("tower", "tips_" + info["chapter"]._str + "_" + info["index"]._str);
            towerInfo.name = SystemManager.database.GetLanguagePark("levelName", info["tpid"]._str);
            _setCurData(towerInfo);
            // The reward list comes from the template id and difficulty of the entered level.
            List<Variant> temptower = GameDataManager.levelData.GetItems((int)data.ltpid, (int)data.diff_lvl)._arr;
            // A new set of bag items is created under ItemParent on each open.
            bagitems = GuiBagItemTools.instance.CreateGuiBagItems(ItemParent.transform,2,140);
            _setTowerAwdList(temptower);
            _setTarget(SystemManager.database.GetLanguagePark("ui_text", "mdlg_scripttower_9"));
            OnPlayerIn();
        }
    }

    /// <summary>
    /// Turns the chapter into a localized key, e.g. chapter 3 reads need_town_lvl_3; the result is
    /// shown in curDays.
    /// </summary>
    string _setchapter(int chapter)
    {
        string text = "";
        text = SystemManager.database.GetLanguagePark("cloak", "need_town_lvl_" + chapter);
        return text;        
    }


    /// <summary>
    /// Each setter skips its label when that label is not assigned.
    /// </summary>
    void _setCurData(TowerInfo data)
    {
        if (data != null)
        {
            _setcurDays(data.chapter);
            _setcurFloor(data.index);
            _setcurDesc(data.desc);
            _setTitleName(data.name);
        }
    }

    void _setTitleName(string txt)
    {
        if (titleName != null)
        {
            titleName.text = txt;
        }
    }

    void _setTarget(string txt)
    {
        if (curTarget != null)
        {
            curTarget.text = txt;
        }
    }

    void _setcurDays(string txt)
    {
        if (curDays != null)
        {
            curDays.text = txt;
        }
    }

    void _setcurFloor(string txt)
    {
        if (curFloor != null)
        {
            curFloor.text = txt;
        }
    }

    void _setcurDesc(string txt)
    {
        if (curDesc != null)
        {
            curDesc.text = txt;
        }
    }


    /// <summary>
    /// Assumes bagitems has at least as many entries as data; each reward's tpid sets one slot's
    /// icon.
    /// </summary>
    void _setTowerAwdList(List<Variant> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            bagitems[i].SetActive(true);
            bagitems[i].SetValue((int)data[i]["tpid"]._int32);
        }
    }

    public void SetKillCnt(string txt)
    {
        if (leftcnt != null)
        {
            leftcnt.text = txt;
        }
    }

    public void onTowerProcess()
    {

        // Both labels receive the same text; after the end time they keep their last value.
        long nowTm = NetSocket.Connection.cur_server_tm/1000;
        if (_endTm > nowTm)
        {
            string time = UIUtility.get_time((uint)_endTm - (uint)nowTm);
            ToptimeRemain.text = time;
            LefttimeRemain.text = time;
        }
    }
}
/// <summary>
/// Plain holder for the four strings shown in the tower panel.
/// </summary>
class TowerInfo
{
    public string index;
    public string chapter;
    public string desc;
    public string name;
}
