// Protocol and data structs named by the built files.
public class msg_ach
{
}

public class msg_curr
{
}

public class tar
{
    public uint tid;
    public int leftcnt;
    public bool selfgot;
    public uint monid;
    public uint cnt;
}

public class dropItem
{
}

public class EquipInfo : BaseItemInfo
{
}

// A skill button: a press, its release and a tap fire their events; a swipe out passes its direction (1 players, 2 monsters).
public class SkillUIButton : UnityEngine.MonoBehaviour
{
    public UnityEngine.Events.UnityEvent OnBtnClick = new UnityEngine.Events.UnityEvent();
    public UnityEngine.Events.UnityEvent OnBtnPressed = new UnityEngine.Events.UnityEvent();
    public UnityEngine.Events.UnityEvent OnBtnUp = new UnityEngine.Events.UnityEvent();
    public UnityEngine.Events.UnityEvent<int> OnSwipeOut = new UnityEngine.Events.UnityEvent<int>();

    void OnPress(bool isPressed) { if (isPressed) OnBtnPressed.Invoke(); else OnBtnUp.Invoke(); }
    void OnClick() { OnBtnClick.Invoke(); }
}
