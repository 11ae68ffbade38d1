/*
 * Shows one arena opponent. SetValue keeps the ChallengeData, and Updata fills the name, combat
 * points, one-based rank and model. Monsters take their name and model from local tables. Players
 * trigger an equip query; its callback fills the labels, works out clothing and weapon in
 * UpdateEqp, and compares a bufferData snapshot with the previous one so an unchanged look is not
 * respawned. The attack button enters the ladder level under the hall panel's cd_lock, and a click
 * on the model passes this panel to ActionOnClick.
 */
using UnityEngine;
using Cross;
using NetSocket;
using NetSocket.Request;
using System;
using System.Collections.Generic;

public class ModePanel : MonoBehaviour {
    public GuiModelBag modeplayer;
    public GuiModelBag modestor;
    public UILabel lableName;
    public UILabel lableCom;
    public UILabel lableRank;

    public UIButton btnAtk;

    int rank;
    public int id;
    ChallengeData data;
    bool isCreatModeMon = false;

    bufferData _OldData;
    bufferData _NowData;

    string tempids1;
    string[] Ltpidcamp1;

    bool  isEduCloth;
    bool  isEduWeapon;
    int weapon_right_ = 0;
    int clothing = 0;
    int BaoBao_id =0;

    public System.Action<ModePanel> ActionOnClick;
    void Start () 
    {
        UIEventListener.Get(modeplayer.gameObject).onClick = OnClickItem;
        UIEventListener.Get(btnAtk.gameObject).onClick = OnEnterLvl;
	}
    void OnEnable()
    {
        // Every enable restores normal colouring, clearing any grey set earlier.
        SetModeGray(false);
    }
    /// <summary>
    /// 设置喜更模型变灰
    /// </summary>
    /// <param name="isGray"></param>
    public void SetModeGray(bool isGray)
    {
        modeplayer.SetModeGray(isGray);
    }
	
    public void SetValue(ChallengeData  data)
    {
        if (data == null)
        {
            return;
        }
        this.data = data;
        // This flag allows one monster model spawn per SetValue; SetModelMon clears it after
        // spawning.
        isCreatModeMon = data.ismon;
        id = (int)data.id;
        Updata();

    }

    public void Updata()
    {
        if (data == null)
        {
            return;
        }
        if (data.ismon)
        {

            SetName(SystemManager.database.GetLanguagePark("monName", data.id.ToString()));
            SetModelMon();
            SetCom(data.combpt);
        }
        else
        {
            SetName(data.name);
            SetCom(data.combpt);
            SetModel();
        }
        // rank is stored one-based for display, and OnEnterLvl subtracts 1 again; for example,
        // data.rank 0 shows 1 and enters with rank 0.
        SetRank((int)data.rank+1);


    }

    public int getRank()
    {
        return rank;
    }

    public void SetName(string name)
    {
        if (!name.IsNullOrEmpty())
        {
            lableName.text = name;
        }
    }
    public void SetCom(int name)
    {
        // Non-positive values, including ChallengeData's default of -9999999, leave the previous
        // label text in place.
        if (name > 0)
        {
            lableCom.text = name.ToString();
        }
    }

    public void SetRank(int name)
    {
        rank = name;
        lableRank.text = name.ToString();
    }

    //给模型换装备
    public void SetModel()
    {
        // The labels and model update only when the query result reaches
        // onGetPlyModeChallengeInfoRes.
        RemotePlayerManager.Instance.GetPlayerInfoByCid(data.id, onGetPlyModeChallengeInfoRes, (int)RemotePlayerManager.PlayerInfoQueryType.EQUIP);
    }

    

    bool judgeCreatMode()
    {
        // True means respawn: there is no earlier snapshot, or cid, clothing, weapon or either edu
        // flag differs. BaoBao_id is stored but not compared.
        if (_OldData == null)
        {
            return true;
        }
        if (_NowData.cid == _OldData.cid)
        {
            if (_NowData.clothing == _OldData.clothing)
            {
                if (_NowData.weapon_right_ == _OldData.weapon_right_)
                {
                    if (_NowData.isEduCloth == _OldData.isEduCloth)
                    {
                        if(_NowData.isEduWeapon == _OldData.isEduWeapon)
                        {
                            return false;
                        }
                    }
                }
            }
        }
        return true;
    }

    private bool isWxEqp(string id)
        {
            // The comma-separated id list is read from config on first use and cached for later
            // calls.
            if (tempids1 == null)
            {
                tempids1  = (string)LoadConfigManager.clientGeneralConfig.GetCommonConf("wuxunequipid");
                Ltpidcamp1 = tempids1.split(",");
            }
            return (System.Array.IndexOf(Ltpidcamp1, id) >= 0) ? true : false;
        }

    void onGetPlyModeChallengeInfoRes(uint cid, s2c_query_ply_info_res data)//获取角色的信息
    {
        // The old snapshot is saved before UpdateEqp overwrites the appearance fields, so
        // judgeCreatMode compares old against new.
        _OldData = _NowData;
        UpdateEqp(data);
        _NowData = new bufferData();
         _NowData.cid = cid;
         _NowData.clothing =clothing;
         _NowData.weapon_right_ = weapon_right_;
         _NowData.isEduCloth = isEduCloth;
         _NowData.isEduWeapon = isEduWeapon;
         _NowData.BaoBao_id = BaoBao_id;

     
        
        SetCom((int)data.combpt);
        SetName(data.name);
        if (judgeCreatMode())//是否可以创建模型
        {
            uint weaponID = 0;
            bool eduw = false;
            uint eduCloth = 0;
            bool eduCloh = false;
            // An active edu equip or edu weapon supplies the ids passed to the spawn; inactive
            // ones pass 0 with their flag false.
            if (data.edu_equip != null && data.edu_equip.is_active)//武技己启用
            {
                eduCloth = LoadConfigManager.clientGeneralConfig.GetEduTpid(data.edu_equip.id, data.edu_equip.line);
                eduCloh = true;
            }
            if (data.edu_weapon != null && data.edu_weapon.is_active)
            {
                weaponID = LoadConfigManager.clientGeneralConfig.GetEduTpid(data.edu_weapon.id, data.edu_weapon.line);
                eduw = true;
            }
            modeplayer.SpawnGuiCharModel(modeplayer.transform, (int)data.carr, (int)data.sex, (int)eduCloth, (int)weaponID, 120f, eduCloh, eduw);

            // The aura uses the level of the first equip that is neither 44651 nor in the config
            // list. It is added only above 6. If every item is filtered out, no aura is added.
            if(data.equip.Count >= 15)
            {
                // Fewer than 15 equip entries add no aura at all.
                List<uint> flag = new List<uint>();

                for (int i = 0;i<data.equip.Count;i++)
                {
                    if(data.equip[i].tpid!=44651 && !isWxEqp(data.equip[i].tpid.ToString()))
                    {
                        flag.Add(data.equip[i].flvl);
                    }
                }

                if(flag.Count > 0 && flag[0]>6)
                {
                    modeplayer.AddWuxunEffectToModel((int)flag[0],(int)data.camp);
                }

            }
          
        }




        if (RemotePlayerManager.Instance.backActlist.ContainsKey(cid))
        {
            // Once handled, the cid is dropped from backActlist.
            RemotePlayerManager.Instance.backActlist.Remove(cid);
        }

    }

    public void UpdateEqp(s2c_query_ply_info_res msg)
    {

        // Every appearance field is reset first, so ids missing from this message don't carry over
        // from an earlier opponent.
        isEduWeapon = false;
        weapon_right_ = 0;
        isEduCloth = false;
        clothing = 0;
        BaoBao_id =0;
        if (msg.equip != null)
        {
            
            for (int i = 0; i < msg.equip.Count; i++)
            {
                EquipInfo ef = msg.equip[i];
                int poss = LoadConfigManager.svrItemConfig.getEqpPosByTpid(ef.tpid);//将item.getEqpPosByTpid预处理
                // Slot 6 sets the weapon, slot 3 the clothing and slot 12 BaoBao_id; a later entry
                // in the same slot overwrites an earlier one.
                switch (poss)
                {

                    case 6:
                        weapon_right_ = (int)ef.tpid;//武器
                        break;
                    case 3:
                        clothing = (int)ef.tpid;//衣服
                        break;
                    case 12:
                         BaoBao_id = (int)ef.tpid;
                        break;

                }
            }
        }




        if (msg.edu_equip != null && msg.edu_equip.is_active)
        {
            // The first cha entry with no attchk, or whose attchk passes for the local
            // characterInfo, replaces conf; if none matches, ava is read from the top-level
            // config, and its id overrides the slot clothing.
            Variant conf = LoadConfigManager.clientGeneralConfig.GetEduConfByIdAndLine(msg.edu_equip.id, msg.edu_equip.line);//武技外装
            if (conf.ContainsKey("cha"))
            {
                for (int j = 0; j < conf["cha"]._arr.Count; j++)
                {
                    Variant item = conf["cha"]._arr[j];
                    if (!item.ContainsKey("attchk"))
                    {
                        conf = item;
                        break;
                    }
                    if (PlayerManager.chks.attchk(PlayerManager.characterInfo, item["attchk"]._arr[0]))
                    {
                        conf = item;
                        break;
                    }
                }
            }
            if (conf.ContainsKey("ava"))
            {
                clothing = conf["ava"][0]["id"]._int32;
                isEduCloth = true;
            }
        }
        if (msg.edu_weapon != null && msg.edu_weapon.is_active)
        {
            // Same selection as for edu equip, but the result overrides the weapon id.
            Variant conf = LoadConfigManager.clientGeneralConfig.GetEduConfByIdAndLine(msg.edu_weapon.id, msg.edu_weapon.line);
            Variant conf1 = LoadConfigManager.svrGeneralConfig.GetEducationConfById(msg.edu_weapon.id);
            if (conf.ContainsKey("cha"))
            {
                for (int j = 0; j < conf["cha"]._arr.Count; j++)
                {
                    Variant item = conf["cha"]._arr[j];
                    if (!item.ContainsKey("attchk"))
                    {
                        conf = item;
                        break;
                    }
                    if (PlayerManager.chks.attchk(PlayerManager.characterInfo, item["attchk"]._arr[0]))
                    {
                        conf = item;
                        break;
                    }
                }
            }
            if (conf.ContainsKey("ava"))
            {
                weapon_right_ = conf["ava"][0]["id"]._int32;
                isEduWeapon = true;
            }
         
        }
    }
	
    public void SetShowAtk(bool atk)
    {
        btnAtk.gameObject.SetActive(atk);
    }

    public void SetModelMon()
    {
        if (isCreatModeMon)
        {
            // A spawn happens only for a monster with a positive modelId and an existing
            // modeplayer; otherwise the flag stays set and a later call tries again.
            Monster mondata = SystemManager.database.GetMonster((int)data.id);

            if (mondata != null)
            {
                if (mondata.modelId > 0)
                {
                    if (modeplayer != null)
                    {
                        modeplayer.SpawnNuiModel(modeplayer.transform, mondata.modelId, 110f);
                        isCreatModeMon = false;
                    }

                }
            }
        }
    }
    //挑战
    public void OnEnterLvl(GameObject go)
    {
        //判断冷却时间
        if (!GUIManager.ActivityHallPanel.cd_lock)
        {
            Cross.Variant levelConf = LoadConfigManager.clientGeneralConfig.GetChallengelvl() ;
            // The challenge level id is the client config's ltpid mapped through the server level
            // config.
            uint ltpid =(uint)LoadConfigManager.svrLevelConfig.GetChallengelvl((uint)levelConf["ltpid"]);
            GUIManager.ScriptEnter.EnterScript_Ladder(ltpid, 0 , (int)LevelManager.Difficulty.NORMAL,getRank()-1 );
      
            GUIManager.ActivityHallPanel._isChallenged = true;
            // cd_lock is set after the entry attempt and is not cleared here; while it stays set,
            // clicks only show the -2800 error text.
            GUIManager.ActivityHallPanel.cd_lock = true;
        }
        else {
            string str = SystemManager.database.GetLanguagePark("ServerErrorCode", "-2800");
            UIToolTipManager.Instance.ShowPopTipMessage(str, PopTipMsgType.SYSMSG_TYPE_RB1);
        }
    }

    void OnClickItem(GameObject go)
    {
        // The click sound plays either way, and ActionOnClick gets this panel only when it is set.
        if(ActionOnClick != null)
        {
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            ActionOnClick(this);
        }
        else
        {
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        }
    }
}
