// Stands in for NGUI's tweens and animations (UITweener, TweenPosition, TweenScale, UIPlayTween, UISpriteAnimation).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    [System.NonSerialized] float mFactor;
    [System.NonSerialized] float mDir = 1f;
    [System.NonSerialized] float mDelayLeft = -1f;

    protected abstract void OnUpdate(float factor);
    /// <summary>
    /// The factor goes straight to OnUpdate in this stub; NGUI's Sample first runs it through the
    /// tween's easing method and animation curve, which this stub does not have.
    /// </summary>
    public void Sample(float factor) { OnUpdate(factor); }

    // Advances by the frame loop's delta time; a delay counts down first.
    protected virtual void Update()
    {
        float dt = Time.deltaTime;
        if (mDelayLeft < 0f) mDelayLeft = delay;
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f) return;
            dt = -mDelayLeft;
            mDelayLeft = 0f;
        }
        mFactor += (duration > 0f ? dt / duration : 1f) * mDir;
        if (style == Style.Loop && (mFactor > 1f || mFactor < 0f)) mFactor -= (float)System.Math.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDir = -mDir;
        }
        // Steps summed in float can fall a hair short of the end; within 1e-4 counts as there.
        bool done = style == Style.Once && (mDir > 0f ? mFactor >= 0.9999f : mFactor <= 0.0001f);
        if (done) mFactor = mDir > 0f ? 1f : 0f;
        mFactor = System.Math.Clamp(mFactor, 0f, 1f);
        Sample(mFactor);
        if (!done) return;
        enabled = false;
        UITweener prev = current;
        current = this;
        try { EventDelegate.Execute(onFinished); }
        finally { current = prev; }
    }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }
    public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); }

    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mDir = forward ? 1f : -1f;
        if (!enabled) { enabled = true; mDelayLeft = -1f; }
        Sample(mFactor);
    }

    public void ResetToBeginning()
    {
        mDelayLeft = -1f;
        mFactor = mDir < 0f ? 1f : 0f;
        Sample(mFactor);
    }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.style = Style.Once;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDir = 1f;
        comp.mDelayLeft = -1f;
        comp.enabled = true;
        return comp;
    }

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) { transform.localPosition = Lerp(from, to, factor); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        if (duration <= 0f) { comp.Sample(1f); comp.enabled = false; }
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor) { transform.localScale = Lerp(from, to, factor); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        if (duration <= 0f) { comp.Sample(1f); comp.enabled = false; }
        return comp;
    }
}

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public bool includeChildren;
    bool mForward;

    // Trigger OnClick, direction Toggle: a tap plays the other way from the last play.
    void OnClick() { Play(!mForward); }

    public void Play(bool forward)
    {
        mForward = forward;
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        foreach (UITweener tw in go.transform.GetComponentsInChildren<UITweener>(true))
            if (includeChildren || tw.gameObject == go) tw.Play(forward);
    }
}

// Cycles the sprite's name through the atlas sprites that start with namePrefix.
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;

    UISprite mSprite;
    List<string> mNames = new List<string>();
    float mDelta;
    int mIndex;
    bool mActive = true;

    protected virtual void Start() { RebuildSpriteList(); }

    protected virtual void Update()
    {
        if (!mActive || mNames.Count < 2 || framesPerSecond <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate && mActive)
        {
            mDelta -= rate;
            if (++mIndex >= mNames.Count)
            {
                mIndex = 0;
                mActive = loop;
            }
        }
        mSprite.spriteName = mNames[mIndex];
    }

    public void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mNames.Clear();
        if (mSprite == null || mSprite.atlas == null) return;
        foreach (string n in mSprite.atlas.spriteNames)
            if (string.IsNullOrEmpty(namePrefix) || n.StartsWith(namePrefix)) mNames.Add(n);
        mNames.Sort(string.CompareOrdinal);
    }

    public void Play() { mActive = true; }

    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        if (mSprite != null && mNames.Count > 0) mSprite.spriteName = mNames[0];
    }
}
