// The game's missing base class of every NGUI screen ("pad"): show/hide, the open-pad list and the return-to callback.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PadBase : MonoBehaviour
{
    public static List<PadBase> activePadBaseList = new List<PadBase>();
    public static List<PadBase> activePadBaseListClone = new List<PadBase>();
    // A pad that sets needCallBack before opening another pad gets callback run (or cachePb shown again) when that pad closes.
    public static bool needCallBack;
    public static Action callback;
    public static PadBase cachePb;
    static PadBase detour;

    public bool isShow;

    protected virtual void Awake() { }
    protected virtual void Start() { }
    protected virtual void OnEnable() { }
    protected virtual void OnDisable() { }
    public virtual bool CheckRedPoint() { return false; }
    public bool IsShow() { return isShow && gameObject.activeInHierarchy; }

    // Pads override either form and call base.ShowPad(isShow), so the one-argument form does the work.
    public virtual void ShowPad(bool isShow, int index) { ShowPad(isShow); }

    public virtual void ShowPad(bool isShow)
    {
        this.isShow = isShow;
        gameObject.SetActive(isShow);
        activePadBaseList.Remove(this);
        if (isShow) activePadBaseList.Add(this);
        activePadBaseListClone = new List<PadBase>(activePadBaseList);
        if (!needCallBack) return;
        if (isShow) { if (detour == null && this != cachePb) detour = this; return; }
        if (this != detour)
        {
            if (callback == null && cachePb == null) cachePb = this;
            return;
        }
        Action act = callback;
        PadBase back = cachePb;
        needCallBack = false; callback = null; cachePb = null; detour = null;
        if (act != null) act();
        else if (back != null) back.ShowPad(true);
    }

    public void DelayAction(int frames, Action act) { StartCoroutine(Delay(frames, act)); }

    IEnumerator Delay(int frames, Action act)
    {
        for (int i = 0; i < frames; i++) yield return null;
        act();
    }
}
