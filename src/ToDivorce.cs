/*
 * Handles the divorce UI: choosing a divorce type with toggles, confirming it, and answering a
 * partner's divorce request. ToggleValueChange records the selected toggle's object name.
 * OnClickDivorce passes that name to openDivorceBox, which uses it as a language key and as the
 * type that opennextbox matches. OpenDivorceSelect shows the incoming-request dialog and answers
 * through ReplyDivorce, while the two DivorForce methods show result tips.
 */
using UnityEngine;

public class ToDivorce : MonoBehaviour
{
    private string curToggle;

    public int lastlogoff;

    public void ToggleValueChange()
    {
        // Only a toggle turning on in group 302 is recorded; turning one off keeps the last name.
        if (UIToggle.current.value && UIToggle.current.group == 302)
        {
            curToggle = UIToggle.current.gameObject.name;
        }
    }

   public void OpenDivorceSelect()
    {
        string txt=SystemManager.database.GetLanguagePark("marry","Divorce_1");
       
        // Confirming replies true and cancelling replies false.
        UIToolTipManager.Instance.ShowDialogTip(txt, OpenDivorce, OpenfDisagreeDivorce, true, SystemManager.database.GetLanguagePark("ui_text", "tileClanApply_5"), SystemManager.database.GetLanguagePark("ui_text", "tileApplyTeam_3"));
    }

   public void DivorForceSucess()
   {
       string txt=SystemManager.database.GetLanguagePark("marry","DivorceAgree");
       UIToolTipManager.Instance.ShowPopTipMessage(txt, PopTipMsgType.SYSMSG_TYPE_MIDMSG,0,false);
   }

   public void DivorForceDefeated()
   {
       string txt = SystemManager.database.GetLanguagePark("marry", "DivorceForce");
       UIToolTipManager.Instance.ShowPopTipMessage(txt, PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
   }

    void OpenDivorce()
    {
        GameDataManager.marryData.ReplyDivorce(true);
    }

    void OpenfDisagreeDivorce()
    {
        GameDataManager.marryData.ReplyDivorce(false);
    }
    public void DivorceForce()
    {
        string txt = SystemManager.database.GetLanguagePark("marry", "Divorceselect");
    }
    public void DisappearDivrce()
    {
        string txt = SystemManager.database.GetLanguagePark("marry", "DisappearDivrce");
    }

    void openDivorceBox(string data)
    {
        string tips = SystemManager.database.GetLanguagePark("marry", "clickbox");
        string txt = SystemManager.database.GetLanguagePark("marry", data);
        tips = DebugTrace.Printf(tips, txt);
		// The lambda captures data, so confirming runs opennextbox with the chosen type;
		// cancelling does nothing.
		UIToolTipManager.Instance.ShowDialogTip(tips,()=>{opennextbox(data);},null,true,"确 定","取 消");
    }


    void opennextbox(string type)
    {
        // Names other than agreement, force and disappear send nothing; the two forced paths also
        // close the marriage panel.
        if (type == "agreement")
        {
            GameDataManager.marryData.ApplyDivorce();
        }
        if (type == "force")
        {
            GameDataManager.marryData.ForceDivorce(true);
            GUIManager.MarryPanel.CloseMarry();
        }
        if (type == "disappear")
        {
            GameDataManager.marryData.ForceDivorce(false);
            GUIManager.MarryPanel.CloseMarry();
        }
    }
	public void OnClickDivorce()
	{
		// With no selection, a tip is shown and no dialog opens.
		if (string.IsNullOrEmpty(curToggle))
		{
			UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "choseDivorce"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
			return;
		}
		openDivorceBox(curToggle);
	}
}
