// The game's missing player manager: the local player's role info.
public class PlayerManager
{
    public static PlayerManager Instance;
    public static RoleInfo characterInfo;
    public static BagPacks bagPacks;
    public PlayController PlayerController;
    public System.Collections.Generic.Dictionary<uint, MovCharacterController> Recipients = new System.Collections.Generic.Dictionary<uint, MovCharacterController>();
    public System.Collections.Generic.Dictionary<uint, MovCharacterController> Recipients_ply = new System.Collections.Generic.Dictionary<uint, MovCharacterController>();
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
}
