// Stands in for NGUI's NGUITools helpers, plus NGUIHost: the host's tap and screen dump for NGUI screens.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Imitates NGUI's NGUITools helpers for adding, layering, activating and destroying children.
/// NGUIHost then drives screens by sending OnClick, OnPress and OnDrag through SendMessage, and
/// prints the active hierarchy with label, sprite, toggle and shader notes.
/// </summary>
public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        // Unlike NGUI, which returns 0 for a null object and counts only active widgets, this stub
        // throws on null and, through the true argument, counts inactive widgets too, so a hidden
        // widget's depth can raise the result; with no widgets it still gives 0.
        foreach (UIWidget w in go.transform.GetComponentsInChildren<UIWidget>(true)) depth = System.Math.Max(depth, w.depth);
        return depth + 1;
    }

    public static void DestroyChildren(this Transform t)
    {
        while (t.childCount != 0)
        {
            Transform child = t.GetChild(0);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }

    // Looks only at components already there (a placeholder's GetComponent would add one).
    public static T FindInParents<T>(Transform t) where T : Component
    {
        if (t == null) return null;
        Transform top = t;
        while (top.parent != null) top = top.parent;
        T[] all = top.GetComponentsInChildren<T>(true);
        for (Transform c = t; c != null; c = c.parent)
            foreach (T comp in all)
                if (comp.transform == c) return comp;
        return null;
    }

    // As NGUI: activating an object whose children are all inactive activates them too.
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        if (state) Activate(go.transform);
        else go.SetActive(false);
    }

    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        for (int i = 0; i < t.childCount; ++i)
            if (t.GetChild(i).gameObject.activeSelf) return;
        for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i));
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        SetChildLayer(go.transform, layer);
    }

    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }
}

public static class NGUIHost
{
    // A tap: only a visible object whose button collider is on receives OnClick (all its scripts get it).
    public static void Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return;
        foreach (UIButton b in go.transform.GetComponentsInChildren<UIButton>(true))
            if (b.gameObject == go && !b.colliderEnabled) return;
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    // A drag: press, the scroll view it sits in moved by the delta while the drag and the release are handled, then back in bounds.
    public static void Drag(GameObject go, Vector2 delta)
    {
        if (go == null || !go.activeInHierarchy) return;
        UIScrollView view = go.GetComponentInParent<UIScrollView>();
        Vector3 start = view != null ? view.transform.localPosition : Vector3.zero;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        if (view != null) view.transform.localPosition = start + new Vector3(delta.x, delta.y, 0f);
        go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (view != null) view.transform.localPosition = start;
    }

    // A press held for game seconds, then released (a held button).
    public static void Hold(GameObject go, float seconds)
    {
        if (go == null || !go.activeInHierarchy) return;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        EngineHost.Run(seconds);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
    }

    public static void Type(GameObject go, string text) { go.GetComponent<UIInput>().value = text; }

    public static void Slide(GameObject go, float value) { go.GetComponent<UISlider>().value = value; }

    public static string Dump(GameObject root = null)
    {
        StringBuilder sb = new StringBuilder();
        if (root != null) Dump(root, sb);
        else foreach (GameObject r in new List<GameObject>(EngineHost.Roots)) Dump(r, sb);
        return sb.ToString();
    }

    static void Dump(GameObject root, StringBuilder sb)
    {
        Dictionary<GameObject, string> notes = new Dictionary<GameObject, string>();
        foreach (UILabel l in root.transform.GetComponentsInChildren<UILabel>(true))
            if (l.enabled) Note(notes, l.gameObject, "label=\"" + l.text.Replace("\n", "\\n") + "\"");
        foreach (UISprite s in root.transform.GetComponentsInChildren<UISprite>(true))
            if (s.enabled) Note(notes, s.gameObject, "sprite=" + s.spriteName);
        foreach (UIToggle t in root.transform.GetComponentsInChildren<UIToggle>(true))
            Note(notes, t.gameObject, "toggle=" + (t.value ? "true" : "false"));
        // A renderer drawing with a game shader (a material effect) shows its shaders.
        foreach (Renderer r in root.transform.GetComponentsInChildren<Renderer>(true))
            if (System.Array.Exists(r.sharedMaterials, m => m != null && m.shader != null && m.shader.name != "Standard"))
                Note(notes, r.gameObject, "shaders=" + string.Join(",", System.Array.ConvertAll(r.sharedMaterials, m => m?.shader?.name)));
        Walk(root.transform, 0, notes, sb);
    }

    static void Note(Dictionary<GameObject, string> notes, GameObject go, string note)
    {
        string s;
        notes[go] = notes.TryGetValue(go, out s) ? s + " " + note : note;
    }

    static void Walk(Transform t, int depth, Dictionary<GameObject, string> notes, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        string note;
        sb.Append(' ', depth * 2).Append(t.name);
        if (notes.TryGetValue(t.gameObject, out note)) sb.Append(' ').Append(note);
        sb.Append('\n');
        for (int i = 0; i < t.childCount; ++i) Walk(t.GetChild(i), depth + 1, notes, sb);
    }
}
