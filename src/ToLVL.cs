/*
 * Fills the marriage level panel from Cross.Variant data: level rows with passed marks, reward
 * slots, remaining attempts and state text. The enter button is forwarded to the marriage panel as
 * an event.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToLVL : MonoBehaviour
{
    public Transform AwdParent;
    public Transform lvlParent;
    public UILabel CurLeftTimes;
    public UILabel CurState;


    public void SetDataArray(List<Cross.Variant> data,int index)
    {
        if (data != null && data.Count > 0)
        {
            // Child i of lvlParent shows data[i], and rows before index are marked passed; for
            // example, index 2 marks rows 0 and 1. lvlParent needs at least data.Count children.
            for (int i = 0; i < data.Count; i++)
            {
                lvlParent.GetChild(i).GetComponent<temp_marry_level>().SetData(data[i]);
                if (i < index)
                {
                    lvlParent.GetChild(i).GetComponent<temp_marry_level>().SetPass();
                }
            }
        }
    }

    public void showMarryLvl(List<Cross.Variant> curlvl)
    {
        // Each reward entry fills one slot with its id and count, extra slots are hidden, and
        // entries beyond the slot count are not shown.
        for (int i = 0; i < AwdParent.childCount; i++)
        {
            if (i < curlvl.Count)
            {
                AwdParent.GetChild(i).gameObject.SetActive(true);
                AwdParent.GetChild(i).GetComponent<GuiBagItem>().SetValue(curlvl[i]["id"]._int);
                AwdParent.GetChild(i).GetComponent<GuiBagItem>().SetItemNum(curlvl[i]["cnt"]._int, 0);
            }
            else
            {
                AwdParent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void showMissionCnt(Cross.Variant data)
    {

        string des = string.Empty;
        if (data["ramcnt"]._int > 0)
        {
            // The leftcnt text is formatted with ramcnt read as a string.
            des = DebugTrace.Printf(SystemManager.database.GetLanguagePark("scriptenter", "leftcnt"), data["ramcnt"]._str);
        }
        else
        {
            des = DebugTrace.Printf(SystemManager.database.GetLanguagePark("scriptenter", "leftcnt"), data["ramcnt"]._str);
        }

        CurLeftTimes.text = des;
    }
    public void showMissiontime(Cross.Variant data)
    {
        // Null data leaves the state label as it was; otherwise the label shows missionstate
        // followed by isopen.
        if (data != null)
        {
            string c = string.Empty;

            if (data["state"]._int == 1)
            {
                c = data["missionstate"]._str + data["isopen"]._str;;
            }
            else
            {
                c = data["missionstate"]._str + data["isopen"]._str; ;
            }
            CurState.text = c;
        }
    }

    public void OnClickEnter()
    {
        // Sends the entermarrylvl event with a null payload.
        GUIManager.MarryPanel.marryInfoEventCallBack("entermarrylvl", null);
    }
}
