// The rank pad prefab's layout: its 11 column titles and 10 rows (a placeholder prefab gives each array 3).
using RedDot;
using UnityEngine;

public class RankPadLayout : MonoBehaviour
{
	void Awake()
	{
		pad_rank pad = transform.parent.GetComponent<pad_rank>();
		pad.contentLabel = Children<UILabel>(pad.transform, "contentLabel", 11);
		pad.rankChild = Children<RankChildCtr>(pad.transform, "rankChild", 10);
	}

	static T[] Children<T>(Transform root, string name, int count) where T : Component
	{
		T[] arr = new T[count];
		for (int i = 0; i < count; i++) arr[i] = root.Find(name + i).GetComponent<T>();
		return arr;
	}
}
