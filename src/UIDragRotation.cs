// The game's drag-to-rotate helper on a shown model: a horizontal drag turns the model about its up axis.
using UnityEngine;

public class UIDragRotation : MonoBehaviour
{
	public float speed = 0.5f;

	public void OnDragObject(Vector2 delta)
	{
		transform.localRotation = Quaternion.Euler(0f, -delta.x * speed, 0f) * transform.localRotation;
	}
}
