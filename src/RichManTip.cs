/*
 * Shows a text tip and, while the PadPlayCraps panel is active in the hierarchy, hides its
 * ShaiziTrs and RoleTrs objects until CloseTip shows them again.
 */
using UnityEngine;

/// <summary>
/// 与GUIManager.PadPlayCraps功能关联。
/// </summary>
public class RichManTip : MonoBehaviour {
    public UILabel Desc;
    public RichManTip() { }

    public void ShowRichManTip ( string data )
    {
        Desc.text = data;
        gameObject.SetActive(true);
        if (GUIManager.PadPlayCraps.gameObject.activeInHierarchy)
        {
            GUIManager.PadPlayCraps.ShaiziTrs.SetActive(false);
            GUIManager.PadPlayCraps.RoleTrs.gameObject.SetActive(false);
        }
    }
    public void CloseTip()
    {
        gameObject.SetActive(false);
        // If PadPlayCraps went inactive after the tip opened, those two objects are not shown
        // again here.
        if (GUIManager.PadPlayCraps.gameObject.activeInHierarchy)
        {
            GUIManager.PadPlayCraps.ShaiziTrs.SetActive(true);
            GUIManager.PadPlayCraps.RoleTrs.gameObject.SetActive(true);
        }
    }
}
