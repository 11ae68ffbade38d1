// The cloak info tip that the rank pad holds: the rank pad only keeps a reference to it.
using UnityEngine;

namespace LuaInterface
{
	public class ToolCloakInfoTips : MonoBehaviour
	{
	}
}
