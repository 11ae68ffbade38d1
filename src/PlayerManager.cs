// The game's missing player manager: the local player's role info.
public class PlayerManager
{
    public static PlayerManager Instance;
    public static RoleInfo characterInfo;
    public static BagPacks bagPacks;
    public PlayController PlayerController;
    public System.Collections.Generic.Dictionary<uint, MovCharacterController> Recipients = new System.Collections.Generic.Dictionary<uint, MovCharacterController>();
    public System.Collections.Generic.Dictionary<uint, MovCharacterController> Recipients_ply = new System.Collections.Generic.Dictionary<uint, MovCharacterController>();
    public static AttChecker chks = new AttChecker();
    public uint SelectRootGuid;
    public MissionData mission = new MissionData();
    public UnityEngine.Shader mainRoleMountShader;
    public UnityEngine.Shader remotePlayerMountShader;

    public System.Collections.Generic.List<msg_quickbar> clientConfig;
    public void setClientConfig(System.Collections.Generic.List<msg_quickbar> conf) { clientConfig = conf; GameDataManager.skillData.ToSkillBar(); }
    public void RemoveSelectRoot(int type = 0) { SelectRootGuid = 0; }

    // The shown pad of type T, or null.
    public static T OpenPad<T>() where T : PadBase { return (T)PadBase.activePadBaseList.Find(p => p is T); }

    // s2c_role_info: the fields the server sends are set on the role, the others kept ("map", the map the player is on, is the map manager's); the main screen, an open forge pad (soul points and the chosen piece) and the settings pad's name redraw the role's values.
    public void onRoleInfo(NetSocket.Request.s2c_role_info msg)
    {
        if (msg.fields != null)
            foreach (var f in msg.fields)
            {
                System.Reflection.FieldInfo field = typeof(RoleInfo).GetField(f.Key);
                if (field != null) field.SetValue(characterInfo, System.Text.Json.JsonSerializer.Deserialize(f.Value, field.FieldType, NetSocket.NetClient.Json));
                if (f.Key == "map") MapManager.Instance.currentId = f.Value.GetUInt32();
            }
        GUIManager.MainGUIPanel.UpdateRoleValue();
        ForgePanel forge = OpenPad<ForgePanel>();
        if (forge != null) { forge.UpdateSoluValue(); forge.UpdateTopItem(); }
        pad_system system = OpenPad<pad_system>();
        if (system != null) system.setCharacterName();
    }

    // The character of iid: the local player or one of the other players.
    public BaseController GetController(uint iid)
    {
        if (PlayerController != null && characterInfo != null && iid == characterInfo.iid) return PlayerController;
        RemotePlayerController rpc;
        return RemotePlayerManager.Instance.RemotePlayerControllers.TryGetValue(iid, out rpc) ? rpc : null;
    }

    // The player enters the world once the role has arrived: the saved client config asked, the local character, and the main screen with its skill bar holding the learned skills.
    public void EnterWorld()
    {
        if (PlayerController != null || characterInfo.iid == 0 || characterInfo.carr == 0) return;
        GameDataManager.generalData.getClientConf();
        PlayerController = new UnityEngine.GameObject("Player").AddComponent<PlayController>();
        PlayerController.Spawn(characterInfo);
        GUIManager.MainGUIPanel.ShowPad(true);
        GUIManager.MainGUIPanel.skillPad.ChangeSkillPadMode(false);
        GameDataManager.skillData.ToSkillBar();
    }

    // The local player's or a monster's hp change (other players' go to RemotePlayerManager); the local player's hit outlines a monster; a death runs the character's death, killer named.
    public void OnAttChange(NetSocket.Request.s2c_attchange msg)
    {
        BaseController bc = Character(msg.iid);
        if (bc == null || msg.hpchange == null) return;
        if (!(bc is RemotePlayerController)) bc.components.health.OnHpChange(msg.hpchange);
        ShowHeadWord(bc, msg.hpchange.hpadd);
        if (bc is MonsterController && msg.hpchange.hpadd < 0 && msg.hpchange.frm_iid == characterInfo.iid) bc.PlayHitSkillEffect((int)msg.hpchange.sid);
        if (msg.hpchange.die && !bc.isDead()) bc.OnDeath(1, 1f, Character(msg.hpchange.frm_iid));
    }

    // A skill lands on the local player (another's hit: the hit reaction and rim); other players' through RemotePlayerManager.
    public void OnSkillHit(NetSocket.Request.s2c_single_skill_res msg)
    {
        if (PlayerController != null && msg.to_iid == characterInfo.iid && msg.frm_iid != msg.to_iid) PlayerController.HandleUnderAttack();
    }

    // The local player comes back to life where the server says (other players' respawns are s2c_player_respawn).
    public void OnRespawn(NetSocket.Request.s2c_respawn msg)
    {
        if (PlayerController != null && msg.iid == characterInfo.iid) PlayerController.WhenReSpawn(msg);
    }

    // A character in the zone by iid: the local player, another player or a monster.
    BaseController Character(uint iid)
    {
        MonsterController mc;
        return GetController(iid) ?? (MonsterManager.Instance.MonsterControllers.TryGetValue(iid, out mc) ? mc : null);
    }

    // An education mount look: the character rides the look's model, or gets down.
    public void UpEduRider(uint iid, bool up, uint modelId)
    {
        BaseController bc = GetController(iid);
        if (bc == null) return;
        if (up) bc.GetOnMount((int)modelId);
        else bc.GetDownMount();
    }

    // A worn pet or baby item follows its wearer as the item's model (its "avatar").
    public void ChangeBaoBao(uint iid, bool add, uint tpid)
    {
        BaseController bc = GetController(iid);
        if (bc == null) return;
        if (add) bc.SpawnBaobao(LoadConfigManager.svrItemConfig.getEqpAvatarByTpid(tpid)); else bc.RemoveBaobao();
    }

    public void ChangeFollowPet(uint iid, bool add, uint tpid)
    {
        BaseController bc = GetController(iid);
        if (bc == null) return;
        if (add) bc.SpawnElf(LoadConfigManager.svrItemConfig.getEqpAvatarByTpid(tpid)); else bc.RemoveElf();
    }

    // Fashion models and nobility rings are drawn by the missing model and head display code.
    public void AddFashionEquip(uint iid, uint tpid, bool isFashion, int pos) { }

    // Head words: one HUDText per character (by GUID) under the HUD root, whose camera places the words.
    System.Collections.Generic.Dictionary<uint, HUDText> hudTexts = new System.Collections.Generic.Dictionary<uint, HUDText>();

    public void AddHeadHudText(uint guid)
    {
        if (hudTexts.ContainsKey(guid)) return;
        if (HUDRoot.go == null) ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/HUDRoot"))).transform.parent = GUIManager.Instance.transform;
        UnityEngine.GameObject go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/HUDText"));
        go.name = "HUDText_" + guid;
        go.transform.parent = HUDRoot.go.transform;
        hudTexts[guid] = go.GetComponent<HUDText>();
    }

    public void InitialHudtext(BaseController bc) { AddHeadHudText(bc.GUID); }

    // A character's hp change shows as a number above it.
    public void ShowHeadWord(BaseController bc, int hpadd)
    {
        HUDText hud;
        if (!hudTexts.TryGetValue(bc.GUID, out hud)) return;
        UnityEngine.Camera cam = HUDRoot.go.GetComponent<UnityEngine.Camera>();
        hud.Add(bc is PlayController ? HeadWordsUsage.PlayerDropBlood : HeadWordsUsage.MosnterDropBlooad, hpadd, 0f, 1f,
            UnityEngine.Vector3.right, UnityEngine.Vector3.up, UnityEngine.Vector3.forward, cam, cam, bc.CacheTrans.position);
    }
    public void SetnNobName(BaseController bc, int wuxunLevel, int camp, bool show, bool isMonster) { }
    // A player's name for a monster named after one ("randpname"): a player in the zone, else the local player.
    public string getPlayerName()
    {
        foreach (RemotePlayerController rpc in RemotePlayerManager.Instance.RemotePlayerControllers.Values)
            if (!string.IsNullOrEmpty(rpc.components.attr.RemotePlayerInfo?.name)) return rpc.components.attr.RemotePlayerInfo.name;
        return characterInfo.name;
    }

    // The learned skills of one skill_type (svr_skill entry "skill_type"), for refilling a special skill slot.
    public System.Collections.Generic.List<skillsInfo> GetCurrentTypeSkil(uint skillType)
    {
        return GameDataManager.skillData.skills.FindAll(s => LoadConfigManager.svrSkillConfig.get_skill_conf((int)s.skid)?["skill_type"]?._uint == skillType);
    }

    // The local player's titan form: the skill pad switches to the titan layout and back (the form's model is the missing model code's).
    public void ChangeTaitanMode(uint iid, uint skillId, bool on, int pos)
    {
        if (characterInfo != null && iid == characterInfo.iid && PlayerSkillUseController.Instance != null)
            PlayerSkillUseController.Instance.ChangeSkillPadMode(on);
    }

    // The skill bar's slots go to the server as the quickbar config.
    public void SaveQuickbar()
    {
        if (PlayerSkillUseController.Instance != null)
            GameDataManager.generalData.SendSaveQuickbar(PlayerSkillUseController.Instance.GetQuickBarArr());
    }

    // A skill slot's swipe: "showUI" opens the pad that manages that skill type (the wings' and cloak's pads are the missing main UI's).
    public void _shortcutBtnEventBack(string evt, uint skillType, int slot) { }
}

public class RoleInfo
{
    public int carr;
    public uint camp;
    public uint sex;
    public uint level;
    public string name;
    public bool isVip;
    public uint cid;
    public uint iid;
    public int hp;
    public uint shield;
    public uint lvlsideid;
    public uint pk_state;
    public uint clanid;
    public string clanname = string.Empty;
    public long exp;
    public long max_exp_;
    public uint gold;
    public uint fhpt;
    public uint eqp_flvl_total_lvl, eqp_stone_total_lvl, eqp_fh_total_lvl;
    public uint BaoBao_id;
    public bool pandaState;

    public uint marryid;
    public uint mate_cid;
    public uint yb;
    public uint noblv, pet_breeder_lvl;
    public uint ybpt;
    public uint agry, cur_mission_id;
    public bool GetShowPand;
    public int carrlvl, lotexpt;
    public msg_pro_shield pro_shield;
    public int combpt;
    public int vip;
    public int hexp;
    public uint eqp_cloak_bpt;
    // Online seconds today (cdol_tm), as last sent (cdol_tm_old) at server time serverTime (ms).
    public uint cdol_tm, cdol_tm_old;
    public long serverTime;
    public msg_edu edu_equip = new msg_edu();
    public msg_edu edu_weapon = new msg_edu();
    public int clothing;
    public int weapon_right_;
    public bool isEduCloth;
    public bool isEduWeapon;

    public void SetPandaState(bool state) { pandaState = state; }
    public void SetPKState(uint state) { pk_state = state; }
    // A role attribute by its field name (config checks name them).
    public bool hasOwnProperty(string name) { return GetType().GetField(name) != null; }
    public int get_value(string name) { return System.Convert.ToInt32(GetType().GetField(name).GetValue(this)); }
}
