// Stands in for the game's per-model cache on a character model: its body collider, name anchor, skinned meshes and running material effects.
using UnityEngine;

public class CacheModelInfo : MonoBehaviour
{
	public Collider bodyCollider;
	public Transform nameTrans;
	public SkinnedMeshRenderer[] skinnedMeshRenders;
	// The running material effects, set by the effect managers.
	[System.NonSerialized] public ChangeMaterial changeMaterial;
	[System.NonSerialized] public ShaderEffctUpdate shaderEffUpdate;

	public void Init()
	{
		bodyCollider = GetComponentInChildren<Collider>();
		skinnedMeshRenders = GetComponentsInChildren<SkinnedMeshRenderer>();
		nameTrans = transform.Find("name");
	}
}
