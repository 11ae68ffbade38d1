// Stands in for the game's model bind points (bones such as "Bip001 Spine1" that parts and effects hang on).
using UnityEngine;

public class PartBindTransform
{
	readonly Transform root;

	public PartBindTransform(Transform root) { this.root = root; }

	// The bind point of that name under the model root, at any depth (a placeholder model grows it on first lookup).
	public Transform GetBindParent(string name) { return root == null || string.IsNullOrEmpty(name) ? null : Find(root, name) ?? root.Find(name); }

	static Transform Find(Transform t, string name)
	{
		if (t == null) return null;
		if (t.name == name) return t;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform found = Find(t.GetChild(i), name);
			if (found != null) return found;
		}
		return null;
	}
}
