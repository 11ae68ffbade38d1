// The game's missing GUI manager: lives on the UI root, loads each pad's prefab on first use and opens windows.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    public static GUIManager Instance;
    static readonly Dictionary<Type, PadBase> pads = new Dictionary<Type, PadBase>();

    public static mailPanel MailPanel { get { return Pad<mailPanel>(); } }
    public static FriendPanel FriendPanel { get { return Pad<FriendPanel>(); } }
    public static MainGUIPanel MainGUIPanel { get { return Pad<MainGUIPanel>(); } }
    public static chattingroomPanel chattingroomPanel { get { return Pad<chattingroomPanel>(); } }
    public static RoleInfoPanel RoleInfoPanel { get { return Pad<RoleInfoPanel>(); } }
    public static pad_system SystemPanel { get { return Pad<pad_system>(); } }
    public static ChangeNamePanel ChangeNamePanel { get { return Pad<ChangeNamePanel>(); } }
    public static pad_CopyMap pad_CopyMap { get { return Pad<pad_CopyMap>(); } }
    public static Pad_Trade TradPanel { get { return Pad<Pad_Trade>(); } }
    public static CopyEndPanel CopyEndPanel { get { return Pad<CopyEndPanel>(); } }
    public static CopyGuidePanel CopyGuidePanel { get { return Pad<CopyGuidePanel>(); } }
    public static BagPanel BagPanel { get { return Pad<BagPanel>(); } }
    public static HeadsDisplay headsDisplay;

    void Awake()
    {
        Instance = this;
        pads.Clear();
    }

    static T Pad<T>() where T : PadBase
    {
        PadBase pad;
        if (pads.TryGetValue(typeof(T), out pad) && pad != null) return (T)pad;
        GameObject go = (GameObject)Instantiate(Resources.Load("UI/" + typeof(T).Name));
        go.name = typeof(T).Name;
        go.transform.parent = Instance.transform;
        go.transform.localScale = Vector3.one;
        go.SetActive(false);
        T t = go.GetComponent<T>();
        pads[typeof(T)] = t;
        return t;
    }

    public void _LoadTexture(string iconName, UISprite sprite) { sprite.spriteName = iconName; }

    public UIAtlas GetPreloadedAtlas(string atlasName) { return Resources.Load<UIAtlas>("Atlas/" + atlasName); }

    public static void OpenWindow(open_window_type type)
    {
        switch (type)
        {
            case open_window_type.MailPanel: MailPanel.ShowPad(true); break;
            case open_window_type.FriendPanel: FriendPanel.ShowPad(true); break;
            case open_window_type.MainGUIPanel: MainGUIPanel.ShowPad(true); break;
            case open_window_type.chattingroomPanel: chattingroomPanel.ShowPad(true); break;
            case open_window_type.SystemPanel: SystemPanel.ShowPad(true); break;
            default: Debug.LogWarning("OpenWindow: no pad for " + type); break;
        }
    }
}
