// Stands in for NGUI's layout components UIGrid and UITable.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    // As NGUI: the grid repositions on its first frame and whenever it is re-enabled; then it turns itself off.
    public bool repositionNow { set { if (value) enabled = true; } }

    protected virtual void Start() { Reposition(); enabled = false; }
    protected virtual void Update() { Reposition(); enabled = false; }

    public static List<Transform> GetChildList(Transform t, bool hideInactive, bool alphabetic)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform c = t.GetChild(i);
            if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
        }
        // Ordinal order puts "B" before "a". NGUI's alphabetic sort uses the culture-aware
        // string.Compare, which puts "a" first.
        if (alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }

    public virtual void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in GetChildList(transform, hideInactive, sorting == Sorting.Alphabetic))
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

public class UITable : UIWidgetContainer
{
    public enum Sorting { None, Alphabetic }

    public int columns;
    public Sorting sorting = Sorting.None;
    public Vector2 padding;
    public bool hideInactive = true;

    public bool repositionNow { set { if (value) enabled = true; } }

    protected virtual void Start() { Reposition(); enabled = false; }
    protected virtual void LateUpdate() { Reposition(); enabled = false; }

    // Cells take the size of the widgets under each child; columns are as wide as their widest cell, rows as tall as their tallest.
    public virtual void Reposition()
    {
        List<Transform> list = UIGrid.GetChildList(transform, hideInactive, sorting == Sorting.Alphabetic);
        int cols = columns > 0 ? columns : 1;
        int rows = (list.Count + cols - 1) / cols;
        Bounds[] b = new Bounds[list.Count];
        float[] colW = new float[cols], rowH = new float[rows];
        for (int i = 0; i < list.Count; ++i)
        {
            Bounds wb = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
            Vector3 s = list[i].localScale, lo = wb.min, hi = wb.max;
            b[i] = new Bounds(new Vector3((lo.x + hi.x) * 0.5f * s.x, (lo.y + hi.y) * 0.5f * s.y, 0f), new Vector3((hi.x - lo.x) * s.x, (hi.y - lo.y) * s.y, 0f));
            Vector3 size = b[i].max - b[i].min;
            colW[i % cols] = System.Math.Max(colW[i % cols], size.x);
            rowH[i / cols] = System.Math.Max(rowH[i / cols], size.y);
        }
        float yOff = 0f;
        for (int r = 0; r < rows; ++r)
        {
            float xOff = 0f;
            for (int c = 0; c < cols && r * cols + c < list.Count; ++c)
            {
                int i = r * cols + c;
                Transform t = list[i];
                t.localPosition = new Vector3(xOff - b[i].min.x + padding.x, -yOff - b[i].max.y - padding.y, t.localPosition.z);
                xOff += colW[c] + padding.x * 2f;
            }
            yOff += rowH[r] + padding.y * 2f;
        }
    }
}
