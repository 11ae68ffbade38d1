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

    // A drag over 30 pixels is a swipe out: up 1, down 2; its release is the swipe, not a button up.
    UnityEngine.Vector2 drag;
    void OnDrag(UnityEngine.Vector2 delta) { drag += delta; }
    void OnPress(bool isPressed)
    {
        if (isPressed) { drag = UnityEngine.Vector2.zero; OnBtnPressed.Invoke(); }
        else if (System.Math.Abs(drag.y) > 30) OnSwipeOut.Invoke(drag.y > 0 ? 1 : 2);
        else OnBtnUp.Invoke();
    }
    void OnClick() { OnBtnClick.Invoke(); }
}
