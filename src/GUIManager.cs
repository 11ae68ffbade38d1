// The game's missing GUI manager: lives on the UI root, loads each pad's prefab on first use and opens windows.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serves the game's UI pads as static properties, each backed by one instance made on demand. The
/// first read of a property loads the pad's prefab from Resources at "UI/" plus the type's name,
/// parents it under the root this component sits on, and caches it by type. Later reads return the
/// cached pad until it is destroyed. Awake must have run before any pad or the effect player is
/// read, since both parent new objects under Instance. OpenWindow maps a window type to its pad and
/// shows it, and CheckSystemOpened gates systems by the player's level.
/// </summary>
public class GUIManager : MonoBehaviour
{
    public static GUIManager Instance;
    /// <summary>
    /// Keyed by the pad's type, so each pad type has at most one live instance; being static, it
    /// outlives a single GUIManager.
    /// </summary>
    static readonly Dictionary<Type, PadBase> pads = new Dictionary<Type, PadBase>();

    public static mailPanel MailPanel { get { return Pad<mailPanel>(); } }
    /// <summary>
    /// The compose pad also loads its config on any read that finds _composeConf unset, so callers
    /// always get it with its data.
    /// </summary>
    public static ComposePanel ComposePanel { get { ComposePanel p = Pad<ComposePanel>(); if (p._composeConf == null) p.InitData(); return p; } }
    public static LotteryPanel LotteryPanel { get { return Pad<LotteryPanel>(); } }
    public static CloakConvert CloakConvertPanel { get { return Pad<CloakConvert>(); } }
    static EffectManager effects;
    /// <summary>
    /// The effect player has no prefab: it is built in code as an EffectManager object with a child
    /// UILabel under the UI root. It is rebuilt on the next read once destroyed, since Unity's
    /// object test treats a destroyed component as false.
    /// </summary>
    public static EffectManager effectManager { get { if (!effects) { effects = new GameObject("EffectManager").AddComponent<EffectManager>(); effects.transform.parent = Instance.transform; effects.label = new GameObject("label").AddComponent<UILabel>(); effects.label.transform.parent = effects.transform; } return effects; } }
    public static FriendPanel FriendPanel { get { return Pad<FriendPanel>(); } }
    public static MainGUIPanel MainGUIPanel { get { return Pad<MainGUIPanel>(); } }
    public static chattingroomPanel chattingroomPanel { get { return Pad<chattingroomPanel>(); } }
    public static RoleInfoPanel RoleInfoPanel { get { return Pad<RoleInfoPanel>(); } }
    public static pad_system SystemPanel { get { return Pad<pad_system>(); } }
    public static ChangeNamePanel ChangeNamePanel { get { return Pad<ChangeNamePanel>(); } }
    public static pad_CopyMap pad_CopyMap { get { return Pad<pad_CopyMap>(); } }
    public static CloakPanel PadCloak { get { return Pad<CloakPanel>(); } }
    public static Pad_Trade TradPanel { get { return Pad<Pad_Trade>(); } }
    public static CopyEndPanel CopyEndPanel { get { return Pad<CopyEndPanel>(); } }
    public static CopyGuidePanel CopyGuidePanel { get { return Pad<CopyGuidePanel>(); } }
    public static BagPanel BagPanel { get { return Pad<BagPanel>(); } }
    public static Pad_NewServerActive NewServerActive { get { return Pad<Pad_NewServerActive>(); } }
    public static Pad_FestivalActive FestivalPanel { get { return Pad<Pad_FestivalActive>(); } }
    public static GetItmSuccess GetItmSuccessPanel { get { return Pad<GetItmSuccess>(); } }
    public static FirstRecharge FirstRechargePanel { get { return Pad<FirstRecharge>(); } }
    public static ForgePanel ForgePanel { get { return Pad<ForgePanel>(); } }
    public static SkillPanel SkillPanel { get { return Pad<SkillPanel>(); } }
    public static WuxunPanel WuxunPanel { get { return Pad<WuxunPanel>(); } }
    public static Pad_GetStronger GetStrongerPanel { get { return Pad<Pad_GetStronger>(); } }
    public static FindTreasure FindTreasurePanel { get { return Pad<FindTreasure>(); } }
    public static TutorialPad TutorialPad { get { return Pad<TutorialPad>(); } }
    public static Pad_cutscene TutorialPanel { get { return Pad<Pad_cutscene>(); } }
    public static TaskPanel TaskPanel { get { return Pad<TaskPanel>(); } }
    public static UIExperienceTip ExperiencePanel { get { return Pad<UIExperienceTip>(); } }
    public static ActivityHallPanel ActivityHallPanel { get { return Pad<ActivityHallPanel>(); } }
    public static TaijiPanel taijiPan { get { return Pad<TaijiPanel>(); } }
    public static ShopPanel PadShop { get { return Pad<ShopPanel>(); } }
    public static Pad_GetTreasure GetTreasure { get { return Pad<Pad_GetTreasure>(); } }
    public static pad_rank PadRank { get { return Pad<pad_rank>(); } }
    public static Pad_TeamConfirm TeamConfirmPanel { get { return Pad<Pad_TeamConfirm>(); } }
    public static Teampanel Teampanel { get { return Pad<Teampanel>(); } }
    public static GUIScriptEnter ScriptEnter { get { return Pad<GUIScriptEnter>(); } }
    public static Pad_CrossServiceHall crossServiceHall { get { return Pad<Pad_CrossServiceHall>(); } }
    public static PlayCrapsPanel PadPlayCraps { get { return Pad<PlayCrapsPanel>(); } }
    public static Pad_Marry MarryPanel { get { return Pad<Pad_Marry>(); } }
    public static HeadsDisplay headsDisplay;

    void Awake()
    {
        Instance = this;
        // The static cache may still hold pads from an earlier root; clearing it makes every pad
        // load again under this root.
        pads.Clear();
    }

    static T Pad<T>() where T : PadBase
    {
        PadBase pad;
        // The null test uses Unity's comparison, so a pad whose object was destroyed counts as
        // missing and is loaded anew.
        if (pads.TryGetValue(typeof(T), out pad) && pad != null) return (T)pad;
        GameObject prefab = (GameObject)Resources.Load("UI/" + typeof(T).Name);
        // The prefab is switched off before it is copied so the copy starts inactive and its Awake
        // waits until the pad is in the cache; the prefab is switched back on right after, leaving
        // the loaded asset as it was.
        prefab.SetActive(false);
        GameObject go = Instantiate(prefab);
        prefab.SetActive(true);
        go.name = typeof(T).Name;
        // Assigning the parent keeps the world scale, so the local scale is reset to one to match
        // the prefab under a scaled root.
        go.transform.parent = Instance.transform;
        go.transform.localScale = Vector3.one;
        T t = go.GetComponent<T>();
        pads[typeof(T)] = t;
        // Awake runs at load, with the pad already registered; the pad is off meanwhile, so its OnEnable runs only when it is shown.
        t.enabled = false;
        go.SetActive(true);
        go.SetActive(false);
        t.enabled = true;
        return t;
    }

    public void _LoadTexture(string iconName, UISprite sprite) { sprite.spriteName = iconName; }

    // A system opens at its level in client_general common "system_open_<name>"; one not listed is open.
    public bool CheckSystemOpened(string name)
    {
        Cross.Variant lvl = LoadConfigManager.clientGeneralConfig.GetCommonConf("system_open_" + name);
        // For example, with "system_open_compose" set to 30, a level 29 player gets false and a
        // level 30 player gets true; a missing entry gives true at any level.
        return lvl == null || PlayerManager.characterInfo.level >= lvl._uint;
    }

    public UIAtlas GetPreloadedAtlas(string atlasName) { return PreLoadUIManager.Instance.GetPreloadedAtlas(atlasName); }

    // flag: the caller asks to come back when the window closes (PadBase.needCallBack does that).
    public static void OpenWindow(open_window_type type, bool flag) { OpenWindow(type); }

    /// <summary>
    /// Each case reads the pad's property, which loads the pad on first use, then shows it. The
    /// forge pad opens on page 0, or page 1 for ForgePanelInlay, and the cloak convert and marriage
    /// pads get their own second argument (0 and 1).
    /// </summary>
    public static void OpenWindow(open_window_type type)
    {
        switch (type)
        {
            case open_window_type.MailPanel: MailPanel.ShowPad(true); break;
            case open_window_type.CloakPanel: PadCloak.ShowPad(true); break;
            case open_window_type.BagPanel: BagPanel.ShowPad(true); break;
            case open_window_type.CopyMapPanel: pad_CopyMap.ShowPad(true); break;
            case open_window_type.TutorialPanel: TutorialPanel.ShowPad(true); break;
            case open_window_type.ExperiencePanel: ExperiencePanel.ShowPad(true); break;
            case open_window_type.ComposePanel: ComposePanel.ShowPad(true); break;
            case open_window_type.CloakConvertPanel: CloakConvertPanel.ShowPad(true, 0); break;
            case open_window_type.FriendPanel: FriendPanel.ShowPad(true); break;
            case open_window_type.MainGUIPanel: MainGUIPanel.ShowPad(true); break;
            case open_window_type.chattingroomPanel: chattingroomPanel.ShowPad(true); break;
            case open_window_type.SystemPanel: SystemPanel.ShowPad(true); break;
            case open_window_type.ActivityHallPanel: ActivityHallPanel.ShowPad(true); break;
            case open_window_type.RankPanel: PadRank.ShowPad(true); break;
            case open_window_type.Teampanel: Teampanel.ShowPad(true); break;
            case open_window_type.ShopPanel: PadShop.ShowPad(true); break;
            case open_window_type.ForgePanel: ForgePanel.ShowPad(true, 0); break;
            case open_window_type.ForgePanelInlay: ForgePanel.ShowPad(true, 1); break;
            case open_window_type.PlayCrapsPanel: PadPlayCraps.ShowPad(true); break;
            case open_window_type.NewServerActivePanel: NewServerActive.ShowPad(true); break;
            case open_window_type.FirstRechargePanel: FirstRechargePanel.ShowPad(true); break;
            case open_window_type.GetItemSuessPanel: GetItmSuccessPanel.ShowPad(true); break;
            case open_window_type.MarryPanel: MarryPanel.ShowPad(true, 1); break;
            case open_window_type.Treasure: FindTreasurePanel.ShowPad(true); break;
            case open_window_type.FestivalPanel: FestivalPanel.ShowPad(true); break;
            case open_window_type.GetStrongerPanel: GetStrongerPanel.ShowPad(true); break;
            case open_window_type.TaskPanel: TaskPanel.ShowPad(true); break;
            case open_window_type.CrossServiceHall: crossServiceHall.ShowPad(true); break;
            // A type with no case here only logs a warning and opens nothing.
            default: Debug.LogWarning("OpenWindow: no pad for " + type); break;
        }
    }
}
