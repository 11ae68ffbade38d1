/*
 * Single global instance that handles Escape: if any pad is open it closes all of them, otherwise
 * it shows a quit dialog whose confirm calls Application.Quit. ShowExit does the same on demand.
 */
using UnityEngine;

public class exit_control : MonoBehaviour
{

    public UIToolBoxTip toolbox;
    static private exit_control _instance;
    static public exit_control instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        // A newer instance replaces the old one; Destroy gets the previous component, not its
        // GameObject.
        if (_instance != null)
        {
            Destroy(_instance);
            _instance = null;
        }
        _instance = this;
    }
    void Update()
    {
        // Without a toolbox, Escape does nothing, even when pads are open.
        if (Input.GetKeyUp(KeyCode.Escape) && toolbox != null)
        {
            if (PadBase.activePadBaseList.Count > 0)
            {
                // ShowPad(false) removes the pad from activePadBaseList, so the loop runs from the end.
                for (int i = PadBase.activePadBaseList.Count - 1; i >= 0; i--)
                {
                    PadBase.activePadBaseList[i].ShowPad(false);
                }
            }
            else
            {
                toolbox.Show(string.Empty, SystemManager.database.GetLanguagePark("gameleave", "1"), () => { Application.Quit(); });
            }
        }
    }
    /// <summary>
    /// 退出游戏弹窗
    /// </summary>
    public void ShowExit()
    {
        if (PadBase.activePadBaseList.Count > 0)
        {
            // Closes pads from the end for the same reason as in Update.
            for (int i = PadBase.activePadBaseList.Count - 1; i >= 0; i--)
            {
                PadBase.activePadBaseList[i].ShowPad(false);
            }
        }
        else if (toolbox != null)
        {
            toolbox.Show(string.Empty, SystemManager.database.GetLanguagePark("gameleave", "1"), () => { Application.Quit(); });
        }
    }
}
