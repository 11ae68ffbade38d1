/*
 * One row in a team join request list that shows the requester's name, level and head sprite;
 * selecting it passes the stored request to the team tip.
 */
using UnityEngine;

public class temp_add_join : MonoBehaviour {

    public UILabel PlayerName; //名字
    public UISprite HeadSp; //头像
    public UILabel PowerValue;
    public GameObject baffle;

    private team_join_reqs _tmpData;
    public void SetData(team_join_reqs reqsData)
    {
        _tmpData = reqsData;
        _setName(reqsData.name);
        // The level goes into PowerValue, the same label that setVlaue later fills with combat
        // power.
        _setlevel(reqsData.level.ToString());
       _setheadSpName((int)_tmpData.sex, _tmpData.camp, (int)_tmpData.carr);

    }
  

    /// <summary>
    /// Empty or null text leaves the previous label text in place.
    /// </summary>
    void _setName(string txt)
    {
        if (!string.IsNullOrEmpty(txt))
        {
                PlayerName.text = txt;
        }
    }

    void _setlevel(string txt)
    {
        if (!string.IsNullOrEmpty(txt))
        {
            PowerValue.text = txt;
        }
    }

    void setVlaue(uint cid,NetSocket.Request.s2c_query_ply_info_res data)
    {
        _setheadSpName((int)data.sex, data.camp, (int)data.carr);
        _setPowerVlue((int)data.combpt);
        // Once the queried player info has been applied, the player id is dropped from the remote
        // manager's backActlist.
        if (RemotePlayerManager.Instance.backActlist.ContainsKey(cid))
        {
            RemotePlayerManager.Instance.backActlist.Remove(cid);
        }
    }
    /// <summary>
    /// Camp 0 uses a sprite chosen by sex alone; otherwise career, sex and camp are joined, so carr
    /// 2, sex 1 and camp 3 give head_2_1_3.
    /// </summary>
    void _setheadSpName(int sex, uint camp, int carr = 0)
    {
        if (HeadSp != null)
        {
            if (camp == 0)
            {
				HeadSp.spriteName = string.Concat("head_",sex);
            }
            else
            {
				HeadSp.spriteName = string.Concat("head_",carr.ToString(),"_",sex,"_",camp);
            }
        }
    }
    void _setPowerVlue(int value)
    {
        PowerValue.text = value.ToString();
    }

    public void OnClickSelect()
    {
        UIToolTipManager.Instance.ToolTeamTip.SelectTeamTip(_tmpData);
    }
}
