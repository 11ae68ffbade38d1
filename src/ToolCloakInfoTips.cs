// Stands in for the cloak info tip that the rank pad holds (its Lua-side panel is not part of this client).
using UnityEngine;

namespace LuaInterface
{
	public class ToolCloakInfoTips : MonoBehaviour
	{
	}
}
