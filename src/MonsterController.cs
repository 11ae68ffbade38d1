/*
 * Builds and manages one monster or boss in the scene from a server MonsterInfo. Spawn runs the
 * _Spawn coroutine on the asset bundle manager. That coroutine looks up the monster template and
 * builds the model, either as an equipped character through CharacterGene or from the model cache
 * or an asset bundle. It then attaches, scales, orients and grounds the model, and sets up
 * attributes, alliance, shadow, HUD text and the head display. Later, UpdateMonster applies server
 * refreshes, WhenMonsterReSpawn revives the monster in place, and OnLeave tears down its
 * components and returns the model to the cache. Update keeps a running monster on the terrain and
 * ticks its state effects.
 */
using UnityEngine;
using System.Collections;
using System;
using AssetBundles;
using Cross;
using Nordarix;
using GameLoader.Utils.CustomType;

public class MonsterController : MovCharacterController
{
	/// <summary>
	/// Model's original X scale, saved so OnLeave can restore it before the model goes back to the
	/// cache.
	/// </summary>
	private float InitialScale = 1;
	private bool ScaleChanged = false;
    /// <summary>
    /// Overwritten on every Awake, so Instance refers to the most recently awoken monster.
    /// </summary>
    private static MonsterController _instance;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
    {
		// Each new monster replaces the static reference held by the previous one.
		_instance = this;
	}

    public static MonsterController Instance
    {
        get { return _instance; }
    }
    public MonsterInfo _info;
    public int mid;
	
	/// <summary>
	/// Spawn the specified info.
	/// </summary>
	/// <param name="info">Info.</param>
	public void Spawn (MonsterInfo info)
	{
        // The coroutine is hosted by GameManager.assetBundleNew, not by this component.
        GameManager.assetBundleNew.StartCoroutine(_Spawn(info));
    }

    /// <summary>
    /// 加载并生成模型，此时的模型已经移动到了正确坐标
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    IEnumerator _Spawn(MonsterInfo info)
    {
        IID = info.iid;
        _info = info;
        // The template table is keyed by the integer mid; an unknown id logs an error and aborts
        // before any model is created.
        mid = (int)info.mid;
        if (!SystemManager.database.monsterIndexs.ContainsKey(mid))
        {
            Debug.LogError("monster " + mid + " not exist");
            yield break;
        }
        Monster mon = SystemManager.database.monsterIndexs[mid];
        modelId = mon.modelId;
        // Template type 3 marks a boss; every other type is an ordinary monster.
        if (mon.type == 3)
        {
            ObType = ObjectType.Boss;
        }
        else
        {
            ObType = ObjectType.Monster;
        }
        MainObject = this.gameObject;
        InitConf(info.mid);
        // Waits one frame after InitConf before loading the model.
        yield return null;

        // Monsters flagged needEquip get a synthetic show-info with their template's class, sex,
        // weapon and cloth, which replaces any show-info from the server.
        if (mon.needEquip == 1)
        {
            msg_showinfo sh = new msg_showinfo();
            sh.name = mon.name;
            sh.carr = (uint)mon.monCarr;
            sh.sex = (uint)mon.monSex;
            sh.eqp = new System.Collections.Generic.List<uint>() { (uint)mon.weaponTpid, (uint)mon.clothTpid };
            info.showinfo = sh;
        }
        if (info.showinfo != null)
        {
            if (characterGene == null)
            {
                characterGene = new CharacterGene(ObjectType.Monster);
                characterGene.CreateCharByJobAndSex((int)info.showinfo.carr, (int)info.showinfo.sex, false);

                // CharacterGene builds asynchronously; the coroutine yields each frame until
                // isDone.
                while (!characterGene.isDone)
                {
                    yield return null;
                }
            }
            // A character is created only when characterGene is null; otherwise the existing
            // normalRoot is reused.
            CoreModel = characterGene.normalRoot;
        }
        else
        {
            // Tries a cached instance first and falls back to loading the model's asset bundle
            // when the cache has none.
            CoreModel = GameManager.objectCacheMgr.SpawnByModelID(CacheType.ResName_Model, modelId, true);
            if (CoreModel == null)
            {
                GameObject baseObjTemp = null;
                ABLoadInfo abinfo = GameManager.assetBundleNew.CreateModelAB(modelId, false, true);
                if (abinfo == null)
                {
                    yield break;
                }
                while (!abinfo.IsDone)
                {
                    yield return null;
                }
                baseObjTemp = abinfo.objInst as GameObject;

                if (baseObjTemp == null)
                {
                    yield break;
                }
                CoreModel = baseObjTemp;
                if (CoreModel == null)
                {
                    yield break;
                }
            }
        }

        // Stop here when no model was produced.
        if (CoreModel == null)
        {
            yield break;
        }

        // The monster may have been removed during the asynchronous load; in that case both the
        // object and the freshly built model are destroyed.
        if (IsRemoved)
        {
            GameObject.Destroy(this.gameObject);
            GameObject.Destroy(CoreModel);
            characterGene = null;
            yield break;
        }
        isModelSpawnedOver = true;

        // The model is hidden here, and WhenSpawned later decides whether to show it based on
        // cutscene state.
        CoreModel.SetActive(false);
        CacheTrans = MainObject.transform;

        components.attr = new AttributeInfo(this);
        components.attr.SetMonsterTemplate(SystemManager.database.GetMonster(mid), info);
        CoreModel.transform.parent = transform;
        CoreModel.transform.localPosition = Vector3.zero;
        CoreModel.transform.localEulerAngles = Vector3.zero;
		if(mon.ChangeScale==1){
			ScaleChanged=true;
			// Scaling is uniform: the original X scale is stored, and the model is set to
			// scaleSize on all axes.
			InitialScale=CoreModel.transform.localScale.x;
			CoreModel.transform.localScale=Vector3.one*mon.scaleSize;
		}
        // Facing is given in eighths of a turn: a configured "octOri" of 3 gives 135 degrees,
        // otherwise the server face value is used, e.g. 2 gives 90.
        Variant monOriConfig = LoadConfigManager.clientGeneralConfig.GetMonOriConf((uint)mid);
        if (monOriConfig != null)
        {
            MainObject.transform.localEulerAngles = new Vector3(0, (int)(45 * monOriConfig["octOri"]._int), 0);
        }
        else 
        {
            MainObject.transform.localEulerAngles = new Vector3(0, (int)(45u * info.face), 0);
        }
        // The server position is converted to game space, then snapped onto the terrain.
        MainObject.transform.position = TerrainWorldManager.RaycastPos(APP.GetGamePos(info.pos));

        IsInitial = true;

        if (info.showinfo != null)
        {
			// ModelReadyInit is told whether the model came from the character builder.
			ModelReadyInit(true);
        }
        else
        {
            ModelReadyInit(false);
        }

        // A monster counts as friendly only when its nonzero lvlsideid equals the player's; zero
        // or any other value makes it an enemy.
        if (info.lvlsideid != 0 && (long)info.lvlsideid == PlayerManager.characterInfo.lvlsideid)
        {
            allianceType = AllianceType.FriendMonster;
        }
        else
        {
            allianceType = AllianceType.EnemyMonster;
        }

        SkillManager.CreateShadow(CoreModel, 6f, (go) => { shadow = go.transform; });
        PlayerManager.Instance.AddHeadHudText(GUID);
        PlayerManager.Instance.InitialHudtext(this);
        
        // The name starts hidden unless the monster manager allows it at birth; WhenSpawned can
        // still enable it on cutscene maps.
        CanShowName = false;
        if (MonsterManager.Instance.CanShowNameOnBorn(info.mid))
            CanShowName = true;

        WhenSpawned(modelId);

        if (GUIManager.headsDisplay)
        {
            string name;
            // The template name "randpname" is replaced with a name from
            // PlayerManager.getPlayerName.
            if (mon.name.Equals("randpname"))
			{
				name = PlayerManager.Instance.getPlayerName();
			}
			else
			{
				name = mon.name;
			}
            if (info.showinfo != null)
            {
                // Equipped template monsters show their template or random name; other show-info
                // monsters use the server-supplied name and camp.
                mHeadInfoIndex = GUIManager.headsDisplay.AddHeadInfo(CoreModel, (int)ObType, mon.needEquip == 1 ? name : info.showinfo.name, info.showinfo.camp);
            }
            else
            {
                mHeadInfoIndex = GUIManager.headsDisplay.AddHeadInfo(CoreModel, (int)ObType, name);
            }
            GUIManager.headsDisplay.UpdateHeadDisplay(this, false, mid);
        }
        
        IsLeaveHide = false;

        // A monster that is already dead when spawned is hidden and sent straight through OnDeath.
        if (IsDead)
        {
            MainObject.SetActive(false);
            OnDeath(1);
            yield break;
        }
		
        CheckBossLock();
        RefreshShiedShow();

        if (mon.wuxunLevel > 0)
        {   // buff名称环显示为 怪物类型+武勋等级
            PlayerManager.Instance.SetnNobName(this, mon.wuxunLevel, mon.camp, true, true);
        }
    }

    void CheckBossLock() 
    {
        // Monster id 0 skips the boss camera lookup.
        if (mid == 0)
        {
            return;
        }
        int lockAct = MonsterManager.Instance.GetLockBossAction((uint)mid);
        // A lock action of -1 means no camera lock, so the boss-show camera is tried instead, and
        // only when its distance is positive.
        if (lockAct != -1)
        {
            CameraEffectManager.Instance.SubCamera.LockBoss((uint)mid, lockAct);
        }
        else
        {
            float camDistance = MonsterManager.Instance.GetBossShowCamAction((uint)mid);
            if (camDistance > 0)
            {
                CameraEffectManager.Instance.SubCamera.BossShowCamera((uint)mid,camDistance);
            }
        }

    }
    
    void WhenSpawned(int mmodelid)
    {
        // Shows the model, with a fade-in for non-collectables, unless the cutscene manager hides
        // this model id.
        if (!GameManager.Cutscenemgr.CheckMonsterHide(mmodelid))
        {
            IsCutsceneHide = false;
            if (!IsCollect)
            {
                ShaderEfectManagerN.PlayMonsterFadeShaderEffect(this, eShaderEffectType.MonsterFadeIn);
            }
            CoreModel.SetActive(true);
        }
        else
        {
            IsCutsceneHide = true;
            CoreModel.SetActive(false);
        }

        if (MapManager.Instance.IsCurmapCutSceneMap(true))
        {
            CanShowName = true;
        }
        if (_info.showinfo != null)
        {
            // Education equipment is copied into the attributes only when its weapon or equipment
            // entry is active, and UpdateEduShow then applies it.
            if ((_info.showinfo.edu_equip != null && _info.showinfo.edu_equip.is_active)
                || (_info.showinfo.edu_weapon != null && _info.showinfo.edu_weapon.is_active))
            {
                BaseAttrInfo attr = components.attr.mBaseAttrib;
                attr.edu_weapon = _info.showinfo.edu_weapon;
                attr.edu_equip = _info.showinfo.edu_equip;
                UpdateEduShow();
            }
        }
    }

    void Update()
    {
        // While running, the monster is re-grounded and lifted 0.2 units; the schedule advances by
        // 0.3 s from its previous value, not from now.
        if (ObState == ObjectState.Run && Time.time > raycastPosTime)
        {
            MainObject.transform.position = TerrainWorldManager.RaycastPos(MainObject.transform.position) + new Vector3(0, 0.2f, 0);
            raycastPosTime += 0.3f;
        }
        if (components!=null && components.attr!= null )
        {
            // UpdateStates runs only when the monster has at least one active self-state.
            if (components.attr.mBaseAttrib!= null
                && components.attr.mBaseAttrib._selfStates.Count > 0)
            {
                UpdateStates();
            }
        }
    }

    public void InitConf(uint mid) 
    {
        Variant monsterConfig = LoadConfigManager.svrMonsterConfig.get_monster_data(mid);
        // Without a "collect_tar" entry, the layer and is_collect stay unchanged; a positive value
        // puts the object on the Plant layer and marks it as a collectable.
        if (monsterConfig.ContainsKey("collect_tar"))
        {
            is_collect = monsterConfig["collect_tar"]._int > 0;
            if (is_collect)
            {
                MainObject.layer = LayerMask.NameToLayer("Plant");
            }
            else 
            {
                MainObject.layer = LayerMask.NameToLayer("Monster");
            }
        }
    }
    bool is_collect = false;
    public bool IsCollect
    {
        get { return is_collect; }
    }

    /// <summary>
    /// 更新怪物信息（BOSS的血量会变化）
    /// </summary>
    /// <param name="info"></param>
    public void UpdateMonster(MonsterInfo info)
    {
        // EnterShow runs before the validity check, so it happens even when the update is then
        // skipped.
        EnterShow(info.x, info.y);
		if (!IsValid()){return;}
        if (this.components == null || this.components.attr == null)
        {
            Debug.LogError("  monster = null "+info.mid);
            return;
        }

        // The template is reapplied with the new info so values such as boss HP follow the server.
        this.components.attr.SetMonsterTemplate(SystemManager.database.GetMonster((int)info.mid), info);

        if (MonsterManager.Instance.CanShowNameOnBorn(info.mid))
            CanShowName = true;
        if (MapManager.Instance.IsCurmapCutSceneMap(true))
        {
            CanShowName = true;
        }
        CheckBossLock();
    }
	
    public void WhenMonsterReSpawn(MonsterRespawnInfo mr)
    {
        // A pending fade timer is cancelled and the object hidden first, so the old fade does not
        // finish after the revive.
        if (FadeTimer != 0)
        {
            if (MainObject != null)
            {
                MainObject.SetActive(false);
            }
            Mogo.Util.FrameTimerHeap.DelTimer(FadeTimer);
            FadeTimer = 0;
        }
        On_Off_Shadow(true);
        BaseRelive();

        if (MainObject != null)
        {
            ShaderEfectManagerN.PlayMonsterFadeShaderEffect(this, eShaderEffectType.MonsterFadeIn);
			MainObject.SetActive(true);
            // The respawn position is converted at height 20 and then snapped down onto the
            // terrain.
            MainObject.transform.position = TerrainWorldManager.RaycastPos(APP.GetGamePos(new UnityEngine.Vector3(mr.x, 20, mr.y)));
        }

        if (components != null)
        {
            if (components.health != null)
            {
                // Current and max HP come from the respawn message, and the health UI is refreshed
                // with them.
                components.health.currenthp = (int)mr.hp;
                components.health.maxHp = (int)mr.max_hp;
                components.health.UpdateUI();
            }

            if (components.attr != null)
            {
                components.attr.mBaseAttrib._speed = mr.speed;
            }
        }
        CheckBossLock();

        RefreshShiedShow();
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
        if (components.locomotor != null)
        {
            GameObject.Destroy(components.locomotor);
        }

		// Scale is restored first, so a cached model does not keep this monster's size when
		// reused.
		if(ScaleChanged){
			CoreModel.transform.localScale=Vector3.one*InitialScale;
		}
            // If the cache manager does not accept the object through DeSpawnGameobject, it is
            // stored as an existing object under this modelId.
            if (!GameManager.objectCacheMgr.DeSpawnGameobject(CacheType.ResName_Model, CoreModel, false))
            {
                GameManager.objectCacheMgr.CacheExsistGOToCachePool(CacheType.ResName_Model, modelId, string.Empty, CoreModel, false, false);
            }

        RemoveFromScene();
    }
}
