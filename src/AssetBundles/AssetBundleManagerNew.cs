// Stands in for the game's asset bundle loader (GameManager.assetBundleNew): runs the model loading coroutines and loads models (blank placeholder models here), bundles and manifests.
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
	public class AssetBundleManagerNew : MonoBehaviour
	{
		static AssetBundleManagerNew instance;
		static readonly Dictionary<string, LoadedAssetBundle> bundles = new Dictionary<string, LoadedAssetBundle>();
		static readonly Dictionary<AssetType, AssetBundleManifest> manifests = new Dictionary<AssetType, AssetBundleManifest>();

		public static AssetBundleManagerNew Instance
		{
			get
			{
				if (instance == null) instance = new GameObject("AssetBundleManagerNew").AddComponent<AssetBundleManagerNew>();
				return instance;
			}
		}

		// A model instance from its bundle, through the bundle's load operation; the info is done at once.
		public ABLoadInfo CreateModelAB(int modelId, bool disableInstantiate, bool isPublic, bool isUI = false, bool keepAsset = false)
		{
			ABLoadInfo info = new ABLoadInfo { AssetbundleName = "model_" + modelId, DisableInstantiate = disableInstantiate, IsPublic = isPublic };
			info.opration = new AssetBundleLoadAssetOperationFull(info.AssetbundleName, info.AssetbundleName, typeof(GameObject));
			while (info.opration.Update()) { }
			Object asset = ((AssetBundleLoadAssetOperation)info.opration).GetAsset<GameObject>();
			info.objInst = disableInstantiate ? asset : Object.Instantiate(asset);
			// The model's meshes draw with the game's monster shader, which the hit outline and the dissolve act on.
			if (!disableInstantiate)
				foreach (SkinnedMeshRenderer r in ((GameObject)info.objInst).GetComponent<CacheModelInfo>().skinnedMeshRenders) r.sharedMaterial = new Material(Shader.Find("Unlit/Monster"));
			info.SetDone();
			return info;
		}

		public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, bool isScene, out string error)
		{
			error = null;
			LoadedAssetBundle bundle;
			if (!bundles.TryGetValue(assetBundleName, out bundle)) bundles[assetBundleName] = bundle = new LoadedAssetBundle(new AssetBundle { name = assetBundleName });
			return bundle;
		}

		public static string GetStreamingAssetsPath() { return Application.streamingAssetsPath; }

		public static void UnloadModelAssetbundles(int modelId, bool unloadAllLoadedObjects)
		{
			LoadedAssetBundle bundle;
			if (!bundles.TryGetValue("model_" + modelId, out bundle)) return;
			bundle.m_AssetBundle.Unload(unloadAllLoadedObjects);
			bundles.Remove("model_" + modelId);
		}

		public static void SetManifest(AssetBundleManifest manifest, AssetType type) { manifests[type] = manifest; }
	}

	public enum AssetType
	{
		Normal,
	}

	// Loads one asset of a bundle; done when the bundle's request is.
	public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
	{
		protected string m_AssetBundleName;
		protected string m_AssetName;
		protected System.Type m_Type;
		protected AssetBundleRequest m_Request;

		public AssetBundleLoadAssetOperationFull(string bundleName, string assetName, System.Type type)
		{
			m_AssetBundleName = bundleName;
			m_AssetName = assetName;
			m_Type = type;
		}

		public override T GetAsset<T>() { return m_Request != null && m_Request.isDone ? m_Request.asset as T : null; }

		public override bool Update()
		{
			if (m_Request != null) return false;
			string error;
			LoadedAssetBundle bundle = AssetBundleManagerNew.GetLoadedAssetBundle(m_AssetBundleName, false, out error);
			if (bundle == null) return true;
			m_Request = bundle.m_AssetBundle.LoadAssetAsync(m_AssetName, m_Type);
			return false;
		}

		public override bool IsDone() { return m_Request != null && m_Request.isDone; }
	}
}
