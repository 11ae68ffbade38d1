/*
 * Toggles an ad panel: a call while it is open closes it; otherwise it opens, copies the icon
 * sprite and fills two labels from two source labels.
 */
using System;
using UnityEngine;

public class AdController : MonoBehaviour 
{
    public GameObject AdContent;
    public UISprite Icon;
    public UILabel Content1;
    public UILabel Content2;
    public UISprite IconSprite;
    public UILabel txt1;
    public UILabel txt2;

    public void ShowAdContent()
    {
        if (AdContent.activeSelf)
        {
            CloseAdContent();
            return;
        }
        AdContent.SetActive(true);

        Icon.spriteName = IconSprite.spriteName;
        Icon.MakePixelPerfect();

        // Turns literal backslash-n sequences in the source text into real line breaks.
        Content1.text = txt1.text.Replace("\\n", "\n");
        Content2.text = txt2.text.Replace("\\n", "\n");
    }

    public void CloseAdContent()
    {
        AdContent.SetActive(false);
    }
}
