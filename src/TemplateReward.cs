/*
 * Shows one rank bracket's rewards. SetValue stores the data and refreshes the rank label and the
 * item slots, and a null argument changes nothing.
 */
using UnityEngine;

public class TemplateReward : MonoBehaviour {

    public UILabel lableLv;
    public GuiBagItem[] prop;
    private Cross.Variant rnk_awd;


    public void SetValue(Cross.Variant data)
    {
        if (data == null) return;
        this.rnk_awd = data;
        Updata();      
    }

    public void Updata()
    {
        this.SetLv();
        this.SetItem();
    }

    public void SetLv()
    {
        // Ranks in the data start at 0, so 1 is added. minrank 0 with maxrank 0 shows the single
        // rank 1, and minrank 3 with maxrank 9 shows the range 4 to 10.
        int minNum = (int)rnk_awd["minrank"] + 1;
        int maxNum = (int)rnk_awd["maxrank"] + 1;
        if (minNum == maxNum)
        {
            this.lableLv.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("newpanel", "rankdesc"), minNum.ToString());
        }
        else
        {
            this.lableLv.text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("newpanel", "rankdesc1"), minNum.ToString(), maxNum.ToString());
        }
    }

    public void SetItem()
    {
        // Item i fills slot i, so prop needs at least as many slots as there are items. The shown
        // count is cnt times the first modatt's nobpt, or times its first expmin.
        for (int i = 0; i < rnk_awd["itm"].Length; i++)
        {
            prop[i].SetActive(true);
            prop[i].SetValue((int)rnk_awd["itm"][i]["id"]);
            var dataItem = LoadConfigManager.svrItemConfig.get_item_conf((uint)rnk_awd["itm"][i]["id"]);
            if (dataItem["conf"].ContainsKey("modatt"))
            {
                var bigcat = dataItem["conf"]["modatt"][0];
                if (bigcat.ContainsKey("nobpt"))
                {
                    prop[i].SetItemNum((int)rnk_awd["itm"][i]["cnt"] * (int)bigcat["nobpt"], 0);
                }
                else if (bigcat.ContainsKey("exp"))
                {
                    prop[i].SetItemNum((int)rnk_awd["itm"][i]["cnt"] * (int)(bigcat["exp"][0]["expmin"]), 0);
                }
            }          
        }
        // Hides the trailing slots: 4 slots and 2 items hide prop[3] and prop[2].
        for (int i = 0; i < prop.Length - rnk_awd["itm"].Length; i++)
        {
            prop[prop.Length - 1 - i].SetActive(false);
        }
    }
}
