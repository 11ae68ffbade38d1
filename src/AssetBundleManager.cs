/*
 * Loads asset bundles and hands back what they contain, along three paths. CreateAB,
 * CreateABObject and the UI and texture creators return an ABInfo at once and queue it. Each
 * frame, Update fills up to six general download slots and one UI slot, and coroutines set objInst
 * and call SetDone when a started load ends, with objInst null on failure. LoadABObject instead
 * caches one GameObject prefab per name in ABObjects, which Generate and GenerateABObject then
 * clone. Objects flagged public are kept in PublicObjs under their bundle name and handed to later
 * requests without another download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;



public class AssetBundleManager : MonoBehaviour {


    public static string AssetbundleBaseURL {
        get {
            if (loadAssetBundleFromStreamingAsset) return Application.streamingAssetsPath+ABDir;
            else if (usePersistentDataPath) return "file:///" + Application.persistentDataPath + ABDir;
            else return "http://" + SystemManager.AssetIp + ABDir;
        }
    }

    /// <summary>
    /// Has a slash on both ends, so it joins the base path to a bundle name directly.
    /// </summary>
    public static string ABDir {
        get {
            return "/assetbundles_android/";
        }
    }

    /// <summary>
    /// Bundle names are one of these directories plus a file name. The loaders use the part after
    /// the first '/' as the asset name, so "character/Monster01" loads asset "Monster01".
    /// </summary>
    public static string DirScene = "scene/";
    public static string DirTexture = "texture/";
    public static string DirSceneTexture = "texture/obj_"; // for scene
    public static string DirAtlas = "texture/atlas_";
    public static string DirUI = "texture/";
    public static string DirParticle = "particle/";
    public static string DirAudio = "audio/";
    public static string DirCharacter = "character/";
    public static string DirBT = "bt/";
    public static string DirCutScene = "cutscene/";

    /// <summary>
    /// RemoveABsOnCloseMap matches these as string prefixes, so "character/Monster" covers
    /// "character/Monster01" and any other bundle name that starts with it.
    /// </summary>
    public static string PrefixMonster = DirCharacter + "Monster";
    public static string PrefixDropitem = DirCharacter + "Dropitem";
    public static string PrefixNPC = DirCharacter + "NPC";
    public static string PrefixAudio = DirAudio;

    /// <summary>
    /// Read each time AssetbundleBaseURL is built, so a change affects only downloads started
    /// afterwards.
    /// </summary>
    public static bool loadAssetBundleFromStreamingAsset = false;
    public static bool usePersistentDataPath = true;
    /// <summary>
    /// Number of general download slots. Only slot 0 accepts requests flagged public.
    /// </summary>
    private const int MaxQueues = 6;
    /// <summary>
    /// FIFO of general requests waiting for a free slot.
    /// </summary>
    private TQueue<ABInfo> ABQueue = new TQueue<ABInfo>();
    /// <summary>
    /// Slot i is busy while this holds a WWW and free when it is null. Every coroutine exit path
    /// resets it to null.
    /// </summary>
    private WWW[] ABQueueWWWList = new WWW[MaxQueues];
    /// <summary>
    /// Parallel to ABQueueWWWList and set in the same step. It is not cleared after a load, so
    /// ReleaseABQueueSlots reads it only for slots whose WWW is non-null.
    /// </summary>
    private ABInfo[] ABQueueInfoList = new ABInfo[MaxQueues];
    /// <summary>
    /// This holds a WWW for each name so repeat LoadABObject calls share one download. An entry
    /// stays here after a successful load, until RemoveAB is called.
    /// </summary>
    private readonly Dictionary<string, WWW> ABWWWs = new Dictionary<string, WWW>();
    /// <summary>
    /// Prefabs stored by LoadABObject under their full bundle name. A value can be null when the
    /// asset is not a GameObject, and GenerateABObject reports that case.
    /// </summary>
    private Dictionary<string, UnityEngine.Object> ABObjects = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// Pending UI, texture and material requests. Unlike the general queue they load one at a time
    /// through the single slot below.
    /// </summary>
    private TQueue<ABInfo> UIABQueue = new TQueue<ABInfo>();
    private WWW UIABQueueWWW = null;
    private ABInfo UIABQueueInfo = null;

    /// <summary>
    /// Keyed by the bare name passed to CreateUIPrefab or CreateUIAtlas, without the "texture/"
    /// prefix.
    /// </summary>
    private Dictionary<string, ABInfo> UIABMaps = new Dictionary<string, ABInfo>();

    /// <summary>
    /// Shared objects keyed by full bundle name. Entries leave only through RemovePublicObj, which
    /// also destroys the object.
    /// </summary>
    private Dictionary<string, UnityEngine.Object> PublicObjs = new Dictionary<string, UnityEngine.Object>();

    public UIAtlas defaultIconAtlas;
    private GameObject UIParentObj;
    /// <summary>
    /// Used by GetWWW as the fallback location when the bundle file is missing from the primary
    /// path.
    /// </summary>
    private static String GetStreamingAssetsPath()
    {
        return AssetBundles.AssetBundleManagerNew.GetStreamingAssetsPath();
    }
	void Awake() {
	}


	/// <summary>
	/// A free slot picks up at most one request per frame, so at most six general and one UI
	/// download run at once.
	/// </summary>
	void Update () {
        for (int i=0;i<MaxQueues;++i)
            UpdateABQueue(i);
        UpdateUIABQueue();
	}

    /// <summary>
    /// Maps a model id to the bundle "character/" plus its bundle name. Returns null for an unknown
    /// id, so callers must check before polling the result.
    /// </summary>
    public ABInfo CreateAB(int modelId, bool disableInst = false, bool isPublicObj = false)
    {
        var model = SystemManager.database.GetModle(modelId);
        if (model == null)
        {
            Debug.Log(modelId + " modelid is not exist in CreateAB");
            return null;
        }
        return CreateABObject(DirCharacter + model.bundlelName, disableInst, isPublicObj);
    }

    /// <summary>
    /// Destroys the cloned instances of UI prefabs, leaving atlases and public objects alive.
    /// </summary>
    public void RemoveUIABMaps()
    {
        var removeList = new List<string>();
        foreach (var info in UIABMaps)
        {
            if (!info.Value.isPublicObj && !info.Value.disableInstantiate) removeList.Add(info.Key);
        }
        // Keys are gathered first because removing from a Dictionary while enumerating it throws.
        foreach (var removeName in removeList)
        {
            var info = UIABMaps[removeName];
            if (info.disableInstantiate)
                DestroyImmediate(info.objInst, true);
            else
                Destroy(info.objInst);
            info.objInst = null;
            UIABMaps.Remove(removeName);
        }
        removeList.Clear();
        // Empties the whole map, atlas and public entries included, without destroying their
        // objects. A later CreateUIAtlas for the same name therefore queues a fresh load.
        UIABMaps.Clear();
    }

    /// <summary>
    /// A repeat call for the same name returns the same ABInfo, which may still be loading, so
    /// callers poll IsDone. The map is shared with CreateUIAtlas, so a name first used as an atlas
    /// comes back as that atlas request.
    /// </summary>
    public ABInfo CreateUIPrefab(string name)
    {
        ABInfo info = null;
        if (UIABMaps.TryGetValue(name, out info))
        {
            return info;
        }
        info = new ABInfo();
        info.abName = DirTexture + name;
        info.disableInstantiate = false;
        UIABQueue.Enqueue(info);
        UIABMaps.Add(name, info);
        return info;
    }

    /// <summary>
    /// Same as CreateUIPrefab, but the loaded main asset itself is handed out rather than a clone.
    /// </summary>
    public ABInfo CreateUIAtlas(string name)
    {
        ABInfo info = null;
        if (UIABMaps.TryGetValue(name, out info))
        {
            return info;
        }
        info = new ABInfo();
        info.abName = DirTexture + name;
        info.disableInstantiate = true;
        UIABQueue.Enqueue(info);
        UIABMaps.Add(name, info);
        return info;
    }

    /// <summary>
    /// Not recorded in UIABMaps, so each call builds a new request. A hit in PublicObjs returns an
    /// already-done info and marks it public, whatever was passed.
    /// </summary>
    public ABInfo CreateABTexture(string name, bool isPublicObj = false)
    {
        var info = new ABInfo();
        info.abName = DirTexture + name;
        info.disableInstantiate = true;
        info.isPublicObj = isPublicObj;
        var obj = GetPublicObj(info.abName);
        if (obj != null)
        {
            info.isPublicObj = true;
            info.SetDone();
            info.objInst = obj;
            return info;
        }
        // If two requests for the same public texture are queued before the first finishes,
        // _UpdateUIABQueue checks PublicObjs again, so the second reuses the first result.
        UIABQueue.Enqueue(info);
        return info;
    }

    public static WWW GetWWW(string resourceName)
    {
        WWW www = null;
        string path = AssetbundleBaseURL + resourceName + SystemManager.assetEnd;
        if (!System.IO.File.Exists(path.Replace("file:///",string.Empty)))
            path = AssetBundleManager.GetStreamingAssetsPath() + AssetBundleManager.ABDir + resourceName + SystemManager.assetEnd;
        www = new WWW(path);
        return www;
    }

    /// <summary>
    /// No deduplication: each call queues its own request and download, even for a name already
    /// queued.
    /// </summary>
    public ABInfo CreateABObject(string name, bool disableInst = false, bool isPublicObj = false)
    {
        var info = new ABInfo();
        info.abName = name;
        info.disableInstantiate = disableInst;
        info.isPublicObj = isPublicObj;
        ABQueue.Enqueue(info);
        return info;
    }

    /// <summary>
    /// Expects the full bundle name, such as "texture/name". GetTexturePublicObj adds that prefix
    /// for you.
    /// </summary>
    public UnityEngine.Object GetPublicObj(string name)
    {
        UnityEngine.Object obj;
        if (!PublicObjs.TryGetValue(name, out obj)) return null;
        return obj;
    }

    public UnityEngine.Object GetTexturePublicObj(string name)
    {
        UnityEngine.Object obj;
        if (!PublicObjs.TryGetValue(DirTexture + name, out obj)) return null;
        return obj;
    }

    /// <summary>
    /// DestroyImmediate with allowDestroyingAssets set to true also destroys uninstantiated assets.
    /// Any ABInfo still holding this object as objInst then refers to a destroyed object.
    /// </summary>
    public void RemovePublicObj(string name)
    {
        if (!PublicObjs.ContainsKey(name)) return;
        DestroyImmediate(PublicObjs[name], true);
        PublicObjs.Remove(name);
    }

    /// <summary>
    /// Matches a substring of the URL, so "Monster1" also matches a download of "Monster10".
    /// </summary>
    bool InABQueueWWWList(string name)
    {
        for (int i = 0; i < MaxQueues; ++i)
        {
            var www = ABQueueWWWList[i];
            if (www == null) continue;
            if (www.url.IndexOf(name) >= 0) return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing when the slot is busy or the queue is empty.
    /// </summary>
    void UpdateABQueue(int index)
    {
        if (index < 0 || index >= ABQueueWWWList.Length) return;
        if (ABQueueWWWList[index] != null || ABQueue.Count == 0) return;
        try
        {
            var info = ABQueue.Peek();
            // A public request at the head waits for slot 0, and nothing behind it starts in other
            // slots until then. This means only one public request loads at a time, so a later
            // request for the same name finds the result in PublicObjs.
            if (index != 0 && info.isPublicObj) return;
            info = ABQueue.Dequeue();
            StartCoroutine(_UpdateABQueue(index, info));
        }
        catch (Exception e)
        {
            // An exception from the queue or from StartCoroutine is only logged, and the slot is
            // left free.
            Debug.Log("!!! UpdateABQueue error - " + e.Message);
            ABQueueWWWList[index] = null;
        }
    }

    /// <summary>
    /// Starts the coroutine by name so StopCoroutine can find any earlier instance. The coroutine
    /// runs up to its first yield right away, so the slot is busy or the request is done before the
    /// next frame.
    /// </summary>
    void UpdateUIABQueue()
    {
        if (UIABQueueWWW != null || UIABQueue.Count <= 0) return;
        try
        {
            StopCoroutine("_UpdateUIABQueue");
            StartCoroutine("_UpdateUIABQueue");
        }
        catch (Exception e)
        {
            Debug.Log("!!! UpdateUIABQueue error - " + e.Message);
            UIABQueueWWW = null;
        }
    }

    /// <summary>
    /// Once it passes its first check, every exit path sets the slot back to null, and every path
    /// that reaches the public-object check also calls SetDone on info.
    /// </summary>
    IEnumerator _UpdateABQueue(int index, ABInfo info)
    {
        if (ABQueueWWWList[index] != null) yield break;
        // Checked at run time rather than when queued, which covers requests queued before an
        // earlier load of the same public name finished.
        var obj = GetPublicObj(info.abName);
        if(obj != null)
        {
            info.objInst = obj;
            info.SetDone();
            ABQueueWWWList[index] = null;
            yield break;
        }
        Debug.Log(AssetbundleBaseURL + info.abName + SystemManager.assetEnd);
        // Setting the slot marks it busy for UpdateABQueue.
        ABQueueWWWList[index] = new WWW(AssetbundleBaseURL + info.abName + SystemManager.assetEnd);
        ABQueueInfoList[index] = info;
        var www = ABQueueWWWList[index];
        // Polled once per frame. A request flagged destroyed stops waiting, is marked done with a
        // null result, and frees the slot.
        while (!www.isDone)
        {
            if (info.IsDestroy())
            {
                info.objInst = null;
                info.SetDone();
                ABQueueWWWList[index] = null;
                yield break;
            }
            yield return null;
        }

        if (info.IsDestroy())
        {
            info.objInst = null;
            info.SetDone();
            ABQueueWWWList[index] = null;
            yield break;
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            UnityEngine.Debug.LogError(www.url + "\n" + www.error);
            info.objInst = null;
            info.SetDone();
            ABQueueWWWList[index] = null;
            yield break;
        }
        if (www.assetBundle == null)
        {
            UnityEngine.Debug.Log("!!!! " + info.abName + " asset is not exist");
            info.objInst = null;
            info.SetDone();
            ABQueueWWWList[index] = null;
            yield break;
        }

        GameObject go = null;
        if (!String.IsNullOrEmpty(info.abName))
        {
            var abNames = info.abName.Split('/');
            if (abNames.Length >= 1 && abNames[abNames.Length - 1].Trim() != String.Empty)
            {
                // The asset name is the second path segment, so "texture/obj_rock" loads
                // "obj_rock". The guard checks the last segment, which for a two-part name is the
                // same one.
                AssetBundleRequest request = www.assetBundle.LoadAssetAsync(info.abName.Split('/')[1], typeof(GameObject));
                yield return request;
                go = request.asset as GameObject;
            }
        }
        if (go == null)
        {
            UnityEngine.Debug.Log("!!!! gene ab obj error -- not gameobject " + info.abName);
            if (www.assetBundle != null) www.assetBundle.Unload(false);
            info.objInst = null;
            info.SetDone();
            ABQueueWWWList[index] = null;
            yield break;
        }
        Debug.Log("create abqueue obj succ " + info.abName);
        // disableInstantiate hands out the loaded asset itself. Otherwise callers get a clone they
        // own.
        if (info.disableInstantiate)
        {
            info.objInst = go;
        }
        else
        {
            info.objInst = Instantiate(go);
        }
        if (info.isPublicObj) PublicObjs[info.abName] = info.objInst;
        // Unload(false) frees the bundle but keeps the loaded asset and clone alive. SetDone comes
        // before the WWW is disposed.
        www.assetBundle.Unload(false);
        info.SetDone();
        www.Dispose();
        ABQueueWWWList[index] = null;
    }

    /// <summary>
    /// Mirrors _UpdateABQueue with one slot, but takes the request from the queue itself and loads
    /// the bundle's main asset of any type.
    /// </summary>
    IEnumerator _UpdateUIABQueue()
    {
        if (UIABQueueWWW != null) yield break;
        var info = UIABQueue.Dequeue();
        var obj = GetPublicObj(info.abName);
        if (obj != null)
        {
            info.objInst = obj;
            info.SetDone();
            UIABQueueWWW = null;
            yield break;
        }
        Debug.Log(AssetbundleBaseURL + info.abName + SystemManager.assetEnd);
        UIABQueueWWW = new WWW(AssetbundleBaseURL + info.abName + SystemManager.assetEnd);
        UIABQueueInfo = info;
        var www = UIABQueueWWW;
        while (!www.isDone)
        {
            if (info.IsDestroy())
            {
                info.objInst = null;
                info.SetDone();
                UIABQueueWWW = null;
                yield break;
            }
            yield return null;
        }

        if (info.IsDestroy())
        {
            info.objInst = null;
            info.SetDone();
            UIABQueueWWW = null;
            yield break;
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            UnityEngine.Debug.LogError(www.url + "\n" + www.error);
            info.objInst = null;
            info.SetDone();
            UIABQueueWWW = null;
            yield break;
        }
        if (www.assetBundle == null)
        {
            UnityEngine.Debug.Log("!!!! " + info.abName + " asset is not exist");
            info.objInst = null;
            info.SetDone();
            UIABQueueWWW = null;
            yield break;
        }

        // Not limited to GameObject, so texture and material bundles work. _SetAllMaterialTexture
        // and _SetAllMRMaterial rely on this for Texture2D and Material results.
        UnityEngine.Object go = www.assetBundle.mainAsset;
        if (go == null)
        {
            UnityEngine.Debug.Log("!!!! gene ab obj error -- not gameobject " + info.abName);
            if (www.assetBundle != null) www.assetBundle.Unload(false);
            info.objInst = null;
            info.SetDone();
            UIABQueueWWW = null;
            yield break;
        }
        if (info.disableInstantiate)
        {
            info.objInst = go;
        }
        else
        {   
            info.objInst = UnityEngine.Object.Instantiate(go);
        }
        if (info.isPublicObj) PublicObjs[info.abName] = info.objInst;
        www.assetBundle.Unload(false);
        info.SetDone();
        www.Dispose();
        UIABQueueWWW = null;
    }

    /// <summary>
    /// Yielding on the nested coroutine waits until the prefab is in ABObjects, so Generate for the
    /// same id works afterwards.
    /// </summary>
    public IEnumerator LoadAssetBundle(int modelId)
    {
        var model = SystemManager.database.GetModle(modelId);
        if (model == null)
        {
            Debug.Log(modelId + " modelid is not exist in loadassetbundle");
            yield break;
        }
        if (string.IsNullOrEmpty(model.bundlelName))
        {
            Debug.Log(modelId + " model name is null in loadassetbundle");
            yield break;
        }
        string abName = DirCharacter + model.bundlelName;
        yield return StartCoroutine(LoadABObject(abName));
    }

    /// <summary>
    /// Returns null if LoadAssetBundle or LoadABObject has not finished for this model.
    /// </summary>
    public GameObject Generate(int modelId)
    {
        var model = SystemManager.database.GetModle(modelId);
        if (model == null)
        {
            Debug.Log(modelId + " modelid is not exist in generate");
            return null;
        }
        if (string.IsNullOrEmpty(model.bundlelName))
        {
            Debug.Log(modelId + " model name is null in generate");
            return null;
        }
        string abName = DirCharacter + model.bundlelName;
        return GenerateABObject(abName);
    }

    public void RemoveModel(int modelId)
    {
        var model = SystemManager.database.GetModle(modelId);
        if (model == null)
        {
            Debug.Log(modelId + " modelid is not exist in RemoveModel");
            return;
        }
        if (string.IsNullOrEmpty(model.bundlelName))
        {
            Debug.Log(modelId + " model name is null in RemoveModel");
            return;
        }
        string abName = DirCharacter + model.bundlelName;
        RemoveAB(abName);
    }

    /// <summary>
    /// A key matches only when the prefix sits at its start. Results go into a new list so callers
    /// can remove entries while looping over it.
    /// </summary>
    private List<string> GetABByPrefix(string prefix)
    {
        var removeList = new List<string>();
        foreach (var ab in ABObjects)
        {
            if (ab.Key.IndexOf(prefix) == 0)
                removeList.Add(ab.Key);
        }
        return removeList;
    }

    private List<string> GetPublicABByPrefix(string prefix)
    {
        var removeList = new List<string>();
        foreach (var ab in PublicObjs)
        {
            if (ab.Key.IndexOf(prefix) == 0)
                removeList.Add(ab.Key);
        }
        return removeList;
    }

    public void RemoveAB(string name)
    {
        if (ABObjects.ContainsKey(name))
        {
            ABObjects.Remove(name);
        }
        if (ABWWWs.ContainsKey(name))
        {
            var www = ABWWWs[name];
            ABWWWs.Remove(name);
            // A failed download is only dropped from the map, since it has no bundle to unload.
            if (www == null || !string.IsNullOrEmpty(www.error))
            {
                Debug.Log("!!! RemoveAB www null or error -- " + name);
                return;
            }
            if (www.assetBundle != null) www.assetBundle.Unload(false);
            www.Dispose();
            www = null;
        }
    }

    public void RemoveAllPublicABByPrefix(string prefix)
    {
        var removeList = GetPublicABByPrefix(prefix);
        foreach (var name in removeList)
        {
            RemovePublicObj(name);
        }
        removeList.Clear();
    }

    public void RemoveAllABByPrefix(string prefix)
    {
        var removeList = GetABByPrefix(prefix);
        foreach (var name in removeList)
        {
            RemoveAB(name);
        }
        removeList.Clear();
    }

    /// <summary>
    /// Stopping the coroutines first keeps a UI load from finishing after its WWW has been
    /// disposed. Pending UI requests are marked destroyed so that anyone waiting on them can tell.
    /// Queued general requests and PublicObjs are left alone.
    /// </summary>
    public void RemoveAllAB()
    {
        StopAllCoroutines();
        ReleaseABQueueSlots();
        foreach(var info in UIABQueue)
        {
            info.Destroy();
        }
        UIABQueue.Clear();
        if (UIABQueueWWW != null)
        {
            // Unload(true) also destroys the objects already loaded from the in-flight UI bundle.
            // That request is then marked done with a null result.
            if (UIABQueueWWW.assetBundle != null) UIABQueueWWW.assetBundle.Unload(true);
            UIABQueueWWW.Dispose();
            UIABQueueWWW = null;
            UIABQueueInfo.objInst = null;
            UIABQueueInfo.SetDone();
        }
        // Keys are copied because RemoveAB changes ABObjects.
        var removeList = new List<string>();
        foreach (var ab in ABObjects)
        {
            removeList.Add(ab.Key);
        }
        foreach (var name in removeList)
        {
            RemoveAB(name);
        }
        removeList.Clear();
    }
    /// <summary>
    /// Flags the request destroyed so a load still in flight gives up, and drops it from the map so
    /// the next CreateUIPrefab or CreateUIAtlas starts fresh.
    /// </summary>
    public void RemoveUIAB(string name)
    {
        ABInfo info = null;
        if (UIABMaps.TryGetValue(name, out info))
        {
            info.Destroy();
            UIABMaps.Remove(name);
        }
    }

    /// <summary>
    /// Coroutines are stopped before their WWWs are disposed, so none of them reads a disposed
    /// download. Requests still queued or in flight are marked done, so anyone polling IsDone on
    /// them stops waiting.
    /// </summary>
    public void RemoveABsOnCloseMap()
    {
        StopAllCoroutines();
        foreach (var info in ABQueue)
        {
            info.Destroy();
            info.SetDone();
        }
        ABQueue.Clear();
        ReleaseABQueueSlots();
        foreach (var info in UIABQueue)
        {
            info.Destroy();
            info.SetDone();
        }
        UIABQueue.Clear();
        if (UIABQueueWWW != null)
        {
            UIABQueueWWW.Dispose();
            UIABQueueWWW = null;
            UIABQueueInfo.objInst = null;
            UIABQueueInfo.SetDone();
        }
        // Only cached prefabs whose names start with these prefixes are unloaded, along with the
        // shared scene textures. Other character bundles stay cached.
        RemoveAllABByPrefix(PrefixMonster);
        RemoveAllABByPrefix(PrefixDropitem);
        RemoveAllABByPrefix(DirParticle);
        RemoveAllABByPrefix(PrefixNPC);
        RemoveAllABByPrefix(PrefixAudio);
        RemoveAllPublicABByPrefix(DirSceneTexture);
    }

    /// <summary>
    /// For each busy slot, the bundle is unloaded with true only if the download finished without
    /// error. That destroys objects loaded from it. The slot's request is then marked done with a
    /// null result.
    /// </summary>
    private void ReleaseABQueueSlots()
    {
        for (int i = 0; i < MaxQueues; ++i)
        {
            var www = ABQueueWWWList[i];
            if (www == null) continue;
            if (www.isDone && string.IsNullOrEmpty(www.error) && www.assetBundle != null) www.assetBundle.Unload(true);
            www.Dispose();
            ABQueueWWWList[i] = null;
            ABQueueInfoList[i].objInst = null;
            ABQueueInfoList[i].SetDone();
        }
    }

    public IEnumerator LoadABObject(string name)
    {
        if (ABObjects.ContainsKey(name)) yield break;
        if(!ABWWWs.ContainsKey(name))
        {
            var w = new WWW(AssetbundleBaseURL + name + SystemManager.assetEnd);
            ABWWWs.Add(name, w);
        }
        var www = ABWWWs[name];
        while (!www.isDone)
        {
            yield return null;
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            UnityEngine.Debug.LogError(www.url + "\n" + www.error);
            WWW current;
            // The entry is removed only if it still holds this WWW, so a newer download for the
            // same name stays in the map.
            if (ABWWWs.TryGetValue(name, out current) && current == www) ABWWWs.Remove(name);
            yield break;
        }
        // Another waiter on the same WWW may have stored the prefab already.
        if (ABObjects.ContainsKey(name))
        {
            yield break;
        }
        if (www.assetBundle == null)
        {
            UnityEngine.Debug.Log(name + " asset is not exist");
            yield break;
        }

        GameObject go = null;
        AssetBundleRequest request = null;
        if (!String.IsNullOrEmpty(name))
        {
            var abNames = name.Split('/');
            if (abNames.Length >= 1 && abNames[abNames.Length - 1].Trim() != String.Empty)
            {
                request = www.assetBundle.LoadAssetAsync(name.Split('/')[1], typeof(GameObject));
            }
        }
        if (request == null)
        {
            yield break;
        }
        go = request.asset as GameObject;
        // Stores the result even when the asset is not a GameObject (null). The bundle stays
        // loaded until RemoveAB.
        ABObjects[name] = go;
    }

    /// <summary>
    /// Returns the cached prefab itself, not a clone.
    /// </summary>
    public UnityEngine.Object GetABObject(string name)
    {
        UnityEngine.Object obj = null;
        if (!ABObjects.TryGetValue(name, out obj)) return null;
        return obj;
    }

    /// <summary>
    /// Clones the prefab with its own position and rotation. The overload below places the clone at
    /// pos with identity rotation.
    /// </summary>
    public GameObject GenerateABObject(string name)
    {
        UnityEngine.Object obj = null;
        if (!ABObjects.TryGetValue(name, out obj))
        {
            UnityEngine.Debug.Log("!!! gene ab obj error -- no asset " + name);
            return null;
        }
        GameObject go = obj as GameObject;
        if (go == null)
        {
            UnityEngine.Debug.Log("!!! gene ab obj error -- not gameobject " + name);
            return null;
        }
        var new_obj = Instantiate(go) as GameObject;
        return new_obj;
    }

    public GameObject GenerateABObject(string name, Vector3 pos)
    {
        UnityEngine.Object obj = null;
        if (!ABObjects.TryGetValue(name, out obj))
        {
            UnityEngine.Debug.Log("!!! gene ab obj error -- no asset " + name);
            return null;
        }
        GameObject go = obj as GameObject;
        if (go == null)
        {
            UnityEngine.Debug.Log("!!! gene ab obj error -- not gameobject " + name);
            return null;
        }
        return (GameObject)Instantiate(go, pos, Quaternion.identity);
    }

    /// <summary>
    /// Loads a texture from Resources named after the font, and only when the font's material has
    /// none yet.
    /// </summary>
    public void LoadFontImage(UIFont font)
    {
        if (font == null || font.material.mainTexture != null)
            return;
        font.material.mainTexture = Resources.Load(font.name) as Texture2D;
    }

    /// <summary>
    /// The parameterless GetComponentsInChildren skips inactive children.
    /// </summary>
    public static MeshRenderer[] GetAllMRs(GameObject go)
    {
        if (go == null)
            return null;
        var mrs = go.GetComponentsInChildren<MeshRenderer>();
        return mrs;
    }

    /// <summary>
    /// Materials are deduplicated by name after removing Unity's "(Instance)" suffix, so "Rock
    /// (Instance)" and "Rock" count once, and the first one found is kept.
    /// </summary>
    public static Material[] GetAllMats(GameObject go)
    {
        if (go == null)
            return null;
        var mat_dict = new Dictionary<string, Material>();
        var mrs = go.GetComponentsInChildren<MeshRenderer>();
        foreach (var mr in mrs)
        {
            if (mr.sharedMaterial == null)
                continue;
            var name = mr.sharedMaterial.name;
            name = name.Replace("(Instance)", string.Empty);
            name = name.Trim();
            if (!mat_dict.ContainsKey(name))
            {
                mat_dict.Add(name, mr.sharedMaterial);
            }
        }
        var arr = new Material[mat_dict.Values.Count];
        mat_dict.Values.CopyTo(arr, 0);
        return arr;
    }

    /// <summary>
    /// Starts the coroutine and does not wait for it.
    /// </summary>
    public void SetAllMaterialTexture(Material[] mats)
    {
        StartCoroutine(_SetAllMaterialTexture(mats));
    }

    /// <summary>
    /// Materials are handled one after another, each waiting for its texture. pi runs once per
    /// material before the lookup, so it can count progress. Textures are requested as public, so a
    /// texture shared by several materials downloads once.
    /// </summary>
    public IEnumerator _SetAllMaterialTexture(Material[] mats, Action pi = null)
    {
        if (mats == null)
            yield break;
        var db = SystemManager.database;
        if (db == null)
            yield break;
        foreach(var mat in mats)
        {
            if (pi != null) pi();
            var ar = db.GetArtRes(mat.name);
            if (ar == null) continue;
            var info = CreateABTexture(ar.texName, true);
            while(!info.IsDone)
            {
                yield return null;
            }
            if (info.objInst == null)
            {
                Debug.Log("!!!!! _SetAllMaterialTexture error " + mat.name);
                continue;
            }
            // The cast gives null if the bundle's main asset is not a Texture2D, and that null is
            // still assigned.
            var tex = info.objInst as Texture2D;
            mat.mainTexture = tex;
        }
    }

    /// <summary>
    /// Same sequence as _SetAllMaterialTexture, but the art record's matName selects a material
    /// bundle, and that material replaces the renderer's shared material.
    /// </summary>
    public IEnumerator _SetAllMRMaterial(MeshRenderer[] mrs)
    {
        if (mrs == null)
            yield break;
        var db = SystemManager.database;
        if (db == null)
            yield break;
        foreach (var mr in mrs)
        {
            if (mr.sharedMaterial == null) continue;
            var ar = db.GetArtRes(mr.sharedMaterial.name);
            if (ar == null) continue;
            var info = CreateABTexture(ar.matName, true);
            while (!info.IsDone)
            {
                yield return null;
            }
            if (info.objInst == null)
            {
                Debug.Log("!!!!! _SetAllMaterialTexture error " + mr.name);
                continue;
            }
            var mat = info.objInst as Material;
            mr.sharedMaterial = mat;
        }
    }
}
