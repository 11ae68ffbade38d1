/*
 * Drives the nine-floor tower copy-map panel: it fills the floor tiles, labels, drop-item slots
 * and chapter art from data passed in, and keeps a player 3D model on the tile below the selected
 * floor. The model is spawned a short delay after SetPlayer3DShow, then moved by SetTowerTileInfo
 * and SetCha3DVsb. It is hidden when the sweep panel is open or when the cloak or score-shop pads
 * are opened from here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Cross;

public class NineContent : MonoBehaviour
{
    public Transform FatherPos;
    public GuiModelBag ModelTrans;
    public Transform modelWorld;
    public UILabel ResetCnt;//推塔剩余重置次数
    public UILabel RestBuyCnt;//推塔剩余可购买次数
    public Transform ItemList;//掉落物的展示
    public TextureManager IndexLevel;
    public UILabel CarAnnMax;
    public UILabel FirstPassName;
    public Transform HideTransform;
    public UISpriteAnimation Effect;
    /// <summary>
    /// Set by OpenCloak: true only when OpenCloak hid a model that was visible, false when the
    /// model was already hidden.
    /// </summary>
    public bool flag = false;
    /// <summary>
    /// CreatModel is called by name through Invoke 0.05 seconds later, so renaming that method
    /// silently breaks the call.
    /// </summary>
    public void SetPlayer3DShow( )
    {
        //模型位置设定
        this.Invoke("CreatModel", 0.05f);
    }

    void CreatModel()
    {

        // Builds the model under ModelTrans from the current PlayerManager.characterInfo
        // appearance and equipment.
        ModelTrans.SpawnGuiCharModel(ModelTrans.transform, PlayerManager.characterInfo.carr,
                                                                                 (int)(PlayerManager.characterInfo.sex),
                                                                                PlayerManager.characterInfo.clothing,
                                                                                PlayerManager.characterInfo.weapon_right_,
                                                                                90f, PlayerManager.characterInfo.isEduCloth,
                                                                                PlayerManager.characterInfo.isEduWeapon);
    }
    public void SetCha3DVsb(bool isshow)
    {
        // Hiding moves the model under HideTransform instead of deactivating it. Showing only
        // activates it and leaves its parent unchanged.
        if (!isshow)
        {
            ModelTrans.transform.parent = HideTransform;
            ModelTrans.transform.localPosition = Vector3.one;
        }
        else
        {
            ModelTrans.gameObject.SetActive(true);
        }
    }
    public void SetTowerTileInfo(List<Variant> dataArr)
    {
        // FatherPos must have at least dataArr.Count children, because GetChild(i) is called for
        // every entry.
        if (FatherPos != null&&dataArr.Count>0)
        {
            for (int i = 0; i < dataArr.Count; i++)
            {
                    FatherPos.GetChild(i).gameObject.SetActive(true);
                    
                    FatherPos.GetChild(i).name = dataArr[i]["index"]._str;

                    // The floor name goes into each tile's fourth child (index 3).
                    FatherPos.GetChild(i).GetChild(3).GetComponent<UILabel>().text = dataArr[i]["lvlname"]._str;
                    if (dataArr[i]["select"]._bool)
                    {
                        GUIManager.pad_CopyMap.RefreshTowerDropItemPage(dataArr[i]);
                        // The model stands on the previous tile's third child (index 2). If entry
                        // 3 is selected, it goes on tile 2. If entry 0 is selected, it is parked
                        // under HideTransform.
                        if (i-1 >= 0)
                        {
                            ModelTrans.transform.parent = FatherPos.GetChild(i-1).GetChild(2);
                            // While the sweep panel is open, the model stays inactive so it does
                            // not show over that panel.
                            if (GUIManager.pad_CopyMap.nineSweepPanel.gameObject.activeSelf)
                            {
                                ModelTrans.gameObject.SetActive(false);
                            }
                            else
                            {
                                ModelTrans.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            ModelTrans.transform.parent = HideTransform;   
                        }
                        ModelTrans.transform.localPosition = Vector3.one;
                    }

            }
        }
        // Tiles beyond the data are switched off. With 5 entries and 9 children, children 5 to 8
        // are hidden.
        if (dataArr.Count < FatherPos.childCount)
        {
            for (int i = dataArr.Count; i < FatherPos.childCount; i++)
            {
                FatherPos.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void SetResetCnt(string txt)
    {
        if (ResetCnt != null)
        {
            ResetCnt.text = txt;
        }
    }

    public void SetRestBuyCnt(string txt)
    {
        if (RestBuyCnt != null)
        {
            RestBuyCnt.text = txt;
        }
    }

    /// <summary>
    /// Slot i shows entry i's tpid. ItemList needs at least data.Count children, and any extra
    /// slots keep their old items.
    /// </summary>
    public void SetDropAwd(List<Variant> data)
    {
        if (ItemList != null)
        {
            for (int i = 0; i < data.Count; i++)
            {
                ItemList.GetChild(i).GetComponent<GuiBagItem>().SetValue(data[i]["tpid"]._int32);
                
            }
        }
    }

    public void SetCurFloor(string cur,string max)
    {
        if (CarAnnMax != null)
        {
            // For example, "3" and "9" become "3/9层".
            CarAnnMax.text = cur+"/"+max+"层";
        }
    }

    /// <summary>
    /// Chapters 1 to 9 map to distinct texture names. Any other value, including 0, falls back to
    /// chapter 1's texture.
    /// </summary>
    public static string ReturnChaperIndex(int chaper)
    {
        switch (chaper)
        {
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
            default:
                return "yi";
        }
        }
    public void SetChapter(int chaper)
    {
        IndexLevel.LoadTextureNow(ReturnChaperIndex(chaper));

        // The animation is reset first so that, after the prefix changes, it plays the new
        // chapter's frames from the start. RebuildSpriteList is needed to pick up sprites matching
        // the new prefix.
        Effect.ResetToBeginning();
        Effect.namePrefix = "第" + chaper.ToString() + "重天_";
        Effect.RebuildSpriteList();
        Effect.Play();
        
    }

    /// <summary>
    /// Intentionally empty; the floor text is not shown by this panel.
    /// </summary>
    public void SetFloorTxt(string txt)
    {
    }

    public void SetFirstPass(string txt)
    {
        if (FirstPassName != null)
        {
            FirstPassName.text = txt;
        }
    }

    public void OpenCloak()
    {
        if (ModelTrans.gameObject.activeSelf)
        {
            flag = true;
            ModelTrans.gameObject.SetActive(false);
        }
        else
        {
            flag = false;
        }
        // Clears PadBase's static cached pad and callback before opening the next pad.
        PadBase.cachePb = null;
        PadBase.callback = null;
        PadBase.needCallBack = true;
        GUIManager.PadCloak.ShowPad(true);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    public void OpenScoreShop()
    {
        // Unlike OpenCloak, this hides the model unconditionally and leaves flag unchanged.
        ModelTrans.gameObject.SetActive(false);
        PadBase.cachePb = null;
        PadBase.callback = null;
        PadBase.needCallBack = true;
        GUIManager.CloakConvertPanel.ShowPad(true,0);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
}
