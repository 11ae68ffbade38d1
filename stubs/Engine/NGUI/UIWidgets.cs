// Stands in for NGUI's widgets, panels, atlases and fonts (UIRect, UIWidget, UISprite, UILabel, UITexture, UIPanel...).
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public GameObject cachedGameObject { get { return gameObject; } }
    public Transform cachedTransform { get { return transform; } }
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;
    public int width = 100;
    public int height = 100;
    public virtual Texture mainTexture { get; set; }

    public override float alpha { get { return color.a; } set { color.a = System.Math.Clamp(value, 0f, 1f); } }

    // Fraction of the size that lies left of / below the transform's origin.
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)pivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    public void SetDimensions(int w, int h) { width = w; height = h; }

    /// <summary>
    /// UISprite, UITexture and UILabel keep this base version, while in NGUI they override it to
    /// take their size from the sprite, texture or text; here only position and scale are rounded.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), Mathf.RoundToInt(p.z));
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(Mathf.RoundToInt(s.x), Mathf.RoundToInt(s.y), 1f);
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    public Flip flip = Flip.Nothing;
    float mFill = 1f;
    public float fillAmount { get { return mFill; } set { mFill = System.Math.Clamp(value, 0f, 1f); } }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UITexture : UIBasicSprite { }

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public UIFont bitmapFont;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);

    // No glyph metrics here, so the collider keeps its size.
    public void ResizeCollider() { }
}

public class UIAtlas : MonoBehaviour
{
    public List<string> spriteNames = new List<string>();
}

public class UIFont : MonoBehaviour
{
    public Material material = new Material((Shader)null);
}

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    float mAlpha = 1f;
    public override float alpha { get { return mAlpha; } set { mAlpha = System.Math.Clamp(value, 0f, 1f); } }
    public int depth;
    public Vector2 clipOffset;
    public OnClippingMoved onClipMove;
}

public class BetterList<T> : List<T>
{
    public int size { get { return Count; } }
}

public class UIDrawCall : MonoBehaviour
{
    public static BetterList<UIDrawCall> activeList = new BetterList<UIDrawCall>();
    public UIPanel panel;
    public int finalRenderQueue = 3000;
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public static class NGUIMath
{
    // Bounds of every enabled widget under t (t included), in t's local space (rotation ignored).
    public static Bounds CalculateRelativeWidgetBounds(Transform t)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>(false))
        {
            if (!w.enabled) continue;
            Vector2 po = w.pivotOffset;
            Vector3 a = ToAncestor(w.transform, t, new Vector3(-po.x * w.width, -po.y * w.height, 0f));
            Vector3 b = ToAncestor(w.transform, t, new Vector3((1f - po.x) * w.width, (1f - po.y) * w.height, 0f));
            Vector3 lo = new Vector3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z));
            Vector3 hi = new Vector3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z));
            if (!any) { min = lo; max = hi; any = true; continue; }
            min = new Vector3(System.Math.Min(min.x, lo.x), System.Math.Min(min.y, lo.y), System.Math.Min(min.z, lo.z));
            max = new Vector3(System.Math.Max(max.x, hi.x), System.Math.Max(max.y, hi.y), System.Math.Max(max.z, hi.z));
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    static Vector3 ToAncestor(Transform from, Transform ancestor, Vector3 p)
    {
        for (Transform c = from; c != null && c != ancestor; c = c.parent)
        {
            Vector3 s = c.localScale;
            p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + c.localPosition;
        }
        return p;
    }
}
