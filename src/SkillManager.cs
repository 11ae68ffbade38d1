// Stands in for the game's skill effect player: hit, death and state particles are art (none here); a character's ground shadow is an object under its model.
using System;
using UnityEngine;

public static class SkillManager
{
	public static void CreateShadow(GameObject model, float size, Action<GameObject> onCreated)
	{
		GameObject shadow = new GameObject("shadow");
		shadow.transform.parent = model.transform;
		shadow.transform.localPosition = Vector3.zero;
		shadow.transform.localScale = Vector3.one * size;
		if (onCreated != null) onCreated(shadow);
	}

	public static void PlayBCHittedEffect(BaseController bc, Skill effect) { }
	public static void PlayBCDieEffect(BaseController bc, Skill effect) { }
	public static void ShowStateParticle(int stateId, uint iid) { }
	public static void HideStateParticle(int stateId, uint iid) { }
}

// A skill's effect data (SystemManager.database.GetSkillEff): particles and sounds, none of which exist here.
public class Skill
{
}
