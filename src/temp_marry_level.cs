/*
 * Shows one marriage level entry from a Variant: difficulty label, stone and closeness values, a
 * lock or unlock sprite, and state markers.
 */
using UnityEngine;
using Cross;
public class temp_marry_level : MonoBehaviour {

	public UILabel Level;
	public GameObject State;
    public GameObject lockl;

	public UISprite Curdesc;
	public UILabel Stone;
	public UILabel Sweetpt;
	public GameObject passed;
	public void SetPass()
	{
		// SetData hides passed again, so this must run after SetData to take effect.
		Curdesc.spriteName = string.Empty;
		passed.SetActive(true);
	}
    public void SetData(Variant data)
    {
        if (data != null)
        {
            passed.SetActive(false);
            Level.text = SystemManager.database.GetLanguagePark("newpanel", "toollevel" + data["diff"]._str);
            Stone.text = SystemManager.database.GetLanguagePark("newpanel", "marryStone") + data["stone"]._str;
            Sweetpt.text = SystemManager.database.GetLanguagePark("newpanel", "closeValue") + data["sweetpt"]._str;
            // "show" equal to 1 unlocks the entry and uses the "unlock" sprite. Any other value
            // shows the lock and the "lock" sprite.
            if (data["show"]._int == 1)
            {
                lockl.SetActive(false);
                Curdesc.spriteName = data["unlock"]._str;
            }
            else
            {
                Curdesc.spriteName = data["lock"]._str;
				lockl.SetActive(true);
            }
            if (data["state"]._int == 1)
            {
                State.gameObject.SetActive(false);
            }
            else
            {
                State.gameObject.SetActive(true);
            }
			// A "sucess" value of 1 overrides the earlier checks: State is shown and the lock is
			// hidden whatever "state" and "show" said.
			if (data.ContainsKey("sucess") && data["sucess"]._int == 1)
			{
				State.gameObject.SetActive(true);
				lockl.SetActive(false);
			}
        }
    }
}
