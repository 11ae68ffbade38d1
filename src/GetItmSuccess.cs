/*
 * Shows a popup of received items from a comma-separated string of alternating item id and count,
 * only while needshow is set; each call clears needshow.
 */
using UnityEngine;

public class GetItmSuccess : PadBase
{
    public GameObject SussesPage;
    public Transform ItemContent;
    public bool needshow;

    public void _setItems(string items)
    {
        if (needshow)
        {
            if (!string.IsNullOrEmpty(items))
            {
                ShowPad(true);
                // For example, "101,2,205,1" fills two rows: 101 with X2 and 205 with X1; a
                // trailing odd entry is ignored by Length/2.
                string[] arry = items.split(",");
                // All rows are hidden first, so rows from an earlier, longer list do not stay
                // visible.
                for (int i = 0; i < ItemContent.childCount; i++)
                {
                    ItemContent.GetChild(i).gameObject.SetActive(false);
                }
                for (int i = 0; i < arry.Length/2; i++)
                {
                    ItemContent.GetChild(i).GetChild(0).GetComponent<GuiBagItem>().SetValue(System.Convert.ToInt32(arry[2*i]));
                    ItemContent.GetChild(i).GetChild(1).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("itemname", arry[2 * i]);
                    ItemContent.GetChild(i).GetChild(2).GetComponent<UILabel>().text = "X" + arry[2 * i + 1];
                    ItemContent.GetChild(i).gameObject.SetActive(true);

                }
            }
            // The flag is cleared even when the string was empty and nothing was shown.
            needshow = false;
        }
    }

    public void OnclickClose()
    {
        ShowPad(false);
    }
    
}
