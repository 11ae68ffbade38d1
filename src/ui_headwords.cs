/*
 * Shows floating head words, such as numbers, over world positions in the NGUI UI. HUDText keeps
 * live entries per HeadWordsUsage and pools finished ones per usage, hiding their labels by
 * parking them off-screen rather than destroying them. Add takes a pooled or new entry from Create
 * and fills it. Update then evaluates that entry's HeadWordsCurve each frame for alpha, offset and
 * scale, and projects the offset world point through the game camera into the UI camera. It hands
 * the entry to Delete when its stay time is over.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[AddComponentMenu("NGUI/Examples/HUD Root")]
public class HUDRoot : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it holds the HUDRoot that woke most recently and is null until one exists.
	/// </summary>
	public static GameObject go;

	void Awake () { go = gameObject; }
}
/// <summary>
/// Animation curves over the normalized lifetime of one entry, chosen by the entry's curveFlag.
/// </summary>
[Serializable]
public class HeadWordsCurve
{
    public AnimationCurve offsetCurve_x = new AnimationCurve(
       new Keyframe(0f, 0f),
       new Keyframe(1f, 1.0f));
    public AnimationCurve offsetCurve_y = new AnimationCurve(
 new Keyframe(0f, 0f),
 new Keyframe(1f, 1.0f));
    public AnimationCurve offsetCurve_z = new AnimationCurve(
 new Keyframe(0f, 0f),
 new Keyframe(1f, 1.0f));
    /// <summary>
    /// Both default keys sit at time 1 with value 1, which gives constant full alpha.
    /// </summary>
    public AnimationCurve alphaCurve = new AnimationCurve(
       new Keyframe(1f, 1f),
       new Keyframe(1f, 1f));
	public AnimationCurve scaleCurve = new AnimationCurve(
       new Keyframe(0f, 0f),
       new Keyframe(1f, 1f));
}
[AddComponentMenu("NGUI/Examples/HUD Text")]
public class HUDText : MonoBehaviour
{
	public  List<HeadWordsCurve> CurveList;
	public List<GameObject> HeadwordPrefabs;
    /// <summary>
    /// Live entries per usage; allUnusedEntryLis holds pooled entries whose labels are parked
    /// off-screen.
    /// </summary>
    Dictionary<HeadWordsUsage, List<Entry>> allEntryLis = new Dictionary<HeadWordsUsage, List<Entry>>();
    Dictionary<HeadWordsUsage, List<Entry>> allUnusedEntryLis = new Dictionary<HeadWordsUsage, List<Entry>>();

    protected class Entry
    {
		public HeadWordsUsage Usage;
		public float time;
		public float delay;
		public float offset_x, offset_y, offset_z, val;
		public UILabel label;
		public float stay;
		public Vector3 dir_x,dir_y,dir_z;
		public Camera gameCamera;
		public Camera uiCamera;
		public int curveFlag = 1;
        public Vector3 startPos = Vector3.zero;
		/// <summary>
		/// Time when animation begins: creation time plus the delay.
		/// </summary>
		public float movementStart {get{ return time + delay; }}
    }

	int counter = 0;

    static int Comparison(Entry a, Entry b)
    {
        if (a.movementStart < b.movementStart) return -1;
        else if (a.movementStart > b.movementStart) return 1;
        return 0;
    }
	/// <summary>
	/// Hiding moves the object to DeActivePos instead of deactivating it, so pooled labels stay
	/// active.
	/// </summary>
	public void SetHeadGoAcctive(GameObject go,bool isactive)
	{
		if(isactive)
		{
			if(!go.activeSelf)
			go.SetActive(true);
			go.transform.localPosition =  ActivePos;
		}else{

			go.transform.localPosition = DeActivePos; 
		}

	}
	Vector3 DeActivePos = new Vector3(-9999,0,0);
	Vector3 ActivePos = new Vector3(0,0,0);
    /// <summary>
    /// True while any usage still has a live entry.
    /// </summary>
    public bool isVisible
    {
        get
        {
            foreach (KeyValuePair<HeadWordsUsage,List<Entry>> e in allEntryLis)
            {
                if (e.Value.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Reuses the last pooled entry of this usage and resets its start time, offsets and drawing
    /// depth; its usage key is already in allEntryLis because Delete only pools entries it found
    /// there. Otherwise a new label is instantiated from the prefab at index (int)usage, so the
    /// prefab list must follow the enum order.
    /// </summary>
    Entry Create(HeadWordsUsage usage)
    {
		Entry _entry;
        if (allUnusedEntryLis.ContainsKey(usage) && allUnusedEntryLis[usage].Count > 0)
        {
			_entry = allUnusedEntryLis[usage][allUnusedEntryLis[usage].Count - 1];
            allUnusedEntryLis[usage].RemoveAt(allUnusedEntryLis[usage].Count - 1);
			_entry.time = Time.time;
			_entry.label.depth = NGUITools.CalculateNextDepth(gameObject);
			_entry.offset_x = 0;
			_entry.offset_y = 0;
			_entry.offset_z = 0;
            if (allEntryLis.ContainsKey(usage))
            {
                allEntryLis[usage].Add(_entry);
            }
            else
            {
                Debug.LogError("it ca not happen!");
            }
			return _entry;
      
        }
        else
        {

		Entry ent = new Entry();
		ent.Usage = usage;
        ent.time = Time.time;   
		GameObject go = Instantiate(HeadwordPrefabs[(int)usage]) as GameObject ;
        go.transform.SetParent(transform);
		SetHeadGoAcctive(go,true);
		ent.label = go.GetComponent<UILabel>();
		ent.label.name = counter.ToString();
		// Starts tiny; Update sets the real scale from the scale curve.
		ent.label.cachedTransform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        if (allEntryLis.ContainsKey(usage))
        {
            allEntryLis[usage].Add(ent);
        }
        else
        {
            allEntryLis[usage] = new List<Entry>() { ent };
        }
		counter++;
        return ent;
        }

    }

    /// <summary>
    /// Moves the entry from its live list into its usage pool and parks its label off-screen; an
    /// entry whose usage has no live list is only logged and parked.
    /// </summary>
    void Delete(Entry ent)
    {
        if(allEntryLis.ContainsKey(ent.Usage))
        {
            allEntryLis[ent.Usage].Remove(ent);
            if (allUnusedEntryLis.ContainsKey(ent.Usage))
            {
                allUnusedEntryLis[ent.Usage].Add(ent);
            }
            else
            {
                allUnusedEntryLis[ent.Usage] = new List<Entry>() { ent };
            }
        }
        else
        {
            Debug.LogError(" in can not happened! ");
        }
        SetHeadGoAcctive(ent.label.gameObject,false);
    }
	float totalEnd = 1f;
    public void Add( HeadWordsUsage usage, object obj, float delay, float stayDuration, Vector3 dir_x,Vector3 dir_y , Vector3 dir_z, Camera gameCamera,Camera uiCamera,Vector3 vec_start , int curveFlag = 1)
    {
        if (!enabled) return;
		bool isNumber = false;
		float val = 0;
		if (obj is float) { isNumber = true; val = (float)obj; }
		else if (obj is int) { isNumber = true; val = (int)obj; }
		Entry ent = Create(usage);
		ent.stay = stayDuration;
		ent.delay = delay;
		ent.val = val;
		ent.curveFlag = curveFlag;
		if(isNumber)
		{
			// Numbers are rounded and carry a sign: 12.6 shows +13, -4.4 shows -4, and 0 shows +0.
			ent.label.text = val < 0f ?  (Mathf.RoundToInt(ent.val).ToString() ) :("+"+Mathf.RoundToInt(ent.val)) ;
		}
		else
		{
			ent.label.text = obj.ToString();
		}
		ent.dir_x = dir_x;
		ent.dir_y = dir_y;
		ent.dir_z = dir_z;
		ent.gameCamera = gameCamera;
		ent.uiCamera = uiCamera;
		ent.startPos = vec_start;
        // Keeps each usage list ordered by movementStart, earliest first.
        foreach (KeyValuePair<HeadWordsUsage, List<Entry>> e in allEntryLis)
        {
            if (e.Value != null)
            {
                e.Value.Sort(Comparison);
            }
        }

    }

    // If the game objects gets disabled, clear the labels
    void OnDisable ()
	{
        foreach (KeyValuePair<HeadWordsUsage, List<Entry>> e in allEntryLis)
        {
            if (e.Value != null)
            {
                // Walking backwards lets Delete remove the current entry without shifting entries
                // not yet visited.
                for (int i = e.Value.Count; i > 0; )
                {
                    Entry ent = e.Value[--i];
                    if (ent != null) Delete(ent);
                }
            }
        }
    }
    /// <summary>
    /// Only empties both dictionaries; the label objects are children of this object and go with
    /// its hierarchy.
    /// </summary>
    void OnDestroy()
    {
        allEntryLis.Clear();
        allUnusedEntryLis.Clear();
    }

    void Update ()
	{
		float time = Time.time;

        foreach (KeyValuePair<HeadWordsUsage, List<Entry>> e in allEntryLis)
        {
            if (e.Value != null)
            {
                for (int i = e.Value.Count; i > 0; )
                {

                    Entry ent = e.Value[--i];
                    float elapsed = time - ent.movementStart;
                    // With delay 0.5 and stay 2, an entry 1.5 s old has elapsed 1 and percentage
                    // 0.5; during the delay both are negative.
                    float percentage = elapsed * totalEnd / ent.stay;
                    // An out-of-range curveFlag skips the animation, but the entry still expires
                    // on time.
                    if (ent.curveFlag < CurveList.Count)
                    {
                        ent.label.alpha = CurveList[ent.curveFlag].alphaCurve.Evaluate(percentage);
                        ent.offset_x = CurveList[ent.curveFlag].offsetCurve_x.Evaluate(percentage);
                        ent.offset_y = CurveList[ent.curveFlag].offsetCurve_y.Evaluate(percentage);
                        ent.offset_z = CurveList[ent.curveFlag].offsetCurve_z.Evaluate(percentage);
												// Curve offsets are scaled by a tenth along the
												// given direction vectors.
												Vector3 WaV = ent.offset_x/10 * ent.dir_x + ent.offset_y/10 * ent.dir_y + ent.offset_z/10 * ent.dir_z;
												Vector3 v = ent.gameCamera.WorldToViewportPoint(ent.startPos + WaV);
												v =  ent.uiCamera.ViewportToWorldPoint(v);
                        ent.label.cachedTransform.position = new Vector3(v.x, v.y, 0);
						float tempScale = CurveList[ent.curveFlag].scaleCurve.Evaluate(percentage);
						// The scale is floored at 0.001.
						if(tempScale<0.001f)tempScale=0.001f;
                        ent.label.cachedTransform.localScale = new Vector3(tempScale, tempScale, tempScale);
                    }

                    // Remove the entry finished its lifetime
                    if (elapsed > ent.stay)
                    {
                        if (ent!=null)Delete(ent);
                    }
                    else
                    {
                        // Entries still alive, including those in their delay, are brought back
                        // on-screen and their labels enabled.
                        if (!ent.label.gameObject.activeSelf)
						{
							SetHeadGoAcctive(ent.label.gameObject,true);
						}
                        if (!ent.label.enabled)
                        {
                            ent.label.enabled = true;
                        }

                    }
                }
            }
        }
    }
}
