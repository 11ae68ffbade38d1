// Protocol and data structs named by the built files.
public class msg_ach
{
}

public class msg_curr
{
}

public class tar
{
}

public class dropItem
{
}

public class EquipInfo
{
    public uint tpid;
}

public class SkillUIButton : UnityEngine.MonoBehaviour
{
}
