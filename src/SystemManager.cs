// The game's start class, on the first scene object: loads settings, configs and texts, creates the managers and data stores, connects and builds the UI root.
using System;
using System.Collections;
using System.IO;
using System.Text.Json;
using Mogo.Util;
using UnityEngine;

public class SystemManager : MonoBehaviour
{
    public class LoadingScreen : MonoBehaviour
    {
        public Action LoadOverAct;
    }

    public static SystemManager instance;
    public static GameDatabase database;
    public static string assetEnd = ".assetbundle";
    public static string AssetIp;
    public static int charCreateLevel;
    public static bool IsChangingMap;
    public static LoadingScreen Loading;
    public static XLua.LuaEnv luaEnv;

    // Set by the host before the start object is created; 0 keeps the port from settings.json.
    public static int serverPort;
    public static string dataDir = Path.Combine(AppContext.BaseDirectory, "Data");

    void Awake()
    {
        instance = this;
        JsonElement settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataDir, "settings.json"))).RootElement;
        string host = settings.GetProperty("host").GetString();
        AssetIp = host;
        int port = serverPort > 0 ? serverPort : settings.GetProperty("port").GetInt32();

        LoadConfigManager.Load(dataDir);
        database = new GameDatabase(dataDir);

        PadBase.activePadBaseList.Clear();
        PadBase.activePadBaseListClone.Clear();
        PadBase.needCallBack = false;
        PadBase.callback = null;
        PadBase.cachePb = null;
        PlayerManager.Instance = new PlayerManager();
        MonsterManager.Instance = new MonsterManager();
        PlayerManager.characterInfo = new RoleInfo();
        PlayerManager.bagPacks = new BagPacks();

        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<GUIManager>();
        AddChild(uiRoot, "UIToolTipManager").AddComponent<UIToolTipManager>();
        ((GameObject)Instantiate(Resources.Load("UI/GuiBagItemTools"))).transform.parent = uiRoot.transform;
        ((GameObject)Instantiate(Resources.Load("UI/exit_control"))).transform.parent = uiRoot.transform;
        AddChild(uiRoot, "PreLoadUIManager").AddComponent<PreLoadUIManager>().StartPreloadUI();
        GameObject loading = AddChild(uiRoot, "Loading");
        Loading = loading.AddComponent<LoadingScreen>();
        loading.SetActive(false);
        GameObject remotePlayers = new GameObject("RemotePlayerManager");
        remotePlayers.AddComponent<RemotePlayerManager>().remotePlayerParent = remotePlayers;
        GameManager.assetBundle = new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
        GameObject shaderEffects = new GameObject("ShaderEffectManager");
        // The hit rim and the dissolve, by eEffectShaderType.
        shaderEffects.AddComponent<ShaderEffectManager>().ListShader = new System.Collections.Generic.List<Shader> { Shader.Find("RimLight"), Shader.Find("Dissolve") };
        shaderEffects.AddComponent<ShaderEfectManagerN>();

        NetworkManager.ClientHandle.ClearHandlers();
        GameDataManager.Init();
        luaEnv = new XLua.LuaEnv();
        GameObject dialog = (GameObject)Instantiate(Resources.Load("UI/ConfirmDialogUpdate"));
        dialog.name = "ConfirmDialogUpdate";
        dialog.transform.parent = uiRoot.transform;
        Connect(host, port);
    }

    // The connecting animation shows while connecting; a failed connect shows the network error dialog, whose retry connects again.
    static void Connect(string host, int port)
    {
        ConfirmDialogUpdate.ShowConnectingAnimation();
        try { NetworkManager.Connect(host, port); }
        catch (System.Net.Sockets.SocketException) { ConfirmDialogUpdate.ShowNetworkError(() => Connect(host, port)); }
        finally { ConfirmDialogUpdate.HideConnectingAnimation(); }
    }

    static GameObject AddChild(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    public Coroutine StartCoroutines(IEnumerator routine) { return StartCoroutine(routine); }

    // Back to role choice: the open pads close, the loading screen shows with the role's model and the session with the server ends.
    public IEnumerator OnClickChangeRole(int level)
    {
        charCreateLevel = level;
        foreach (PadBase pad in PadBase.activePadBaseListClone) pad.ShowPad(false);
        Loading.gameObject.SetActive(true);
        // The role choice shows the role's model as it is dressed: worn item ids map to their avatars as in GuiModelBag, edu ids already are model ids.
        CharBuilderModelBag roleModel = Loading.GetComponent<CharBuilderModelBag>() ?? Loading.gameObject.AddComponent<CharBuilderModelBag>();
        roleModel.dragObj = Loading.gameObject;
        RoleInfo role = PlayerManager.characterInfo;
        int cloth = role.clothing == 0 || role.isEduCloth ? role.clothing : LoadConfigManager.svrItemConfig.getEqpAvatarByTpid((uint)role.clothing);
        int weapon = role.weapon_right_ == 0 || role.isEduWeapon ? role.weapon_right_ : LoadConfigManager.svrItemConfig.getEqpAvatarByTpid((uint)role.weapon_right_);
        roleModel.SpawnCharModel(Loading.transform, role.carr, (int)role.sex, cloth, weapon);
        yield return null;
        NetworkManager.Close();
    }

    void Update()
    {
        NetworkManager.Update();
        APP.Tick();
        TimerHeap.Tick();
        FrameTimerHeap.Tick();
    }
}
