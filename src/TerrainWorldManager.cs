// Stands in for the game's terrain: no terrain is loaded, so the ground is flat at height 0.
using UnityEngine;

public static class TerrainWorldManager
{
	public static Vector3 RaycastPos(Vector3 pos) { return new Vector3(pos.x, 0, pos.z); }
}
