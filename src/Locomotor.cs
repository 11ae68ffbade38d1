// Stands in for the game's character movement and walk animation: places the character at once on the points it is sent to.
using System;
using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;

public class Locomotor : MonoBehaviour
{
	public List<Point> _curMovePath;
	public BaseController owner;

	public void SetEntityScript(BaseController bc) { owner = bc; }

	public void MoveTo(Vector3 pos, bool needSend, Action onArrive, bool isRocker)
	{
		transform.position = pos;
		if (onArrive != null) onArrive();
	}

	public void onMsgMoveTo(s2c_move msg)
	{
		MoveTo(new Vector3(msg.to_x / 100.0f, transform.position.y, msg.to_y / 100.0f), false, null, false);
	}

	// tmoss: ms already gone since the move started; the walk itself is the model code's, so the path end is taken.
	public void moveOnPath(List<Point> path, int tmoss, int skipTo, bool isRemote)
	{
		_curMovePath = path;
		if (path != null && path.Count > 0) MoveTo(new Vector3(path[path.Count - 1].x, transform.position.y, path[path.Count - 1].y), false, null, false);
	}

	public void Stop() { _curMovePath = null; }
}
