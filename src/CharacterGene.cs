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

	public void CreateCharByJobAndSex(int job, int sex, bool isUI)
	{
		normalRoot = (GameObject)Object.Instantiate(Resources.Load("Character/role_" + job + "_" + sex));
		isDone = true;
	}

	public void DestroyCha(bool destroyRoot)
	{
		if (normalRoot != null) Object.Destroy(normalRoot);
		normalRoot = null;
	}
}
