/*
 * One row of the friend list. UpdateData fills the labels and sprites from a msg_buddy and stores
 * the list type, which OnClickOpt uses to add a recommended player directly or to open
 * FriendPanel's option menu. In delete mode, IntoSelectModel swaps the action button for a check
 * box, and SelectAct copies the box's value into the flag that GetSelectState returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class template_firend : MonoBehaviour {

    public UISprite head;
    public UILabel name;
    public UILabel level;
    public UILabel carr;
    public UILabel score;
    public UILabel btn_tex_off;
    public UISprite mask;
    public UIButton btn_offLien;
    public UISprite camp;
    public GameObject lable;
    public GameObject lable1;
    public GameObject msgObj;

    public GameObject DeleteSelectTog;

    private bool selected;
    private msg_buddy buddy;
    private uint _type;

    public void OnClickOpt()
    {
        if (_type == MsgSerDefine.SERIAL_ID_BECOME_FRIEND)
        {
            // Recommended rows add the player as a buddy, then remove the matching entries from
            // the list returned by getaddFriendList, in place.
            GameDataManager.buddyData.add_buddy(buddy.fcid, MsgSerDefine.SERIAL_ID_BUDDY);
            List<msg_buddy> _msgList = GameDataManager.buddyData.getaddFriendList();
            for (int i = 0; i < _msgList.Count; i++)
            {
                if (_msgList[i].fcid == buddy.fcid)
                {
                    _msgList.Remove(_msgList[i]);
                }
            }
        }
        else
        {
            GUIManager.FriendPanel.SetChoseCid(buddy, _type);
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }

    public void UpdateData(msg_buddy data, int type)
    {
        DeleteSelectTog.SetActive(false);
        btn_offLien.gameObject.SetActive(true);
        // Kept for OnClickOpt, which decides between adding directly and opening the menu.
        _type = (uint)type;
        name.text = data.name;
        level.text = data.lvl.ToString() + SystemManager.database.GetLanguagePark("newpanel", "level");

        String pre = String.Empty;
        // A carrlvl above zero adds the transfer name in parentheses, looked up by "transfar_"
        // plus carrlvl; for example, carrlvl 2 uses the key transfar_2.
        if (data.carrlvl > 0)
        {
            pre = "(" + SystemManager.database.GetLanguagePark("transfer", "transfar_"+data.carrlvl) + ")";
        }
        
        carr.text = pre + UIUtility.DecodeCarrNew(APP.createGroup("carr", data.carr, "camp", data.camp, "carrlvl", data.carrlvl));
        score.text = data.combpt.ToString();
        buddy = data;
        // Built from carr, sex and camp; for example, carr 3, sex 1, camp 2 gives "head_3_1_2".
        head.spriteName = "head_" + data.carr + "_" + data.sex + "_" + data.camp;
        // Camp 1 gets one sprite; any other camp value gets the other.
        camp.spriteName = data.camp == 1 ? "正" : "邪";
        // An online value of 0 covers the row with the mask.
        if (data.online == 0)
        {
            NGUITools.SetActive(mask.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(mask.gameObject, false);
        }
        // Recommended rows show lable or lable1 depending on isAddfriend and set msgObj at y -2;
        // other rows hide both and set it at y -11.2.
        if (type == MsgSerDefine.SERIAL_ID_BECOME_FRIEND)
        {
            btn_tex_off.text = SystemManager.database.GetLanguagePark("buddy", "addFriend");
            lable.SetActive(data.isAddfriend);
            lable1.SetActive(!data.isAddfriend);
            msgObj.transform.localPosition = new Vector3(0f, -2, 0f);
        }
        else
        {
            btn_tex_off.text = SystemManager.database.GetLanguagePark("ui_text", "mdlg_welfare_act_3_3");
            lable.SetActive(false);
            lable1.SetActive(false);
            msgObj.transform.localPosition = new Vector3(0f, -11.2f, 0f);
        }
        
    }
    /// <summary>
    /// 点击删除按钮
    /// </summary>
    public void IntoSelectModel(bool flag)
    {
        // The check box and the action button are never shown together.
        DeleteSelectTog.SetActive(flag);
        btn_offLien.gameObject.SetActive(!flag);
        DeleteSelectTog.GetComponent<UIToggle>().value = false;//每次都不勾选
    }
    /// <summary>
    /// 选中时候
    /// </summary>
    public void SelectAct()
    {
        // selected changes only here, so GetSelectState returns the last value read by SelectAct.
        selected = DeleteSelectTog.GetComponent<UIToggle>().value;
    }

    public bool GetSelectState()
    {
        return selected;
    }
}
