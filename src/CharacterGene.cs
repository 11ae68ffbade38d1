// Stands in for the game's character model builder: builds a character's model by class and sex (a blank placeholder model here).
using UnityEngine;

public class CharacterGene
{
	public ObjectType objectType;
	public GameObject normalRoot;
	public SkinnedMeshRenderer baseMesh;
	public SkinnedMeshRenderer newMesh;
	public bool isDone;

	public CharacterGene(ObjectType type) { objectType = type; }

	public PartBindTransform partBindTransform;
	public GameObject characterRoot { get { return normalRoot; } }
	readonly System.Collections.Generic.Dictionary<string, GameObject> parts = new System.Collections.Generic.Dictionary<string, GameObject>();

	// Returns the base model id of the class and sex.
	public int CreateCharByJobAndSex(int job, int sex, bool isUI, bool keepAsset = false)
	{
		normalRoot = (GameObject)Object.Instantiate(Resources.Load("Character/role_" + job + "_" + sex));
		partBindTransform = new PartBindTransform(normalRoot.transform);
		// The body mesh, which the hit rim and material swaps draw on.
		baseMesh = normalRoot.GetComponent<CacheModelInfo>().skinnedMeshRenders[0];
		isDone = true;
		return GetModelByJobAndSex(job, sex);
	}

	// client_general "common": {"role_model_<job>_<sex>": model id}; 0 when not configured.
	public int GetModelByJobAndSex(int job, int sex)
	{
		return LoadConfigManager.clientGeneralConfig.GetCommonConf("role_model_" + job + "_" + sex) ?? 0;
	}

	// The body is the part without a bind point.
	public void ChangeBodyCloth(int modelId, bool isUI) { ChangePartSimple(modelId, isUI); }

	// Puts the model's part on its bind point, replacing the part there, once the game's bundle loader has it (a blank placeholder bundle here).
	public void ChangePartSimple(int modelId, bool isUI)
	{
		PlayerAndEquipModel m = SystemManager.database.GetPlayerModel(modelId);
		if (m == null || normalRoot == null) return;
		GameManager.assetBundle.StartCoroutine(PutPart(m, GameManager.assetBundle.CreateAB(modelId)));
	}

	System.Collections.IEnumerator PutPart(PlayerAndEquipModel m, ABInfo ab)
	{
		while (!ab.IsDone) yield return null;
		GameObject part = ab.objInst as GameObject;
		if (part == null) yield break;
		if (normalRoot == null) { Object.Destroy(part); yield break; }
		string point = m.bindPoint ?? string.Empty;
		GameObject old;
		if (parts.TryGetValue(point, out old) && old != null) Object.Destroy(old);
		Transform parent = point.Length == 0 ? normalRoot.transform : partBindTransform.GetBindParent(point);
		part.name = m.bundlelName;
		part.transform.SetParent(parent, false);
		parts[point] = part;
	}

	public void DestroyPartObject(string bindPoint, string bundleName)
	{
		GameObject old;
		if (parts.TryGetValue(bindPoint, out old) && old != null && old.name == bundleName)
		{
			Object.Destroy(old);
			parts.Remove(bindPoint);
		}
	}

	public void DestroyCha(bool destroyRoot)
	{
		if (normalRoot != null) Object.Destroy(normalRoot);
		normalRoot = null;
	}
}
