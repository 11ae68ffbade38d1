/*
 * Drives one entry in an activity list. SetInfo caches the name, time, attend texture, icon key
 * and server data, and decides the grey state from data["isopen"]. It then runs the setters that
 * push these values into the labels, texture and sprites. OnClickAct later reads the cached data
 * to set the hall panel's JoinIn button, current activity and index, then refreshes that panel.
 * The setters read the cached fields, so they show nothing useful until SetInfo has run.
 */
using UnityEngine;
using System;
using Cross;
/// <summary>
/// 活动条目
/// </summary>
public class ActivityPrefab : MonoBehaviour
{
    public UILabel actName;
    public UILabel actTime;
    public TextureManager isAttend;
    public UISprite Uitexture;
    public UISprite greybg;
    public GameObject propgo;
    public UILabel propname;
    private string _actName;
    private string _actTime;
    private string _isAttend;
    private string _Uitexture;
    public bool IsShowGrey;
    /// <summary>
    /// Raw server entry kept by SetInfo; OnClickAct returns at once while it is null, so clicks
    /// before SetInfo do nothing.
    /// </summary>
    private Variant _data;

    void OnEnable()
    {
        // Reloads the attend texture every time the entry is re-enabled; before SetInfo the same
        // guard on _isAttend skips the load.
        SetIsAttend();
    }

    public void SetPrefabName()
    {
        if(!_actName.IsNullOrEmpty()){
            actName.text = _actName;
        }
        

    }
    public void SetIsAttend()
    {
        if (!_isAttend.IsNullOrEmpty())
        {
            isAttend.LoadTextureNow(_isAttend);
        }
    }
    public void SetTimeStr()
    {
        
        if (!_actTime.IsNullOrEmpty())
        {
            actTime.text = _actTime;
        }
    }
    public void SetUITexture(string name)
    {
        if (!name.IsNullOrEmpty())
        {
            // Hidden first so that a key matching no case leaves the prop label hidden; such a key
            // only logs and keeps the previous sprite.
            propgo.SetActive(false);
            switch (name)
            {
                case "gcz":
                    propname.text = SystemManager.database.GetLanguagePark("newpanel", "output1");//军团战
                    propgo.SetActive(true);
                    Uitexture.spriteName = "05军团战";
                    break;
                case "zxdz":
                    propname.text = SystemManager.database.GetLanguagePark("newpanel", "output2");//势力战
                    propgo.SetActive(true);
                    Uitexture.spriteName = "06势力战";
                    break;
                case "jhpd":
                    propname.text = SystemManager.database.GetLanguagePark("newpanel", "output3");//江湖泡点
                    propgo.SetActive(true);
                    Uitexture.spriteName = "02-江湖泡点";
                    break;
                case "qzbg":
                    propname.text = SystemManager.database.GetLanguagePark("newpanel", "output4");//奇珍宝阁
                    propgo.SetActive(true);
                    Uitexture.spriteName = "01奇珍宝阁";
                    break;
                // Uses the same language key and sprite as qzbg, so both keys render identically.
                case "sbqzbg":
                    propname.text = SystemManager.database.GetLanguagePark("newpanel", "output4");//奇珍宝阁
                    propgo.SetActive(true);
                    Uitexture.spriteName = "01奇珍宝阁";
                    break;
                case "txdy":
                    propname.text = SystemManager.database.GetLanguagePark("newpanel", "output5");//武林血战
                    propgo.SetActive(true);
                    Uitexture.spriteName = "03武林血战";
                    break;
                case "emgc":
                    propname.text = SystemManager.database.GetLanguagePark("newpanel", "output6");//修炼之地
                    propgo.SetActive(true);
                    Uitexture.spriteName = "04修炼之地";
                    break;
                default:
                    Debug.Log("在线活动名字：" + name);
                    break;
            }
        }
        
    }
    public void SetGrey()
    {
        if (IsShowGrey)
        {
            greybg.gameObject.SetActive(true);
        }
        else
        {
            greybg.gameObject.SetActive(false);
        }
    }

    public void SetInfo(string name, string time, string texturename, string attend, Variant data)
    {
        _data = data;
        _actName = name;
        _actTime = time;
        _isAttend = attend;
        _Uitexture = texturename;
        //是否开放
        if (data["isopen"]._int != 2)//是不是未开放，是未开放不是灰掉
        {
            // Only an isopen value of 2 greys the entry; every other value, including 0, shows it
            // normally.
            IsShowGrey = false;
        }
        else
        {
            IsShowGrey = true;
        }
        // The setters run after every field is cached, because each reads its field rather than an
        // argument.
        SetPrefabName();
        SetIsAttend();
        SetTimeStr();
        SetUITexture(_Uitexture);
        SetGrey();
    }

    //点击某条目
    public void OnClickAct()
    {
        if (_data == null)
            return;
        // isopen is checked against Dialog_Time_State: the can-join and out-of-time states show
        // JoinIn, while the not-can-join state and any unlisted value hide it.
        if (_data["isopen"]._int == (int)Dialog_Time_State.IN_NOTCAN_JOIN_TIME)
        {
            GUIManager.ActivityHallPanel.JoinIn.SetActive(false);
        }
        else if (_data["isopen"]._int == (int)Dialog_Time_State.IN_CAN_JOIN_TIME)
        {
            GUIManager.ActivityHallPanel.JoinIn.SetActive(true);
        }
        else if (_data["isopen"]._int == (int)Dialog_Time_State.OUT_TIME)
        {
            GUIManager.ActivityHallPanel.JoinIn.SetActive(true);
        }
        else
        {
            GUIManager.ActivityHallPanel.JoinIn.SetActive(false);
        }

        // The index is parsed from the parent object's name, so the parent must be named with an
        // integer string; otherwise Convert.ToInt32 throws before currAct is set.
        GUIManager.ActivityHallPanel.ActIndex = Convert.ToInt32(this.gameObject.transform.parent.name);
        GUIManager.ActivityHallPanel.currAct = _data;
        GUIManager.ActivityHallPanel.ShowItems();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }


    protected void OnDisable() { }

   

    private void _setBGTexeutre(Texture2D txt)
    {
        // A null texture leaves the current mainTexture in place.
        if (txt != null)
        {
            Uitexture.mainTexture = txt;
        }
    }
   
}
