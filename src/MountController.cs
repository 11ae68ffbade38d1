/*
 * Creates the mount model for a master and attaches it to this controller. SpawnMount records the
 * master, sets a GUID and returns it at once, while _SpawnMount finishes the work later on the
 * asset bundle manager. That coroutine waits for the master to initialise, then gets the model
 * from the cache or an asset bundle. After the load it checks again that the mount is still wanted
 * and still matches the master's current mount id, otherwise it destroys everything. It then
 * parents the model, runs ModelReadyInit, swaps shaders according to the master's type and
 * reapplies the master's shield. OnLeave tears the mount down and returns its model to the cache.
 */
using ResoureManage;
using UnityEngine;
using AssetBundles;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 坐骑类
/// </summary>
public class MountController : BaseController
{
    /// <summary>
    /// Set in OnDestroy; the loading coroutine runs on GameManager.assetBundleNew and checks this
    /// flag to notice the mount was destroyed.
    /// </summary>
    public bool isDestroy = false;

    /// <summary>
    /// Model id used by _SpawnMount's mount-id check and by OnLeave when caching the model.
    /// </summary>
    int modelId = 0;
    GameObject mountModelObj = null;

    void OnDestroy()
    {
        isDestroy = true;
        StopAllCoroutines();
        mountModelObj = null;
    }

    void DestroyAction()
    {
        GameObject.Destroy(this);
    }

    /// <summary>
    /// 设置骑乘宠物
    /// </summary>
    public uint SpawnMount(BaseController master, int modelID)
    {
        ObType = ObjectType.Mount;
        GUID = GetGUID();
        modelId = modelID;
        transform.position = master.CacheTrans.position;
        // The master is stored before the coroutine starts, because _SpawnMount waits on it.
        components.master = master;

        GameManager.assetBundleNew.StartCoroutine(_SpawnMount(modelID));
        return GUID;
    }

    /// <summary>
    /// 加载生成坐骑
    /// </summary>
    /// <returns></returns>
    IEnumerator _SpawnMount(int thismodelid)
    { 
        yield return null;
        // Loading waits until the master's components report initialised, checking once per frame.
        while (components == null || components.master == null || !components.master.IsCompInitialed_get)
        {
            yield return null;
        }
        if (isDestroy || IsRemoved)
        {
            GameObject.Destroy(this.gameObject);
            yield break;
        }

        mountModelObj = GameManager.objectCacheMgr.SpawnByModelID(CacheType.ResName_Model, thismodelid, true);
        if (mountModelObj == null)
        {
            ABLoadInfo abinfo = GameManager.assetBundleNew.CreateModelAB(thismodelid, false, true);
            if (abinfo == null)
            {
                yield break;
            }
            while (!abinfo.IsDone)
            {
                yield return null;
            }
            mountModelObj = abinfo.objInst as GameObject;
        }

        if (mountModelObj == null)
        {
            GameObject.Destroy(this.gameObject);
            yield break;
        }

        // The master or this mount may have gone away during the load, so validity is checked
        // again before the model is used.
        if (isDestroy || IsRemoved || components.master == null || !components.master.IsValid() || components.master.isRemoved)
        {
            GameObject.Destroy(this.gameObject);
            GameObject.Destroy(mountModelObj);
            yield break;
        }
        if (components != null && components.master != null)
        {
            if (components.master.components != null && components.master.components.mount != null)
            {
                // If the master switched to a different mount while this one loaded, this mount
                // and its model are discarded.
                if (components.master.components.mount.currentmountid != modelId)
                {
                    GameObject.Destroy(this.gameObject);
                    GameObject.Destroy(mountModelObj);
                    yield break;
                }
            }
        }
        isModelSpawnedOver = true;

        mountModelObj.name = "mount";
        mountModelObj.transform.parent = this.transform;
        mountModelObj.transform.localPosition = Vector3.zero;
        mountModelObj.transform.localEulerAngles = Vector3.zero;

        MainObject = this.gameObject;
        CoreModel = mountModelObj;
        CacheTrans = MainObject.transform;
        // The mount root is untagged and placed on the npc layer.
        MainObject.tag = "Untagged";
        MainObject.layer = LayerMask.NameToLayer("npc");

        IsInitial = true;
        if (!CoreModel.activeSelf)
        {
            CoreModel.SetActive(true);
        }
        ModelReadyInit(false);

        ChangeMountShader();
        // Re-enters the master's shield state when the master is shielded as the mount appears.
        if (components.master.IsShield())
        {
            components.master.OnShiedStateEnter();
        }
    }

    /// <summary>
    /// Ons the leave.
    /// </summary>
    public void OnLeave()
    {
        if (AnimState != null)
        {
            GameObject.Destroy(AnimState);
        }
        if (animevents != null)
        {
            GameObject.Destroy(animevents);
        }
        if (components != null && components.locomotor != null)
        {
            GameObject.Destroy(components.locomotor);
        }


        // Returns the model to the cache: if DeSpawnGameobject does not take it, it is stored as
        // an existing object under modelId.
        if (!GameManager.objectCacheMgr.DeSpawnGameobject(CacheType.ResName_Model, CoreModel, false))
        {
            GameManager.objectCacheMgr.CacheExsistGOToCachePool(CacheType.ResName_Model, modelId, string.Empty, CoreModel, false, false);
        }

        RemoveFromScene();
    }

    void ChangeMountShader()
    {
        BaseController master = null;
        if (components != null && components.master != null)
        {
            master = components.master;
        }

        // Shaders are changed only when a master and cached model info are present.
        if (master == null || cacheModelInfo == null)
            return;

        if (master.ObType == ObjectType.MajorCharacter)
        {
            foreach (SkinnedMeshRenderer smr in cacheModelInfo.skinnedMeshRenders)
            {
                if (smr != null )
                {
                    // Reading materials gives this renderer its own material copies; any material
                    // whose shader name lacks "mount" gets the main player's mount shader.
                    for (int j = smr.materials.Length - 1; j >= 0; j--)
                    {
                        string shaderName = smr.materials[j].shader.name;
                        if (shaderName.IndexOf("mount") < 0)
                            smr.materials[j].shader = PlayerManager.Instance.mainRoleMountShader;
                    }
                }
            }
        }
        else if (master.ObType == ObjectType.RemoteCharacter)
        {
            // Remote players' mounts get the remote mount shader, and masters of any other type
            // keep their shaders.
            foreach (SkinnedMeshRenderer smr in cacheModelInfo.skinnedMeshRenders)
            {
                if (smr != null )
                {
                    for (int j = smr.materials.Length - 1; j >= 0; j--)
                    {
                        string shaderName = smr.materials[j].shader.name;
                        if (shaderName.IndexOf("mount") < 0)
                            smr.materials[j].shader = PlayerManager.Instance.remotePlayerMountShader;
                    }
                }
            }
        }
    }
}
