/*
 * Tracks asynchronous asset bundle work that callers poll each frame or yield from a coroutine.
 * Every operation derives from AssetBundleLoadOperation, whose enumerator side keeps a coroutine
 * waiting while IsDone is false, while Update is the per-frame step driven from outside. The scene
 * operation waits until AssetBundleManagerNew reports its bundle loaded and then starts
 * SceneManager loading. The manifest operation hands a finished AssetBundleManifest back to
 * AssetBundleManagerNew. LoadedAssetBundle and LoadingWWW pair a bundle or a download with a
 * reference count, and ABInfo and ABLoadInfo are per-request records whose flags only go from
 * false to true.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;
using NetSocket;

public class ABInfo 
{
    private bool done = false;
    public string abName=string.Empty;
    public UnityEngine.Object objInst;
    public bool disableInstantiate = false;
    //是否为公共物体，公共物体不需要销毁实例。只需把变量设为null即可
    public bool isPublicObj = false;
    bool destroy = false;
    public bool IsDone
    {
        get
        {
            return done;
        }
    }
    public void SetDone() 
    {
        done = true;
    }
    public bool IsDestroy() 
    {
        return destroy;
    }
    /// <summary>
    /// Marks the record destroyed; objInst is cleared only when isPublicObj is false, so a public
    /// object keeps its reference.
    /// </summary>
    public void Destroy() 
    {
        destroy = true;
        if (!isPublicObj) 
        {
            objInst = null;
        }
    }
}
namespace AssetBundles
{
	/// <summary>
	/// As a coroutine enumerator, MoveNext returns true while IsDone is false, so yielding an
	/// operation suspends until it finishes; Current is always null.
	/// </summary>
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public abstract bool Update ();
        public abstract bool IsDone ();

        public object Current
        {
            get
            {
                return null;
            }
        }

        public bool MoveNext()
        {
            return !IsDone();
        }

        /// <summary>
        /// Resets the coroutine to start from the first element - this is not implemented.
        /// </summary>
        public void Reset()
        {
        }
    }


    public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
    {
		protected string m_AssetBundleName;
		protected string m_LevelName;
		protected bool m_IsAdditive;
		protected string m_DownloadingError;
		protected AsyncOperation m_Request;

        protected bool sceneNeedLoad = true;
        public AssetBundleLoadLevelOperation (string assetbundleName, string levelName, bool isAdditive,bool _sceneNeedLoad)
		{
			m_AssetBundleName = assetbundleName;
			m_LevelName = levelName;
			m_IsAdditive = isAdditive;
            sceneNeedLoad = _sceneNeedLoad;
		}

		/// <summary>
		/// Returns true only while the bundle is not yet loaded and no error was reported, asking
		/// to be called again. It returns false once an error appears or the scene load has
		/// started. With sceneNeedLoad false the bundle is awaited but no scene is loaded.
		/// </summary>
		public override bool Update ()
		{
			if (m_Request != null)
                return false;

			LoadedAssetBundle bundle = AssetBundleManagerNew.GetLoadedAssetBundle (m_AssetBundleName, false, out m_DownloadingError);
			if (m_DownloadingError != null)
				return false;

			if (bundle != null)
			{
                if (sceneNeedLoad)
                {
                    if (m_IsAdditive)
                        m_Request = SceneManager.LoadSceneAsync(m_LevelName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
                    else
                        m_Request = SceneManager.LoadSceneAsync(m_LevelName);
                }

				return false;
			}
            else
            {
                return true;
            }
		}

        /// <summary>
        /// Done on an error that arrived before any scene request, once the started scene load
        /// finishes, or at once when sceneNeedLoad is false, even before the bundle is available.
        /// </summary>
        public override bool IsDone ()
		{
			// Return if meeting downloading error.
			// m_DownloadingError might come from the dependency downloading.
			if (m_Request == null && m_DownloadingError != null)
			{
				Debug.LogError (m_DownloadingError);
				return true;
			}

            return (m_Request != null && m_Request.isDone) || !sceneNeedLoad;
		}

        /// <summary>
        /// Reports 0 until the scene request exists, then the AsyncOperation progress.
        /// </summary>
        public float GetProgress()
        {
            if (m_Request != null)
            {
                return m_Request.progress;
            }
            else
            {
                return 0;
            }
        }

    }

    public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		public abstract T GetAsset<T>() where T : UnityEngine.Object;
	}

	// Returns an asset path from asset database.
	// This is used when simulation mode is enabled in the Editor.
	public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
	{
		UnityEngine.Object m_SimulatedObject;

		public AssetBundleLoadAssetOperationSimulation (UnityEngine.Object simulatedObject)
		{
			m_SimulatedObject = simulatedObject;
		}

        /// <summary>
        /// The as cast yields null when the simulated object is not a T.
        /// </summary>
        public override T GetAsset<T>()
        {
            return m_SimulatedObject as T;
        }

		/// <summary>
		/// A simulated asset is available at once, so there is nothing to step and IsDone is always
		/// true.
		/// </summary>
		public override bool Update ()
		{
			return false;
		}

        public override bool IsDone ()
		{
			return true;
		}
	}
    public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
    {
        private AssetType currentAssettype = AssetType.Normal;
        private bool isUIManifest;

        public AssetBundleLoadManifestOperation(string bundleName, string assetName, System.Type type, AssetType assettype = AssetType.Normal)
            : base(bundleName, assetName, type)
        {
            currentAssettype = assettype;
        }

        /// <summary>
        /// Steps the base asset load, and once its request is done passes the loaded manifest and
        /// its asset type to AssetBundleManagerNew and returns false; true means it is still
        /// loading.
        /// </summary>
        public override bool Update()
        {
            base.Update();

            if (m_Request != null && m_Request.isDone)
            {
                AssetBundleManagerNew.SetManifest(GetAsset<AssetBundleManifest>(), currentAssettype);
                return false;
            }
            return true;
        }
    }


    // Holds a loaded asset bundle and its reference count.
    public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;
		public int m_ReferencedCount;

        /// <summary>
        /// A new holder starts at one reference, for the caller that loaded the bundle.
        /// </summary>
        public LoadedAssetBundle(AssetBundle assetBundle)
		{
			m_AssetBundle = assetBundle;
			m_ReferencedCount = 1;
		}
	}

	// Holds a WWW download and its reference count.
	public class LoadingWWW
	{
		public WWW m_www;
		public int m_ReferencedCount;

		/// <summary>
		/// Starts at one reference, for the caller that began the download.
		/// </summary>
		public LoadingWWW( WWW www )
		{
			m_www = www;
			m_ReferencedCount = 1;
		}
	}
    /// <summary>
    /// Parameters of one bundle load request, together with its operation and loaded object; done
    /// is set through SetDone and never cleared.
    /// </summary>
    public class ABLoadInfo
    {
        public AssetBundleLoadOperation opration;
        public string AssetbundleName = string.Empty;
        public bool isAdditiveScene = false;
        private bool done = false;
        public UnityEngine.Object objInst;
        public bool DisableInstantiate = false;
        public AssetType assettype = AssetType.Normal;
        public bool sceneneedLoad = true;
        public bool IsPublic = true;
        public bool IsDone
        {
            get
            {
                return done;
            }
        }
        public void SetDone()
        {
            done= true; 
        }
    }

}
