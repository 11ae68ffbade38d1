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
    public UnityEngine.Shader mainRoleMountShader;
    public UnityEngine.Shader remotePlayerMountShader;

    public void RemoveSelectRoot(int type = 0) { SelectRootGuid = 0; }

    // The character of iid: the local player or one of the other players.
    public BaseController GetController(uint iid)
    {
        if (PlayerController != null && characterInfo != null && iid == characterInfo.iid) return PlayerController;
        RemotePlayerController rpc;
        return RemotePlayerManager.Instance.RemotePlayerControllers.TryGetValue(iid, out rpc) ? rpc : null;
    }

    // An education mount look: the character rides the look's model, or gets down.
    public void UpEduRider(uint iid, bool up, uint modelId)
    {
        BaseController bc = GetController(iid);
        if (bc == null) return;
        if (up) bc.GetOnMount((int)modelId);
        else bc.GetDownMount();
    }

    // Pets, babies, fashion models, head texts and nobility rings are drawn by the missing model and head display code.
    public void ChangeBaoBao(uint iid, bool add, uint tpid) { }
    public void ChangeFollowPet(uint iid, bool add, uint tpid) { }
    public void AddFashionEquip(uint iid, uint tpid, bool isFashion, int pos) { }
    public void AddHeadHudText(uint guid) { }
    public void InitialHudtext(BaseController bc) { }
    public void SetnNobName(BaseController bc, int wuxunLevel, int camp, bool show, bool isMonster) { }
    public string getPlayerName() { return string.Empty; }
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
    public uint clanid;
    public string clanname = string.Empty;
    public long exp;
    public long max_exp_;
    public uint gold;
    public uint BaoBao_id;
    public bool pandaState;

    public void SetPandaState(bool state) { pandaState = state; }
}
