// Stands in for NGUI's input widgets and events (EventDelegate, UIButton, UIToggle, UIEventListener, sliders, inputs, popup lists, scroll views).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCallback;
    // The widget the event comes from: a one-parameter method gets it, or its component of the parameter's type (NGUI's delegate parameter).
    GameObject mSource;

    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }
    internal EventDelegate(MonoBehaviour target, string methodName, GameObject source) : this(target, methodName) { mSource = source; }

    public void Execute()
    {
        if (mCallback != null) { mCallback(); return; }
        Call();
    }

    // The target's method of that name taking these arguments; with none given, a parameterless one or one taking the source.
    internal void Call(params object[] args)
    {
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
        MethodInfo[] ms = mTarget.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(x => x.Name == mMethodName).OrderBy(x => x.GetParameters().Length).ToArray();
        MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == args.Length);
        if (m == null && args.Length == 0 && (m = ms.FirstOrDefault(x => x.GetParameters().Length == 1)) != null)
        {
            System.Type t = m.GetParameters()[0].ParameterType;
            args = new object[] { t == typeof(GameObject) ? mSource : mSource != null && typeof(Component).IsAssignableFrom(t) ? mSource.GetComponent(t) : null };
        }
        if (m != null) m.Invoke(mTarget, args);
    }

    bool Same(EventDelegate o)
    {
        if (mCallback != null) return mCallback.Equals(o.mCallback);
        return o.mCallback == null && mTarget == o.mTarget && mMethodName == o.mMethodName;
    }

    // Runs in order; a delegate may remove itself (or others) from the list while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
            if (i < list.Count && list[i] == del) ++i;
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        Add(list, del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate d in list) if (d != null && d.Same(ev)) return;
        list.Add(ev);
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        Set(list, del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback) { return Remove(list, new EventDelegate(callback)); }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null) return false;
        int i = list.FindIndex(d => d != null && d.Same(ev));
        if (i >= 0) list.RemoveAt(i);
        return i >= 0;
    }
}

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer
{
    public enum State { Normal, Hover, Pressed, Disabled }
    public State state = State.Normal;
}

public class UIButton : UIButtonColor
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    bool mEnabled = true;
    internal bool colliderEnabled { get { return mEnabled; } }

    /// <summary>
    /// Turning the button on or off here only sets a flag and the state; NGUI's isEnabled instead
    /// reads and switches the button's collider.
    /// </summary>
    public bool isEnabled
    {
        get { return enabled && mEnabled; }
        set { mEnabled = value; state = value ? State.Normal : State.Disabled; }
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIToggle : UIWidgetContainer
{
    public static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [System.NonSerialized] bool mIsActive = true;
    [System.NonSerialized] bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    // As NGUI does: the first frame applies startsActive as a change, so onChange runs once.
    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    void OnClick() { if (enabled) value = !value; }

    public void Set(bool state)
    {
        if (!mStarted) { mIsActive = state; startsActive = state; return; }
        if (mIsActive == state) return;
        if (group != 0 && state)
            foreach (UIToggle t in list.ToArray())
                if (t != this && t.group == group) t.Set(false);
        mIsActive = state;
        if (current != null) return;
        current = this;
        try { EventDelegate.Execute(onChange); }
        finally { current = null; }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;
    public VectorDelegate onDrag;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = System.Math.Clamp(value, 0f, 1f);
            if (v == mValue) return;
            mValue = v;
            if (current != null) return;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }

    // The thumb and foreground are not drawn, so there is nothing to refresh.
    public void ForceUpdate() { }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }

public class UIInput : UIWidgetContainer
{
    public static UIInput current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == (value ?? "")) return;
            mValue = value ?? "";
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }
}

public class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue;

    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }

    // As NGUI does: a tap opens the drop-down list, one label per item (item, item#2, …); a tap on one picks it and closes the list.
    void OnClick()
    {
        GameObject list = new GameObject("Drop-down List");
        list.transform.SetParent(transform, false);
        foreach (string item in items)
        {
            GameObject row = new GameObject("item");
            row.transform.SetParent(list.transform, false);
            row.AddComponent<UILabel>().text = item;
            UIEventListener.Get(row).onClick = go => { value = go.GetComponent<UILabel>().text; Destroy(list); };
        }
    }
}

// Content is not clipped or dragged here: there is no scroll offset to compute.
public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
    public void Scroll(float delta) { }
    public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}

public class UICenterOnClick : MonoBehaviour { }
