// Stands in for the game's character animation parts: the animator driver on the model, its animation events, and the action codes.
using System;
using UnityEngine;

public class AnimStateHelper : MonoBehaviour
{
	[NonSerialized] public BaseController controller;
	[NonSerialized] public Animator animator;
	public int action;

	public void SetController(BaseController bc, Animator anim)
	{
		controller = bc;
		animator = anim;
	}

	// The clip to show; the clips and the animator are the missing model art's.
	public void SetAction(int act) { action = act; }
	public float moveSpeed;
	public void SetMoveSpeed(float speed) { moveSpeed = speed; }
	public void NpcFunnyIdle() { }

	public bool IsInAttacking() { return controller != null && controller.ObState == ObjectState.Attack; }

	public void OnRelive() { }
	public void PlayIdelAnim() { }
	public void PlayMoveAnim() { }
	public void PlayHittedSkill(Vector3 from, Vector3 to, int skillId, bool isCrit) { }
	public void BossShow() { }
	public void RemoveIdleStateTimer() { }

	// The dying body slides to pos; the slide's frames are the model's, so it lands there at once.
	public void StartShiftDie(Vector3 pos, float time, Action onOver)
	{
		controller.CacheTrans.position = pos;
		if (onOver != null) onOver();
	}
}

// Animation events on the model (footsteps, hit frames): nothing to fire without animations.
public class AnimEventsController : MonoBehaviour
{
	public ObjectType objectType;

	public void SetObjectType(ObjectType type) { objectType = type; }
}

public static class ObjectAction
{
	public const int Die1 = 1;
	public const int Angry1 = 2;
	public const int Mount = 3;
}
