/*
 * Shows one teammate in a team list: SetPlayerData stores the record, then fills the head sprite
 * and name, or hides ShowMsg when given null. SetTeamLeader and SetWait toggle indicators
 * afterwards, and SetWait records readiness read back through isRead.
 */
using System.Xml.Serialization;
using UnityEngine;

public class playerItem : MonoBehaviour
{
    public GameObject ShowMsg;
    public UILabel PlayerName;
    public UISprite headSpriteName;
    public GameObject Leader;
    public GameObject wait;
    public GameObject ready;

    team_teammate _data;
    uint cid;
    bool _isReady;

    string plName;

    // Use this for initialization
    void Start()
    {
    }

    public void SetPlayerData(team_teammate data)
    {
        _data = data;
        // On null only ShowMsg is hidden; cid and the widgets keep earlier values.
        if (data == null)
        {
            ShowMsg.SetActive(false);
            return;
        }
        // Set before _setPlayerName, which compares it with the local character's cid.
        cid = data.cid;

        Leader.SetActive(false);
        _setheadSpriteName((int)data.sex, data.camp, (int)data.carr);
        _setPlayerName(data.name);
        ShowMsg.SetActive(true);
    }

    public team_teammate data
    {
        get { return _data; }
    }

    // 设置队长
    public void SetTeamLeader(bool b)
    {
        Leader.SetActive(b);
    }

    public void SetWait(bool b)
    {
        wait.SetActive(b);
        ready.SetActive(!b);
        // Readiness is the inverse of waiting, so wait and ready never show together.
        _isReady = !b;
    }

    public bool isRead
    {
        get { return _isReady; }
    }

    public string plname
    {
        get { return plName; }
    }

    void _setPlayerName(string txt)
    {
        if (PlayerName != null)
        {
            // Taken from data.name, not the txt argument.
            plName = data.name;
            if (PlayerManager.characterInfo.cid == cid)
            {
                PlayerName.text = "[00ff00]" + txt + "[-]";
            }
            else
            {
                PlayerName.text = txt;
            }
        }
    }

    void _setheadSpriteName(int sex, uint camp, int carr=0)
    {
        if (headSpriteName != null)
        {
            // Example: sex 1, camp 0 gives "head_1"; carr 2, sex 1, camp 3 gives "head_2_1_3".
            if (camp == 0) headSpriteName.spriteName = "head_" + sex;
            else
            {
                headSpriteName.spriteName = "head_" + carr + "_" + sex + "_" + camp;
            }
        }
    }
}
