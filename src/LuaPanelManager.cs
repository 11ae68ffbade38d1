// Stands in for the game's Lua UI panel manager: here only its atlas loading (blank placeholder atlases).
using System;
using System.Collections;
using UnityEngine;

public class LuaPanelManager : MonoBehaviour
{
	static LuaPanelManager instance;

	public static LuaPanelManager Instance
	{
		get
		{
			if (instance == null) instance = new GameObject("LuaPanelManager").AddComponent<LuaPanelManager>();
			return instance;
		}
	}

	// Loads the atlas from its bundle over a frame and hands it to done.
	public IEnumerator LoadAtlas<T>(string atlasName, Action<T> done) where T : UnityEngine.Object
	{
		string error;
		AssetBundleRequest request = AssetBundles.AssetBundleManagerNew.GetLoadedAssetBundle("atlas_" + atlasName, false, out error).m_AssetBundle.LoadAssetAsync<T>(atlasName);
		yield return request;
		done(request.asset as T);
	}
}
