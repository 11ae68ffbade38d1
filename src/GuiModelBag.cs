/*
 * Builds a character or NPC model inside an NGUI panel, then keeps it animated, layered and drawn
 * in step with that panel. Spawning runs as coroutines on GameManager.assetBundleNew: DestroyOld
 * clears the previous model, the new one is loaded and placed by ModelInitialed, then dressed
 * through ChangeCloth, ChangeWeapon and AddWuxunEffectToModel, and finally given the panel's
 * render queue. A dress-up request that arrives while the CharacterGene is still loading is stored
 * as one pending Action per kind, which spawnChar replays later. Update watches animator state
 * changes to clear the action parameter, LateUpdate re-syncs render queues about once a second,
 * and frame timers loop the idle animations.
 */
using UnityEngine;
using System.Collections;
using System;
using Mogo.Util;
using AssetBundles;
using System.Collections.Generic;

public class GuiModelBag : MonoBehaviour
{
#region 成员

    /// <summary>
    /// Character assembly created by spawnChar; DestroyOld nulls it, and NPC spawns through
    /// _spawnNguim leave it null.
    /// </summary>
    CharacterGene characterGene;
    /// <summary>
    /// Root of the current model, set after loading and parented under modelParent by
    /// ModelInitialed.
    /// </summary>
    Transform modelObj;
    Animator animator;
    /// <summary>
    /// Container the model is placed in; DestroyOld destroys all of its children before the next
    /// spawn, and the colour and render-queue methods search it for renderers.
    /// </summary>
    Transform modelParent;

    int curjob = 0;
    int cursex = 0;

    /// <summary>
    /// Pending calls recorded when a change arrives before characterGene finishes loading; each
    /// holds only the latest request and is run and then cleared by spawnChar.
    /// </summary>
    Action guiModelClothAction;
    Action guiModelWpnAction;
    Action guiModelWuxunAction;

    /// <summary>
    /// Model id of the attached part bound at "Bip001 Spine1", or 0; ChangeCloth uses it to remove
    /// that part before a new cloth adds its own.
    /// </summary>
    private int currentWingId = 0;

    GameObject wuxunEffect;

    /// <summary>
    /// Real time of the last render-queue refresh, used by LateUpdate to throttle refreshes.
    /// </summary>
    private float cacheRendTime = 0f;

    /// <summary>
    /// Full path hash of the last animator state seen by UpdateAnimationState.
    /// </summary>
    int preStateHashId = 0;

    /// <summary>
    /// FrameTimerHeap ids, 0 when no timer is pending; DeleteFunnyIdleIdleTimer removes both.
    /// </summary>
    uint funnyIdleTimer = 0;
    uint idleTimer = 0;

    /// <summary>
    /// Panel found above modelParent on the first SetUpRenderQueue call that finds one, and kept
    /// from then on.
    /// </summary>
    private UIPanel cachePanel = null;

    /// <summary>
    /// Darkens every renderer material under modelParent to GrayColor, or puts back the colours
    /// saved by SaveColor. Nothing changes when modelParent is missing, inactive or empty.
    /// Restoring depends on finding the renderers and their materials in the same order as when
    /// they were saved.
    /// </summary>
    public void SetModeGray(bool isGray)
    {
        if (isGray)
        {
            // Saving comes before darkening so the snapshot holds the real colours; SaveColor
            // records only while its dictionaries are empty, so a second gray call keeps the first
            // snapshot.
            SaveColor();
        }
        
        if (modelParent != null && modelParent.gameObject.activeSelf && modelParent.childCount != 0)
        {
            SkinnedMeshRenderer[] smrs = modelParent.GetComponentsInChildren<SkinnedMeshRenderer>();
            int smrKey = 0;
            for (int i = 0; i < smrs.Length; i++)
            {
                SkinnedMeshRenderer smr = smrs[i];
                for (int index = 0; index < smr.materials.Length; index++, smrKey++)
                {
                    if (isGray)
                    {
                        smr.materials[index].color = GrayColor;
                    }
                    else
                    {
                        // Keys count materials in order across all renderers. For example, with two
                        // materials per renderer, renderer 1's material 0 uses key 2. Materials
                        // without a saved key keep their current colour.
                        if (OldSmrColor.ContainsKey(smrKey))
                        {
                            smr.materials[index].color = OldSmrColor[smrKey];
                        }
                    } 
                }
            }
            
            MeshRenderer[] mrs = modelParent.GetComponentsInChildren<MeshRenderer>();
            int mrKey = 0;
            for (int i = 0; i < mrs.Length; i++)
            {
                MeshRenderer mr = mrs[i];
                for (int index = 0; index < mr.materials.Length; index++, mrKey++)
                {
                    if (isGray)
                    {
                        mr.materials[index].color = GrayColor;
                    }
                    else
                    {
                        if (OldMrColor.ContainsKey(mrKey))
                        {
                            mr.materials[index].color = OldMrColor[mrKey];
                        }
                    } 
                }
            }
        }
    }

    /// <summary>
    /// Saved colours keyed by a running material index across all renderers of one kind; DestroyOld
    /// clears both, so the next model gets a fresh snapshot.
    /// </summary>
    Dictionary<int, Color> OldSmrColor = new Dictionary<int, Color>();
    Dictionary<int, Color> OldMrColor = new Dictionary<int, Color>();
    Color GrayColor = new Color(0.2f, 0.2f, 0.2f);

    /// <summary>
    /// Snapshots material colours once per model, because each dictionary is filled only while it
    /// is empty.
    /// </summary>
    public void SaveColor()
    {
        if (OldSmrColor.Count <= 0 && modelParent != null && modelParent.gameObject.activeSelf)
        {
            SkinnedMeshRenderer[] smrs = modelParent.GetComponentsInChildren<SkinnedMeshRenderer>();
            int smrKey = 0;
            for (int i = 0; i < smrs.Length; i++)
            {
                SkinnedMeshRenderer smr = smrs[i];
                for (int index = 0; index < smr.materials.Length; index++, smrKey++)
                {
                    OldSmrColor[smrKey] = smr.materials[index].color;
                }
            }
        }

        if (OldMrColor.Count <= 0 && modelParent != null && modelParent.gameObject.activeSelf)
        {
            MeshRenderer[] mrs = modelParent.GetComponentsInChildren<MeshRenderer>();
            int mrKey = 0;
            for (int i = 0; i < mrs.Length; i++)
            {
                MeshRenderer mr = mrs[i];
                for (int index = 0; index < mr.materials.Length; index++, mrKey++)
                {
                    // A material without a _Color property gets no entry, but the key still
                    // advances, so later materials keep the same keys that SetModeGray counts.
                    if (mr.materials[index].HasProperty("_Color"))
                    {
                        OldMrColor[mrKey] = mr.materials[index].color;
                    } 
                }
            }
        }
    }

    /// <summary>
    /// Returns true for every input, so spawnChar always destroys and rebuilds the model.
    /// </summary>
    private bool CheckNeedRespawnModel(int job, int sex)
    {
        return true;
    }

#region 角色

    /// <summary>
    /// Starts spawnChar on GameManager.assetBundleNew rather than on this component, so
    /// StopAllCoroutines in OnDisable does not cancel it. Does nothing while this GameObject is
    /// inactive. A scale of zero or less is passed as 0, which ModelInitialed turns into the
    /// default of 120.
    /// </summary>
    public void SpawnGuiCharModel(Transform parent, int job, int sex, int clothid, int weaponId, float scale = 0, bool isFashioncloth = false, bool isFashionWeapon = false, System.Action doneAction = null, int posZ = 150, bool playShowWhenSpanwed = false, bool playFunnyIdle = false)
    {
        if (!gameObject.activeSelf)
            return;

        if (scale > 0)
        {
            GameManager.assetBundleNew.StartCoroutine(spawnChar(parent, job, sex, clothid, weaponId, scale, isFashioncloth, isFashionWeapon, doneAction, posZ, playShowWhenSpanwed, playFunnyIdle));
        }
        else
        {
            GameManager.assetBundleNew.StartCoroutine(spawnChar(parent, job, sex, clothid, weaponId, 0, isFashioncloth, isFashionWeapon, doneAction, posZ, playShowWhenSpanwed, playFunnyIdle));
        }

    }

    /// <summary>
    /// Rebuilds the character and applies cloth, weapon and any pending requests. After one more
    /// frame it starts the show and idle animations and sets the render queues.
    /// </summary>
    IEnumerator spawnChar(Transform parent, int job, int sex, int clothid, int weaponId, float scale = 0, bool isFashionCloth = false ,bool isFashionWeapon = false, System.Action doneaction = null, int posZ = 150, bool playShowWhenSpanwed = false, bool playFunnyIdle = false)
    {
        if (CheckNeedRespawnModel(job, sex))
        {
            DestroyOld();

            curjob = job;
            cursex = sex;

            // DestroyOld has just nulled characterGene, so a new one is always created here, and
            // the loop waits one frame per check until it reports isDone.
            if (characterGene == null)
            {
                characterGene = new CharacterGene(ObjectType.ModelObj);
                characterGene.CreateCharByJobAndSex(job, sex, true, false);
                while (!characterGene.isDone)
                {
                    yield return null;
                }
            }
            
            yield return null;

            // The spawn runs on assetBundleNew, so it ends here itself if this bag was destroyed.
            if (this == null) yield break;
            modelObj = characterGene.characterRoot.transform;
            modelParent = parent;

            ModelInitialed(scale, 0, 0, posZ);
            
            modelObj.gameObject.SetActive(true);
            if (animator != null)
            {
                // Sets the action parameter to 93 once the model is active; UpdateAnimationState
                // resets it to -1 at the next state change.
                animator.SetInteger(Const.ParamHash_Action, 93);
            }

            modelObj.gameObject.AddComponent<UIDragRotation>();
        }
        // A cloth id of zero means no new cloth was given, so a cloth change queued during loading
        // is replayed instead.
        if (clothid == 0 && guiModelClothAction != null)
        {
            guiModelClothAction();
            guiModelClothAction = null;
        }
        if (clothid != 0)
        {
            // Fashion ids are already avatar ids, while equipment template ids are mapped through
            // the item config; a result of -1 leaves the cloth unchanged.
            int avatar = 0;
            if (isFashionCloth)
            {
                avatar = clothid;
            }
            else
            {
                avatar = LoadConfigManager.svrItemConfig.getEqpAvatarByTpid((uint)clothid);
            }

            if (avatar != -1)
            {
                ChangeCloth(avatar);
            }
        }
        if (weaponId == 0 && guiModelWpnAction != null)
        {
            guiModelWpnAction();
            guiModelWpnAction = null;
        }
        // Uses the same mapping as for cloth: fashion ids pass through, other ids are looked up,
        // and -1 skips the change.
        if (weaponId != 0)
        {
            int avatar = 0;
            if (isFashionWeapon)
            {
                avatar = weaponId;
            }
            else
            {
                avatar = LoadConfigManager.svrItemConfig.getEqpAvatarByTpid((uint)weaponId);
            }
            if (avatar != -1)
            {
                ChangeWeapon(avatar);
            }
        }

        if (guiModelWuxunAction != null)
        {
            guiModelWuxunAction();
            guiModelWuxunAction = null;
        }

        // doneaction runs after the model is dressed but before the one-frame wait below.
        if (doneaction != null)
            doneaction();

        // The bag may be destroyed during this frame, which the check below handles before any
        // animation is touched.
        yield return null;
        if (this == null) yield break;

        if (playShowWhenSpanwed)
        {
            PlayShowAnim();
        }
        if (playFunnyIdle)
        {
            RoleStartIde();
        }

        SetUpRenderQueue();
    }

    #endregion

#region NPC的Idle

    /// <summary>
    /// Loads an NPC model by id; an id of 0 does nothing. It runs on GameManager.assetBundleNew,
    /// like the character spawn.
    /// </summary>
    public void SpawnNuiModel(Transform parent, int modelId, float scale = 0, float rotate = 0, Action doneaction = null, float posY = 0, float posX = 0, bool playShowWhenSpawned = false, bool playFunnyIdle = false)
    {
        if (modelId == 0)
            return;
        GameManager.assetBundleNew.StartCoroutine(_spawnNguim(parent, modelId, scale, doneaction, rotate, posY, posX, playShowWhenSpawned, playFunnyIdle));
    }

    IEnumerator _spawnNguim(Transform parent, int modelId, float scale = 0, Action doneaction = null, float rotate = 0, float posY = 0, float posX = 0, bool playShowWhenSpawned = false, bool playFunnyIdle = false)
    {
        DestroyOld();

        // A null load info ends the coroutine right after DestroyOld, leaving modelParent empty.
        ABLoadInfo abinfo = GameManager.assetBundleNew.CreateModelAB(modelId, false, true, true, true);
        if (abinfo == null)
            yield break;

        while (!abinfo.IsDone)
        {
            yield return null;
        }

        if (this == null || abinfo.objInst == null)
            yield break;
        GameObject go = abinfo.objInst as GameObject;

        modelObj = go.transform;
        modelParent = parent;

        // Passes 0 for both z and x, so the model sits at (0, posY, 0) unless the parent is
        // weaponlPanel.
        ModelInitialed(scale, rotate, posY, 0, 0);

        if (doneaction != null)
            doneaction();


        yield return null;
        if (this == null) yield break;
        if (playShowWhenSpawned)
        {
            PlayShowAnim();
        }
        if (playFunnyIdle)
        {
            RoleStartIde();
        }

        SetUpRenderQueue();
    }


    /// <summary>
    /// Parents and places the loaded model, caches its Animator, and moves the model and all its
    /// children to layer 23. For example, a scale of 0 or 0.05 gives a uniform scale of 120, and a
    /// scale of 1.5 gives 1.5. A parent named weaponlPanel gets x fixed at 125 and, when rotate is
    /// 0, a yaw of -90; other parents use posX and a yaw of 180.
    /// </summary>
    private void ModelInitialed(float scale, float rotate = 0, float posY = 0, float posZ = 150, float posX = 0)
    {
        modelObj.SetParent(modelParent);
        if (modelParent.name == "weaponlPanel")
        {
            modelObj.localPosition = new Vector3(125, posY, posZ);
        }
        else 
        {
            modelObj.localPosition = new Vector3(posX, posY, posZ);
        }
        if (Mathf.Abs(scale) < 0.1f)
        {
            modelObj.localScale = Vector3.one * 120;
        }
        else
        {
            modelObj.localScale = Vector3.one * scale;
        }
        if (rotate != 0)
        {
            modelObj.localRotation = Quaternion.Euler(0, rotate, 0);
        }
        else
        {
            if (modelParent.name == "weaponlPanel")
            {
                modelObj.localRotation = Quaternion.Euler(0, -90, 0);
            }
            else
            {
                modelObj.localRotation = Quaternion.Euler(0, 180, 0);
            }
        }
        // Only the root's Animator is taken; a model without one leaves animator null, which turns
        // off all the animation methods.
        animator = modelObj.GetComponent<Animator>();
        NGUITools.SetLayer(modelObj.gameObject, 23);
        NGUITools.SetChildLayer(modelObj, 23);
    }

    #endregion

    /// <summary>
    /// Clears everything tied to the previous model: the idle timers, all children of the old
    /// parent, cached references and the saved colours. The queued dress-up actions are not cleared
    /// here.
    /// </summary>
    void DestroyOld()
    {
        DeleteFunnyIdleIdleTimer();

        if (modelParent != null)
            NGUITools.DestroyChildren(modelParent);
        modelObj = null;
        characterGene = null;
        animator = null;
        cursex = 0;
        curjob = 0;

        wuxunEffect = null;
        currentWingId = 0;
        OldSmrColor.Clear();
        OldMrColor.Clear();
    }

    /// <summary>
    /// While characterGene is still loading, stores this call for spawnChar to replay, replacing
    /// any earlier queued cloth. Otherwise it swaps the body cloth, removes a tracked spine-bound
    /// part, then attaches the cloth's related part if it has one.
    /// </summary>
    public void ChangeCloth(int clothid)
    {
        if (!characterGene.isDone)
        {
            guiModelClothAction = () => ChangeCloth(clothid);
            return;
        }
        
        characterGene.ChangeBodyCloth(clothid, true);
        
        PlayerAndEquipModel item = SystemManager.database.GetPlayerModel(clothid);

        // The cloth was already applied above even for an id missing from the database; only the
        // related-part handling is skipped.
        if (item == null)
        {
            Debug.LogWarning(clothid + " modelid is not exist in CreateAB");
            return;
        }


        // The tracked spine part is removed before the new related part is attached, so the part
        // just added is not the one destroyed.
        if (currentWingId != 0)
        {
            PlayerAndEquipModel item2 = SystemManager.database.GetPlayerModel(currentWingId);
            if (item2 != null && characterGene.partBindTransform != null)
            {
                characterGene.DestroyPartObject("Bip001 Spine1", item2.bundlelName);
                currentWingId = 0;
            }
        }

        if (item.relatedEquip != 0)
        {
            PlayerAndEquipModel wing = SystemManager.database.GetPlayerModel(item.relatedEquip);
            if (wing == null)
            {
                Debug.LogWarning(" no model avatar id =" + item.relatedEquip);
                return;
            }
            // Only parts bound at the spine are tracked, so parts at other bind points are not
            // removed on the next cloth change.
            if (wing.bindPoint == "Bip001 Spine1")
            {
                currentWingId = wing.id;
            }
            characterGene.ChangePartSimple(item.relatedEquip, true);
        }
      
    }

    /// <summary>
    /// Queues itself like ChangeCloth while loading; otherwise attaches the weapon part.
    /// </summary>
    public void ChangeWeapon(int weaponid)
    {
        if (!characterGene.isDone)
        {
            guiModelWpnAction = () => ChangeWeapon(weaponid);
            return;
        }
        characterGene.ChangePartSimple(weaponid,true);
    }

    /// <summary>
    /// Attaches the effect particles for a level and camp pair. The config key is
    /// eff_&lt;level&gt;_&lt;camp&gt;; level 3 with camp 1, for example, gives eff_3_1. Its value
    /// must be two integers joined by '_': a value of 12_5 sets effectId to 12 and soundId to 5. A
    /// missing value, or one that splits into other than two parts, leaves soundId at 0 and the
    /// method stops.
    /// </summary>
    public void AddWuxunEffectToModel(int level, int camp)
    {
        // The request is queued only while a gene exists and is loading; with no gene, the call
        // just removes the current effect.
        if (characterGene != null && !characterGene.isDone)
        {
            guiModelWuxunAction = () => AddWuxunEffectToModel(level, camp);
            return;
        }
        if (wuxunEffect != null)
        {
            Destroy(wuxunEffect);
        }

        if (characterGene == null)
            return;


        string guiStateName = string.Empty;
        guiStateName = SystemManager.database.GetLanguagePark("forge_name", "eff_" + level + "_" + camp);

        int soundId = 0;
        int effectId = 0;
        if (!string.IsNullOrEmpty(guiStateName))
        {
            string[] idString = guiStateName.Split('_');
            if (idString.Length == 2)
            {
                effectId = Convert.ToInt32(idString[0]);

                soundId = Convert.ToInt32(idString[1]);
            }
        }
        if (soundId == 0)
            return;
        StateConfig stateCfg = SystemManager.database.GetStateConfig(effectId, soundId);
        if (stateCfg == null)
        {
            return;
        }
        // Each particle entry that has both a name and a bind point is played as <name>_ngui under
        // that bind transform.
        foreach (var item in stateCfg.ParticleInfos)
        {

            string effStr = item.effectName;
            string bindStr = item.effectParentName;
            if (!string.IsNullOrEmpty(effStr))
            {
                if (!string.IsNullOrEmpty(bindStr))
                {
                    GameObject effectParent = GetBindParent(characterGene.partBindTransform, bindStr);
                    if (effectParent != null && effectParent.transform != null)
                    {

                        // Each spawned particle destroys the one before it, so with several
                        // entries only the last to finish loading stays in wuxunEffect.
                        GameManager.particle.PlayParticleWithName(effStr + "_ngui", effectParent.transform, 0, delegate(GameObject partobj)
                        {
                            if (wuxunEffect != null)
                                Destroy(wuxunEffect);
                            wuxunEffect = partobj;
                            NGUITools.SetLayer(wuxunEffect, 23);
                        });
                    }
                }
            }
        }
    }
    /// <summary>
    /// Removes the current effect object, if any, without touching a queued effect request.
    /// </summary>
    public void DeleteWuXEff()
    {
        if (wuxunEffect != null)
        {
            Destroy(wuxunEffect);
        }
    }
    #region 模型依附
    /// <summary>
    /// Null-safe lookup of a named bind transform; returns null when either the bind data or the
    /// named transform is missing.
    /// </summary>
    public static GameObject GetBindParent(PartBindTransform bindTrans, string name)
    {
        if (bindTrans == null)
        {
            return null;
        }
        Transform tran = bindTrans.GetBindParent(name);
        if (tran == null)
        {
            return null;
        }
        return tran.gameObject;
    }

    #endregion




#region 动画更新
    /// if the GuiModelBag GameObject is disable, we should stop all the coroutine
    void OnDisable()
    {
        // Stops the idle timers so their callbacks do not drive a disabled animator.
        // StopAllCoroutines stops only coroutines started on this component, not the spawns
        // running on assetBundleNew.
        DeleteFunnyIdleIdleTimer();
       
        StopAllCoroutines();
    }


    void OnDestroy()
    {
        // Does the same cleanup as OnDisable, then drops the references to the model, animator and
        // effect.
        DeleteFunnyIdleIdleTimer();

        StopAllCoroutines();
        modelObj = null;
        animator = null;
        wuxunEffect = null;
    }


    /// <summary>
    /// Refreshes render queues at most about once per second; real time is used, so the interval
    /// ignores Time.timeScale.
    /// </summary>
    void LateUpdate()
    {
        if (Time.realtimeSinceStartup - cacheRendTime > 1)
        {
            cacheRendTime = Time.realtimeSinceStartup;
            SetUpRenderQueue();
        }
    }

    void Update()
    {
        UpdateAnimationState();
    }

    /// <summary>
    /// Watches layer 0 for a new state: during a transition the destination state counts, otherwise
    /// the current one. Each change clears the action parameter once through ActChange.
    /// </summary>
    void UpdateAnimationState()
    {
        if (animator == null)
        {
            return;
        }

        AnimatorStateInfo stateinfo = animator.GetCurrentAnimatorStateInfo(0);
        AnimatorStateInfo nextstateinfo = animator.GetNextAnimatorStateInfo(0);
        AnimatorTransitionInfo transInfo = animator.GetAnimatorTransitionInfo(0);



        if (animator.IsInTransition(0))
        {

            if (preStateHashId != nextstateinfo.fullPathHash)   //转换动作
            {
                ActChange(nextstateinfo.fullPathHash);
            }
        }
        else
        {
            if (preStateHashId != stateinfo.fullPathHash)  // 动作完成
            {
                ActChange(stateinfo.fullPathHash);
            }
        }
    }

    /// <summary>
    /// Records the new state and sets the action parameter to -1, so a value set by SetAction,
    /// PlayShowAnim or the idle methods lasts only until the animator enters its next state.
    /// </summary>
    private void ActChange(int nextHashid)
    {
        preStateHashId = nextHashid;
        animator.SetInteger(Const.ParamHash_Action, -1);
    }

    private void PlayShowAnim()
    {
        if (animator != null)
            animator.SetInteger(Const.ParamHash_Action, 10000);
    }

    /// <summary>
    /// Starts the idle cycle by setting speed to 0 and scheduling RoleStartFunnyIdle after a random
    /// whole number of seconds. The int overload of Random.Range excludes its upper bound, so the
    /// delay is 6 to 9 s; a roll of 7, for example, gives a 7000 ms timer.
    /// </summary>
    void RoleStartIde()//播放待机动作
    {
        if (animator != null && animator.isActiveAndEnabled)
        {
            animator.SetFloat(Const.ParamHash_Speed, 0);
            // Any pending idle timer is removed first, so repeated calls do not stack timers.
            DeleteFunnyIdleIdleTimer();
            var time = UnityEngine.Random.Range(6, 10);
            funnyIdleTimer = FrameTimerHeap.AddTimer((uint)(time * 1000), 0, () =>
            {
                RoleStartFunnyIdle();
            });
        }
    }

    public void SetAction(int id)
    {
        if (animator != null)
            animator.SetInteger(Const.ParamHash_Action, id);
    }

    /// <summary>
    /// Sets action 35 and schedules RoleStartIde after the length of the state that is current
    /// before that change; a 2.5 s state, for example, gives a 2500 ms timer, which restarts the
    /// cycle. If the animator is gone or inactive, it returns without rescheduling, which ends the
    /// loop.
    /// </summary>
    void RoleStartFunnyIdle()//播放待机动作
    {
        funnyIdleTimer = 0;
        if (animator == null || !animator.gameObject.activeInHierarchy)
        {
            return;
        }
        var info = animator.GetCurrentAnimatorStateInfo(0);
        float length = info.length;
        idleTimer = FrameTimerHeap.AddTimer((uint)(length * 1000), 0, () =>
    {
        if (animator != null)
                RoleStartIde();
    });
        animator.SetInteger(Const.ParamHash_Action, 35);
    }

    void PlayIdleAnim()
    {
        if (animator != null && animator.isActiveAndEnabled)
        {
            animator.SetInteger(Const.ParamHash_Action, 88);
        }
    }

    private void DeleteFunnyIdleIdleTimer()
    {
        if (funnyIdleTimer != 0)
        {
            FrameTimerHeap.DelTimer(funnyIdleTimer);
            funnyIdleTimer = 0;
        }
        if (idleTimer != 0)
        {
            FrameTimerHeap.DelTimer(idleTimer);
            idleTimer = 0;
        }
    }

    #endregion

    /// <summary>
    /// Copies the render queue of the panel's draw call onto every material, particle material and
    /// particle system renderer under modelParent. Nothing happens without an active parent, a
    /// panel above it, or a draw call for that panel.
    /// </summary>
    public void SetUpRenderQueue()
    {
        if (modelParent != null && modelParent.gameObject.activeSelf)
        {
            UIDrawCall selectedUI = null;
            if (cachePanel == null)
            {
                var panel = NGUITools.FindInParents<UIPanel>(modelParent);
                if (panel == null)
                {
                    return;
                }
                cachePanel = panel;
            }
            // If the panel has several draw calls, the last one in activeList wins.
            for (int i = 0; i < UIDrawCall.activeList.size; i++)
            {
                if (UIDrawCall.activeList[i].panel == cachePanel)
                {
                    selectedUI = UIDrawCall.activeList[i];
                }
            }
            if (selectedUI == null)
            {
                return;
            }
            var renderQueue = selectedUI.finalRenderQueue;
            SkinnedMeshRenderer[] skinnedMeshRenderers = modelParent.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var item in skinnedMeshRenderers)
            {
                for (int i = 0; i < item.materials.Length; i++)
                {
                    item.materials[i].renderQueue = renderQueue;
                }
            }
            MeshRenderer[] meshRenderers = modelParent.GetComponentsInChildren<MeshRenderer>();
            foreach (var item in meshRenderers)
            {
                item.material.renderQueue = renderQueue;
            }
            ParticleRenderer[] particleRenderers = modelParent.GetComponentsInChildren<ParticleRenderer>();
            foreach (var item in particleRenderers)
            {
                item.material.renderQueue = renderQueue;
            }
            ParticleSystem[] particleSystems = modelParent.GetComponentsInChildren<ParticleSystem>();
            foreach (var item in particleSystems)
            {
                item.GetComponent<Renderer>().material.renderQueue = renderQueue;
            }
        }
    }
#endregion
}
