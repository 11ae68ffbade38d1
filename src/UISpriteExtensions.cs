// Stands in for the game's sprite extension that greys a sprite out (tinted grey here, as the grey shader is missing).
using UnityEngine;

public static class UISpriteExtensions
{
	public static void SetGray(this UISprite sprite, bool gray)
	{
		sprite.color = gray ? new Color(0.5f, 0.5f, 0.5f, 1f) : Color.white;
	}
}
