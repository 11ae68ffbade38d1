// The game's missing player manager: the local player's role info.
public class PlayerManager
{
    public static PlayerManager Instance;
    public static RoleInfo characterInfo;
}

public class RoleInfo
{
    public int carr;
    public uint camp;
    public uint sex;
}
