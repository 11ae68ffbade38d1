/*
 * One mail row holding its labels, icons and ids. When its toggle turns on, it opens the mail
 * through the mail panel, using SelectCardMial for ids above 100000 and SelectMail otherwise, and
 * hides the mask; when turned off, it shows the mask.
 */
using UnityEngine;


public class template_mail : MonoBehaviour
{
    public UILabel dayText;

    public UISprite icon;

    public UISprite typeicon;

    public UILabel typetext;

    public UISprite mask;

    public uint id = 0;

    public uint glbmail = 0;
    public void OnClickMail()
    {
        if (UIToggle.current.value == true)
        {
            if (id > 100000)//如果是月卡
            {

                GUIManager.MailPanel.SelectCardMial(id);
                NGUITools.SetActive(mask.gameObject, false);
                
            }
            else
            {
                GUIManager.MailPanel.SelectMail(id, glbmail);
                NGUITools.SetActive(mask.gameObject, false);

            }
        }
        else
        {NGUITools.SetActive(mask.gameObject, true);
        }
    }
}
