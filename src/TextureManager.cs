// Stands in for the game's texture loader component: loads a named texture onto the UITexture it sits on.
using UnityEngine;

public class TextureManager : MonoBehaviour
{
	public string TextureName;

	public void LoadTextureNow(string name)
	{
		TextureName = name;
		GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Texture/" + name);
	}
}
