/*
 * Pools skill-use tips keyed by state name. AddSkillUseTip reuses the first free SkillTip or
 * instantiates the prefab, and RemoveSkillUseTip releases busy tips whose state matches. Each
 * tip's ondisable callback marks its slot free again, closing the loop.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UISKillUseTipManager : MonoBehaviour {


	public GameObject skillusetipGameobjectPrefab;

	public List<SkillTip> skilltips;

	/// <summary>
	/// The prefab object itself becomes the first pool entry and starts free, so the first tip
	/// needs no instantiation.
	/// </summary>
	private void Awake()
	{

		skilltips = new List<SkillTip>();

		SkillTip st = new SkillTip();
		st.tipgo = skillusetipGameobjectPrefab;
		st.singletip = st.tipgo.GetComponent<UISkillUseSingleTip>();
		st.singletip.ondisable =() =>
		{
			st.isFree = true;
		};

		skilltips.Add(st);
	}

    /// <summary>
    /// Returns the shown tip object; new instances are parented here at unit scale and zero
    /// position.
    /// </summary>
    public GameObject AddSkillUseTip(string spriteName, string statename, System.Action onclick)
    {
        bool isreuse = false;
        SkillTip freetip = null;

       

        //寻找能重用的tip
        for (int i = 0; i < skilltips.Count; i++)
        {
            if (skilltips[i].isFree)
            {
                
                skilltips[i].isFree = false;
                skilltips[i].statename = statename;
                freetip = skilltips[i];
                isreuse = true;
                break;
            }
        }

        //没有能重用的。则实例化
        if (!isreuse)
        {
            SkillTip st = new SkillTip();
            st.statename = statename;

            st.tipgo = Instantiate<GameObject>(skillusetipGameobjectPrefab);//实例化一个SKILLUSETIP预设

            st.tipgo.transform.SetParent(transform);
            st.tipgo.transform.localScale = Vector3.one;
            st.tipgo.transform.localPosition = Vector3.zero;

            st.singletip = st.tipgo.GetComponent<UISkillUseSingleTip>();
            st.singletip.ondisable = () =>
            {
                st.isFree = true;
            };

            skilltips.Add(st);

            // Added before being marked busy, so the IndexOf below gives its position at the end
            // of the pool.
            st.isFree = false;
            freetip = st;
        }


        //重置tip动画位置
        if(freetip==null)
        {
            return null;
        }

        // Each tip sits 73 units left of the one before it in the pool; the third goes to x = -146.
        freetip.singletip.tweenpos.to.x = -73 * skilltips.IndexOf(freetip);
        freetip.singletip.Initial(spriteName, statename, onclick);


        return freetip.tipgo;
    }

    //外部调用去移除tip
    public void RemoveSkillUseTip(string statetype)
    {
        // Releases every busy tip with a matching state name, so duplicates all close; Release's
        // ondisable then frees each slot.
        if (skilltips != null)
        {
            for (int i = 0; i < skilltips.Count; i++)
            {
                if (skilltips[i] != null)
                {
                    if (!skilltips[i].isFree)
                    {
                        if (skilltips[i].statename.Equals(statetype))
                        {
                            if (skilltips[i].singletip != null)
                            {
                                skilltips[i].singletip.Release();
                            }
                        }
                    }
                }
            }
        }
    }

    private void OnDistroy()
    {
    }
}

/// <summary>
/// One pool slot: the tip object, its component, the state it shows, and whether it can be reused.
/// </summary>
public class SkillTip
{
    public GameObject tipgo;
    public UISkillUseSingleTip singletip;

    public string statename;

    public bool isFree = true;



    public SkillTip()
    {
    }


}
