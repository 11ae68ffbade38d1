/*
 * Shows a character model under a given parent. It is either a full character built by
 * CharacterGene from job and sex, with cloth, weapon and effect parts, or a single model loaded
 * from an asset bundle. Spawning runs as a coroutine on GameManager.assetBundleNew: it clears
 * whatever sits under the previous parent, waits for loading to finish, then places and scales the
 * model. Part changes asked for while the gene is still loading are stored as deferred actions,
 * and the spawn coroutine replays them once the model exists. Each frame the animator is polled so
 * the Action parameter drops back to -1 after every state change. Drag events on dragObj rotate
 * the model.
 */
using UnityEngine;
using System;
using System.Collections;
using Welrovo.Util;
using AssetBundles;
using System.Collections.Generic;



public class CharBuilderModelBag : MonoBehaviour
{
    /// <summary>
    /// Set to null by DestroyOld. ChangeCloth and ChangeWeapon read it directly, so they expect a
    /// character spawn to have created it first.
    /// </summary>
    private CharacterGene characterGene;
    private Transform modelObj;
    private Animator animator;
    private Transform modelParent;
    public GameObject dragObj;
    private int curjob;
    private int cursex;
    /// <summary>
    /// Deferred part changes stored while characterGene is loading. Only the latest request of each
    /// kind is kept, and spawnChar runs and clears it once the model is ready.
    /// </summary>
    private Action charModelClothAction;
    private Action charModelWpnAction;
    private Action charModelWuxunAction;
    private UIDragRotation _dragRotate;

    /// <summary>
    /// Base model ids of every CharacterGene created here, in creation order.
    /// UnloadModelAssetExcepSelected unloads their bundles from this list.
    /// </summary>
    List<int> createdCharsModelIdList = new List<int>();
    /// <summary>
    /// Does nothing while this object is inactive. A scale at or below zero is passed as 0, which
    /// ModelInitialed turns into unit scale. The coroutine runs on GameManager.assetBundleNew
    /// rather than on this component, so StopAllCoroutines in OnDisable does not stop it; spawnChar
    /// instead checks this == null after its yields.
    /// </summary>
    public void SpawnCharModel(Transform parent,int job,int sex,int clothid,int weaponId,float scale = 0, bool isFashioncloth = false,bool isFashionWeapon = false
        ,Action doneAction = null, int posZ = 0, bool playShowWhenSpawned = false, bool PlayFunnyIdle = false)
    {
        if (!gameObject.activeSelf) return;

        if (scale>0)
        {
            
            GameManager.assetBundleNew.StartCoroutine(spawnChar(parent, job, sex, clothid, weaponId, scale,
                isFashioncloth, isFashionWeapon, doneAction, posZ, playShowWhenSpawned, PlayFunnyIdle));
        }
        else
        {
            GameManager.assetBundleNew.StartCoroutine(spawnChar(parent, job, sex, clothid, weaponId, 0,
                isFashioncloth, isFashionWeapon,doneAction,posZ, playShowWhenSpawned, PlayFunnyIdle));
        }

    }
 
    /// <summary>
    /// Returns true for every input, so every call of spawnChar rebuilds the character.
    /// </summary>
    bool CheckNeedRespawnModel(int job, int sex)
    {
        return true;
    }

    /// <summary>
    /// Rebuilds the character, then works in this order: cloth, weapon, deferred effect,
    /// doneaction, and one frame later the show animation. DestroyOld sets characterGene to null
    /// just before the null check, so a new gene is created each time and the loop yields frame by
    /// frame until it reports isDone.
    /// </summary>
    IEnumerator spawnChar(Transform parent, int job, int sex, int clothid, int weaponId,
        float scale = 0, bool isFashionCloth = false, bool isFashionWeapon = false, Action doneaction = null, int posZ = 150, bool playShowWhenSpawned = false, bool PlayFunnyIdle = false)
    {
        #region 创建模型
        if (CheckNeedRespawnModel(job, sex))
        {
            DestroyOld();

            curjob = job;
            cursex = sex;
            if (characterGene == null)
            {
                characterGene = new CharacterGene(ObjectType.ModelObj);
                int basemodelid = characterGene.CreateCharByJobAndSex(job, sex, false, true);
                // The returned base model id is recorded so its bundle can be unloaded later.
                createdCharsModelIdList.Add(basemodelid);
                while (!characterGene.isDone)
                {
                    yield return null;
                    // Unity's overloaded == makes a destroyed component compare equal to null, so
                    // this stops the coroutine if the component died during loading.
                    if (this == null) yield break;
                }

            }
           
            yield return null;

            if (this == null) yield break;
            modelObj = characterGene.characterRoot.transform;
            modelParent = parent;
            // Characters get no rotation or height offset; only the depth offset posZ is passed
            // through.
            ModelInitialed(scale, 0.0f, 0.0f, posZ);
            modelObj.gameObject.SetActive(true);

            // This local shadows the animator field; ModelInitialed has already set the field from
            // the same component.
            Animator animator = modelObj.GetComponent<Animator>();
            if (animator != null)
            {
                animator.SetInteger("Action", 93);
            }


            // A fresh UIDragRotation is added on every spawn, because the previous one was on the
            // model that DestroyOld removed.
            _dragRotate = modelObj.gameObject.AddComponent<UIDragRotation>();
            // Removing the handler before adding it keeps exactly one OnDragObject subscription on
            // dragObj across repeated spawns.
            UIEventListener.Get(dragObj).onDrag -= OnDragObject;
            UIEventListener.Get(dragObj).onDrag += OnDragObject;
        }
        #endregion
        #region 创建模型对应的部件

        //衣服
        if (clothid == 0 && charModelClothAction != null)
        {
            // A cloth change deferred during loading is replayed only when clothid is 0. A nonzero
            // clothid is applied instead and leaves the stored action in place.
            charModelClothAction();
            charModelClothAction = null;
        }
        if (clothid != 0)
        {

            int avatar = 0;

            avatar = clothid;

            // Neither 0 nor -1 causes a cloth change.
            if (avatar != -1)
            {
                ChangeCloth(avatar);
            }
        }

        //武器
        if (weaponId == 0 && charModelWpnAction != null)
        {
            // Same rule as for cloth: the deferred weapon change runs only when weaponId is 0.
            charModelWpnAction();
            charModelWpnAction = null;
        }
        if (weaponId != 0)
        {
            int avatar = 0;

            avatar = weaponId;

            if (avatar != -1)
            {
                ChangeWeapon(avatar);
            }

        }

        // The deferred effect request is replayed whatever ids were passed in.
        if (charModelWuxunAction != null)
        {
            charModelWuxunAction();
            charModelWuxunAction = null;

        }
              
        // doneaction runs after all parts are requested but before the extra frame and the show
        // animation.
        if (doneaction != null)
        {
            doneaction();
        }

        yield return null;

        if (this == null) yield break;
        if (playShowWhenSpawned)
        {
           PlayShowAnim();

        }
        #endregion
    }

    private void OnDragObject(GameObject go, Vector2 deltaPos)
    {
        // Only the drag delta is forwarded, to the rotator on the current model; the GameObject
        // argument is not used.
        if (_dragRotate != null)
        {
            _dragRotate.OnDragObject(deltaPos);
        }
    }
    /// <summary>
    /// 生成模型：主要用于武器
    /// </summary>
    /// <param name="parent">骨骼节点</param>
    /// <param name="scale">缩放</param>
    /// <param name="rotate">旋转</param>
    public void SpawnModel(Transform parent, int modelId, float scale = 0,float rotate = 0, Action doneaction = null, float posY = 0f)
    {
        // A modelId of 0 returns before anything existing is destroyed.
        if (modelId == 0)
        {
            return;
        }
        GameManager.assetBundleNew.StartCoroutine(_spawnm(parent, modelId, scale, doneaction,rotate,posY));
    }

    /// <summary>
    /// Loads a single model bundle instead of a character. Because DestroyOld clears characterGene
    /// and nothing sets it here, the model has no gene-driven parts afterwards.
    /// </summary>
    private IEnumerator _spawnm(Transform parent, int modelId,float scale = 0, Action doneaction = null, float rotate = 0, float posY = 0f)
    {
        DestroyOld();

        ABLoadInfo abinfo = GameManager.assetBundleNew.CreateModelAB(modelId,false,true,true,false);
        // If there is no load info, the coroutine ends and doneaction is never called.
        if (abinfo == null)
        {
            yield break;
        }
        while (!abinfo.IsDone)
        {
            yield return null;
        }
        // Also ends without calling doneaction if the component was destroyed during loading or no
        // instance was produced.
        if (this == null || abinfo.objInst == null)
        {
            yield break;
        }
        GameObject go = abinfo.objInst as GameObject;
        modelObj = go.transform;
        modelParent = parent;
        ModelInitialed(scale,rotate,posY);
        if (doneaction != null)
        {
            doneaction();
        }
    }

    /// <summary>
    /// Reparents modelObj under modelParent and resets its local transform, with rotation reset to
    /// identity. A scale whose magnitude is under 0.1 means unit scale: 0 or 0.05 gives (1,1,1),
    /// while 1.5 gives (1.5,1.5,1.5).
    /// </summary>
    private void ModelInitialed(float scale, float rotate = 0.0f, float posY = 0.0f, float posZ = 0.0f)
    {
        modelObj.SetParent(modelParent);
        modelObj.localPosition = new Vector3(0f, posY, posZ);
        if (Mathf.Abs(scale) < 0.1f)
        {
            modelObj.localScale = Vector3.one;
        }
        else
        {
            modelObj.localScale = Vector3.one * scale;
        }
        modelObj.localRotation = Quaternion.Euler(0f, 0f, 0f);
        // Caches the animator that Update polls. If the model has none, this is null and the
        // polling does nothing.
        animator = modelObj.GetComponent<Animator>();      
    }

    /// <summary>
    /// Cancels the idle timers first so their callbacks cannot reach a model that is about to go.
    /// Every child of the previous parent is destroyed, not only the model. The effect and wing ids
    /// are cleared by dropping references, not by destroying them here.
    /// </summary>
    private void DestroyOld()
    {
        DeleteFunnyIdleIdleTimer();
        if (modelParent != null)
        {
            NGUITools.DestroyChildren(modelParent);
        }
        modelObj = null;
        animator = null;
        characterGene = null;
        cursex = 0;
        curjob = 0;
        wuxunEffect = null;
        currentWingId = 0;
    }

    /// <summary>
    /// While the gene is loading, the request is stored, replacing any earlier one, and spawnChar
    /// replays it. Otherwise the body cloth is changed, the tracked spine wing is removed, and the
    /// cloth's related equipment, if any, is attached.
    /// </summary>
    public void ChangeCloth(int clothid)
    {
        if (!characterGene.isDone)
        {
            charModelClothAction = () =>
            {
                ChangeCloth(clothid);
            };
            return;
        }

        characterGene.ChangeBodyCloth(clothid,false);

        PlayerAndEquipModel model = SystemManager.database.GetPlayerModel(clothid);
        // A cloth id with no model entry logs and returns after the body cloth has already been
        // changed.
        if (model == null)
        {
            Debug.LogWarning(clothid + " modelid is not exist in CreateAB");
            return;
        }

        // currentWingId is cleared only when its model entry and the bind transforms exist;
        // otherwise it keeps the old id.
        if (currentWingId != 0)
        {
            PlayerAndEquipModel curWindModel = SystemManager.database.GetPlayerModel(currentWingId);
            if (curWindModel != null && characterGene.partBindTransform != null)
            {
                characterGene.DestroyPartObject("Bip001 Spine1", curWindModel.bundlelName);
                currentWingId = 0;
            }
        }
        if (model.relatedEquip != 0)
        {
            PlayerAndEquipModel windModel = SystemManager.database.GetPlayerModel(model.relatedEquip);
            if(windModel == null)
            {
                Debug.LogWarning(" no model avatar id =" + model.relatedEquip);
                return;
            }
            // Only related parts bound to the spine are tracked as wings. Related parts bound
            // elsewhere are not removed by the next cloth change.
            if(windModel.bindPoint == "Bip001 Spine1")
            {
                currentWingId = windModel.id;
            }
            characterGene.ChangePartSimple(model.relatedEquip, false);
        }
    }

    public void ChangeWeapon(int weaponid)
    {
        // Same deferral as ChangeCloth. Once loading is done, the weapon id goes straight to
        // ChangePartSimple.
        if (!characterGene.isDone)
        {
            charModelWpnAction = () =>
            {
                ChangeWeapon(weaponid);
            };
            return;
        }

        characterGene.ChangePartSimple(weaponid,false);
        
    }

    /// <summary>
    /// Holds at most one effect instance; each newly delivered particle destroys the previous one.
    /// </summary>
    private GameObject wuxunEffect;
    public void AddWuxunEffectToModel(int level , int camp)
    {
        // Defers only when a gene exists and is still loading. With no gene, any existing effect
        // is destroyed and the method returns.
        if (characterGene != null && !characterGene.isDone)
        {
            charModelWuxunAction = () =>
            {
                AddWuxunEffectToModel(level,camp);
            };
            return;
        }
        if (wuxunEffect != null)
        {
            UnityEngine.Object.Destroy(wuxunEffect);
        }
        if(characterGene == null)
        {
            return;
        }
        string effectObjName = string.Empty;

        // The lookup key is built from level and camp, e.g. level 3 and camp 1 give "eff_3_1". The
        // entry is expected to be two underscore-separated integers, such as "12_5", which gives
        // baseState 12 and state 5.
        effectObjName = SystemManager.database.GetLanguagePark("nobility_name", "eff_" + level + "_" + camp);
        int state = 0;
        int baseState = 0;
        if (!string.IsNullOrEmpty(effectObjName))
        {
            string[] tempStr = effectObjName.Split('_');
            // Any other number of parts, or an empty entry, leaves state 0 and ends without an
            // effect. Non-numeric parts make Convert.ToInt32 throw.
            if(tempStr.Length == 2)
            {
                baseState = Convert.ToInt32(tempStr[0]);
                state = Convert.ToInt32(tempStr[1]);
            }

        }
        if (state == 0)
        {
            return;
        }

        StateConfig stateConfig = SystemManager.database.GetStateConfig(baseState, state);
        if (stateConfig == null)
        {
            return;
        }
        // Each particle with both names set is played at its bind point. Every callback destroys
        // the previously kept object, so with several particles only the last one delivered
        // remains.
        foreach (var particle in stateConfig.ParticleInfos)
        {

            if (!string.IsNullOrEmpty(particle.effectName) && !string.IsNullOrEmpty(particle.effectParentName))
            {
                GameObject parent = GetBindParent(characterGene.partBindTransform, particle.effectParentName);
                if (parent != null && parent.transform != null)
                {
                    GameManager.particle.PlayParticleWithName(particle.effectName, parent.transform, 0, (partobj) =>
                    {
                        if (wuxunEffect != null)
                        {
                            UnityEngine.Object.Destroy(wuxunEffect);
                        }
                        wuxunEffect = partobj;

                    });
                }
            }


        }
    }

    /// <summary>
    /// Returns the GameObject of the named bind transform, or null if either the bind set or the
    /// name lookup is missing.
    /// </summary>
    public static GameObject GetBindParent(PartBindTransform bindTrans, string name)
    {
        if (bindTrans == null)
        {
            return null;
        }

        Transform t = bindTrans.GetBindParent(name);
        if (t == null)
        {
            return null;
        }
        else
        {
            return t.gameObject;
        }

    }

	void OnDisable ()
    {
        DeleteFunnyIdleIdleTimer();
        // Stops only coroutines started on this component; spawn coroutines started on
        // GameManager.assetBundleNew keep running.
        StopAllCoroutines();
	}

    /// <summary>
    /// Unloads the bundle of each recorded base model id except the one for job and sex. With
    /// removeAll set, selectedId stays -1, so every id is unloaded. Does nothing while no gene
    /// exists, for example after _spawnm.
    /// </summary>
    public void UnloadModelAssetExcepSelected(bool removeAll, int job, int sex)
    {
        
        int selectedId = -1;

        if(characterGene == null)
        {
            return;
        }

        if (!removeAll)
        {
            selectedId = characterGene.GetModelByJobAndSex(job,sex);
        }
        for (int i = 0; i < createdCharsModelIdList.Count; i++)
        {
            if (createdCharsModelIdList[i] == selectedId)
            {
                continue;
            }
            else
            {
                AssetBundleManagerNew.UnloadModelAssetbundles(createdCharsModelIdList[i], false);
            }
        }
    }

    void OnDestroy()
    {
        DeleteFunnyIdleIdleTimer();
        StopAllCoroutines();
        modelObj = null;
        animator = null;
        wuxunEffect = null;
        characterGene = null;
        if (dragObj != null)
        {
            // Removes the drag subscription that spawnChar added to dragObj.
            UIEventListener.Get(dragObj).onDrag -= OnDragObject;
        }
        
    }


    //动作定时切换参数
    void Update()
    {
        UpdateAnimationState();
    }
    /// <summary>
    /// Watches layer 0's target state: the destination state during a transition, otherwise the
    /// current state. Whenever that hash changes, ActChange sets Action to -1. As a result, a value
    /// written to Action, for example by PlayShowAnim, is reset as soon as the animator moves to a
    /// new state.
    /// </summary>
    void UpdateAnimationState()
    {
        if (animator == null) return;
        AnimatorStateInfo curStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        AnimatorStateInfo nextStateInfo = animator.GetNextAnimatorStateInfo(0);
        AnimatorTransitionInfo transitionInfo = animator.GetAnimatorTransitionInfo(0);

        if (animator.IsInTransition(0))
        {
            if (preStateHashId != nextStateInfo.fullPathHash)
            {
                ActChange(nextStateInfo.fullPathHash);
            }
        }
        else
        {
            if (preStateHashId != curStateInfo.fullPathHash)
            {
                ActChange(curStateInfo.fullPathHash);
            }
        }
    }

    /// <summary>
    /// Hash of the last state seen by UpdateAnimationState; 0 until the first one is seen.
    /// </summary>
    int preStateHashId = 0;
    void ActChange(int nextHashid)
    {
        preStateHashId = nextHashid;
        animator.SetInteger(Const.ParamHash_Action, -1);
    }

    private void PlayShowAnim()
    {
        if (animator != null)
        {
            animator.SetInteger(Const.ParamHash_Action, 10000);
        }
    }

    /// <summary>
    /// Timer ids from FrameTimerHeap, where 0 means no pending timer; DeleteFunnyIdleIdleTimer
    /// relies on this.
    /// </summary>
    private uint funnyIdleTimer = 0;
    private uint idleTimer = 0;
    private int currentWingId = 0;
    /// <summary>
    /// Sets speed to 0 and schedules the idle variation. Random.Range with int arguments excludes
    /// the maximum, so delayTime is 6 to 9, and for example 7 passes 7000 to the timer.
    /// </summary>
    private void RoleStartIde()
    {
        if (animator != null && animator.isActiveAndEnabled)
        {
            animator.SetFloat(Const.ParamHash_Speed, 0);
            DeleteFunnyIdleIdleTimer();
            int delayTime = UnityEngine.Random.Range(6, 10);
            funnyIdleTimer = FrameTimerHeap.AddTimer((uint)(delayTime * 1000), 0, () =>
            {

                RoleStartFunnyIdle();

            });
        }
    }

    /// <summary>
    /// Clears its own timer id first, since that timer has just fired. The length is read from the
    /// state playing before Action changes, so that state times the return to idle: a length of 2.5
    /// gives a 2500 timer. When that timer fires, the model is recentred and RoleStartIde repeats
    /// the cycle.
    /// </summary>
    private void RoleStartFunnyIdle()
    {
        funnyIdleTimer = 0;
        if (animator == null || !animator.gameObject.activeInHierarchy)
        {
            return;
        }
        animator.SetInteger(Const.ParamHash_Action, -1);
        float footLength = animator.GetCurrentAnimatorStateInfo(0).length;

        idleTimer = FrameTimerHeap.AddTimer((uint)(footLength * 1000), 0, () =>
            {
                if (animator != null)
                {
                    animator.transform.localPosition = Vector3.zero;
                    RoleStartIde();
                }
            });

        animator.SetInteger(Const.ParamHash_Action, 35);
    }

    private void PlayIdleAnim()
    {
        if (animator != null && animator.isActiveAndEnabled)
        {
            animator.SetInteger(Const.ParamHash_Action, 88);
        }
    }

    /// <summary>
    /// Cancels both pending timers and zeroes their ids, so calling it again when nothing is
    /// pending does nothing.
    /// </summary>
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
}
