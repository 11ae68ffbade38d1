// Stands in for the game's Lua-side asset helper: loads a pad's background texture by name.
using System;
using UnityEngine;

public static class LuaHelper
{
	public static void LoadTexture(string name, Action<Texture2D> done)
	{
		done(Resources.Load<Texture2D>("Texture/" + name));
	}

	// Textures are placeholders here; there is no asset memory to free.
	public static void UnloadObject(string name, bool unloadAll = false) { }
}
