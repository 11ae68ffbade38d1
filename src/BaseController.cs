/*
 * Drives one scene entity (main player, remote player, monster, boss, NPC, elf or baby pet): it
 * wires the loaded model to animation, collider layers, movement, mount, pet and equipment
 * helpers, and tracks the entity's life-cycle flags. ModelReadyInit must run after CoreModel and
 * MainObject are set; it fills the Components container, which the constructor has seeded with
 * skill, health and magic objects. The flags IsInitial, IsLeaveHide, IsSheildHide, IsCutsceneHide
 * and IsDead combine with ObState in IsValid-style checks that gate skills, hit reactions and
 * fades. Death, temporary hide/show, respawn and full removal each reset a different subset of
 * this state; RemoveFromScene nulls components, so later calls depend on the null guards.
 */
using UnityEngine;
using System.Collections.Generic;
using Nordarix;
using Mogo.Util;
using NetSocket;
using UIExtensions;

//功能：角色的控制类，其他逻辑脚本都挂在这上面

public class BaseController : MonoBehaviour
{
    /// <summary>
    /// Upper bound on equipment slots, exposed as a constant for other code.
    /// </summary>
    public const int EQP_MAX = 15;//装备最大数量
    //负责整个模型的逻辑结构，IID，GUID，控制角色的隐藏，显示，左右的身体部件，特效等
    public CharacterGene characterGene;//负责加载，组装等模型加载的东西 
    public uint IID;//服务器的唯一标识ID
    public AnimStateHelper AnimState;//动画和技能的控制，几帧后播特效等动画帧记录
    public AnimEventsController animevents;//动画事件是动作展示效果的表现层，动作最细的控制，动作连接起来才是技能动作流程
    public GameObject MainObject;//挂载点，挂载人物体上创建的对象，包含人物的各个组件，如模型等
    public GameObject CoreModel;//人物模型的错的挂载节点
    public Transform CacheTrans;//人物主对象节点

    public ObjectType ObType;//角色的类型，mainplayer,remoteplayer,monster,boss,npc,机器人
    /// <summary>
    /// Backing field for ObState; write it through the property so idelTime stays in step.
    /// </summary>
    private ObjectState _ObState;
    public bool isJoyStick = false;

    /// <summary>
    /// Entering Idel records the real time since startup in idelTime, and any other state resets
    /// idelTime to 0. A nonzero idelTime is therefore the moment the current idle began, and now
    /// minus idelTime gives how long the entity has been idle.
    /// </summary>
    public ObjectState ObState
    {
        get { return _ObState; }
        set
        {
            if (value == ObjectState.Idel)
            {
                idelTime = Time.realtimeSinceStartup;
            }
            else
            {
                idelTime = 0;
            }

            _ObState = value;
        }
    }

    public eReadyState readyState; //角色的下坐骑状态 

    /// <summary>
    /// Holds the mount state saved while readyState is Taitan; GetOnMount and GetDownMount read it,
    /// and GetDownMount resets it to Normal.
    /// </summary>
    public eReadyState cacheReadyState = eReadyState.Normal;

    public AllianceType allianceType;

    public Components components; //组件脚本

    public CacheModelInfo cacheModelInfo;

    
    public eShaderEffectType lastShaderEffType = eShaderEffectType.None;
    /// <summary>
    /// -1 means no shader effect has been recorded yet.
    /// </summary>
    public int lastEffectShaderType = -1;

    public bool CanShowName = true;

    public int modelId; //当前资源ID
    public uint GUID; //临时唯一标识ID

    public bool is_collect = false; //用于采集npc

    public float idelTime; //闲置时间
    public float raycastPosTime;//记录trans坐标与物理坐标是否一致

    protected int _pathLen;

    public System.Action BcInitialReady;

    /// <summary>
    /// Slot in the head-info display; RemoveFromScene passes it to RemoveHeadInfo. -1 means no slot
    /// has been assigned.
    /// </summary>
    public int mHeadInfoIndex = -1;

    /// <summary>
    /// Each instance gets a fresh GUID from the static counter, and the skill, health and magic
    /// helpers exist before any model loads. The other components stay null until ModelReadyInit
    /// fills them.
    /// </summary>
    public BaseController()
    {
        GUID = GetGUID();

        components = new Components();
        components.skillmgr = new SkillMgr(this);
        components.health = new Nordarix.Health(this);
        components.magic = new Nordarix.Magic(this);
    }
    /// <summary>
    /// Shared by all instances and pre-incremented, so the first GUID handed out is 100000001 and
    /// each later one is one higher.
    /// </summary>
    private static uint currentGUID = 100000000;
    public static uint GetGUID()
    {
        return ++currentGUID;
    }

    /// <summary>
    /// Monsters and bosses prefer the per-spawn showinfo name and fall back to the template name.
    /// Each other type reads its own info record, and any type not listed yields "Unknow".
    /// </summary>
    public string Name
    {//返回名字
        get
        {
            switch (ObType)
            {
                case ObjectType.Monster:
                case ObjectType.Boss:
                    if (components.attr.monsterInfo.showinfo != null)
                    {
                        return components.attr.monsterInfo.showinfo.name;
                    }
                    return components.attr.monsterTemplate.name;
                case ObjectType.MajorCharacter:
                    return components.attr.characterInfo.name;
                case ObjectType.RemoteCharacter:
                    return components.attr.RemotePlayerInfo.name;
                case ObjectType.Npc:
                    return components.attr.npcTemplate.name;
                case ObjectType.Elf:
                case ObjectType.Baobao:
                    return components.attr.elfTemplate.Name;
            }
            return "Unknow";
        }
    }

    /// <summary>
    /// Constant 1 for every entity.
    /// </summary>
    public int Carr
    {
        get { return 1; }
    }

    /// <summary>
    /// 初始化。把模型需要的动画状态等
    /// </summary>
    public void InitialCoreModel()
    {
        // Animation helpers are attached only when the model has an Animator, and existing
        // components are reused instead of added again. For a model without an Animator, AnimState
        // stays as it was.
        Animator backObjectAnim = CoreModel.GetComponent<Animator>();
        if (backObjectAnim != null)
        {
            AnimState = CoreModel.GetComponent<AnimStateHelper>();
            if (AnimState == null)
                AnimState = CoreModel.AddComponent<AnimStateHelper>();

            AnimState.SetController(this, backObjectAnim); //初始化各动作动画状态

            animevents = CoreModel.GetComponent<AnimEventsController>();
            if (animevents == null)
                animevents = CoreModel.AddComponent<AnimEventsController>();

            animevents.SetObjectType(this.ObType);
        }

        cacheModelInfo = CoreModel.GetComponent<CacheModelInfo>();
        // A CacheModelInfo is created and initialised only when animation was set up; otherwise
        // only one already on the model is used, and cacheModelInfo may stay null.
        if (cacheModelInfo == null && AnimState != null)
        {
            cacheModelInfo = CoreModel.AddComponent<CacheModelInfo>();
            cacheModelInfo.Init();
        }

        if (cacheModelInfo != null && cacheModelInfo.bodyCollider != null)
        {
            if (ObType == ObjectType.MajorCharacter)
            {
                 cacheModelInfo.bodyCollider.gameObject.layer = 8; //设置bodylayer
            }
            if (ObType == ObjectType.RemoteCharacter)
            {
                cacheModelInfo.bodyCollider.gameObject.layer = 14; //players
            }
            // Monster and boss colliders are also force-enabled. Collectible monsters (is_collect)
            // go on layer 18 instead of the monster layer, and types not named here keep the
            // collider's existing layer.
            if (ObType == ObjectType.Monster || ObType == ObjectType.Boss)
            {
                {
                    cacheModelInfo.bodyCollider.enabled = true;
                    if (!is_collect)
                    {
                        cacheModelInfo.bodyCollider.gameObject.layer = 10; //monster
                    }
                    else
                    {
                        cacheModelInfo.bodyCollider.gameObject.layer = 18;
                    }
                }
            }
        }
    }

    public void ModelReadyInit(bool robot = false)
    {
        // Runs first because cacheModelInfo, which the equipment check below needs, is assigned
        // there.
        InitialCoreModel();
        // Elves and baby pets get no Locomotor, and an existing one is kept, so a repeated call
        // adds no second movement script.
        if (components.locomotor == null && ObType != ObjectType.Elf && ObType != ObjectType.Baobao)
        {
            components.locomotor = MainObject.AddComponent<Locomotor>();//缓存本对象的移动脚本
            components.locomotor.SetEntityScript(this);
        }

        // Mount, pet and equipment managers exist only for player types or when robot is true.
        // equipModelMgr is also skipped when the model has no cached skinned mesh renderers, so
        // later equipment calls return early.
        if (ObType == ObjectType.MajorCharacter || ObType == ObjectType.RemoteCharacter|| robot)
        {
            components.mount = new Mount(this);
            components.petMgr = new PetsManager(this);
            //作为判断 equipModelMGr是否可用的条件
            if (cacheModelInfo != null && cacheModelInfo.skinnedMeshRenders != null)
            {
                components.equipModelMgr = new EquipModelMgr();
                components.equipModelMgr.SetEntityScript(this);
            }
        }
        // The ready callback fires last, after every component has been created.
        if (BcInitialReady != null)
            BcInitialReady();
    }

	[SerializeField] protected bool IsSheildHide = false; //
	[SerializeField] protected bool IsInitial = false; //是否初始完成
	[SerializeField] protected bool isModelSpawnedOver = false;
	[SerializeField] protected bool IsLeaveHide = false; //
	[SerializeField] protected bool IsCutsceneHide = false; //过场动画隐藏标志
	[SerializeField] protected bool IsDead = false; //是否死亡
	[SerializeField] protected bool IsRemoved = false; //remove的标记比如切批次要删除其他的实例

    /// <summary>
    /// True only when initialisation has finished and the model has finished spawning. The
    /// equipment and edu methods refuse to run before that.
    /// </summary>
    public bool IsCompInitialed_get
    {
        get
        {
            return IsInitial && isModelSpawnedOver;
        }
    }

    public bool isCutsceneHide()
    {
        return IsCutsceneHide;
    }

    /// <summary>
    /// Only the inner CoreModel is toggled, so MainObject and its attached scripts stay active
    /// during a cutscene.
    /// </summary>
    public void OnCutSceneHide(bool isHide)
    {
        if (isHide)
        {
            CoreModel.SetActive(false);
            IsCutsceneHide = true;
        }
        else
        {
            CoreModel.SetActive(true);
            IsCutsceneHide = false;
        }
    }

    public bool isDead(){
      return IsDead;  
    }


    public void SetDeathFlag(bool flag)
    {
        IsDead = flag;
    }

    public bool isRemoved
    {
        get { return IsRemoved; }
    }



    /// <summary>
    /// Counts as alive and usable only when not in Death state, initialised, not leave-hidden and
    /// without the death flag. Most gameplay checks in this class go through this method.
    /// </summary>
    public bool IsValid()
    {
        return ObState != ObjectState.Death && IsInitial && !IsLeaveHide && !IsDead;
    }

    /// <summary>
    /// Like IsValid, but it ignores the IsDead flag, so only ObState.Death hides the entity.
    /// </summary>
    public bool IsValidToSee()
    {
        return ObState != ObjectState.Death && IsInitial && !IsLeaveHide;
    }

    public bool IsInitialedAndNotHide()
    {
        return IsInitial && !IsLeaveHide;
    }

    public bool IsShield()
    {
        return IsSheildHide;
    }

    public bool IsLeave()
    {
        return IsLeaveHide;
    }

    /// <summary>
    /// A boss can be shown only at full health and outside Attack or Death state. Missing
    /// components or health also give false.
    /// </summary>
    public bool BossCanShow()
    {
        if (components == null)
        {
            return false;
        }
        if (components.health == null)
        {
            return false;
        }
        if (!components.health.isFullBlood())
        {
            return false;
        }
        if (ObState == ObjectState.Attack || ObState == ObjectState.Death)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks run in order and the first failing one returns false: invalid entity, jumping or
    /// running, fast/fly/hug-NPC ready states, the PvP ready countdown, and finally the
    /// attack-block bits. That last check needs every bit of Const.PST_CANT_ATTACK to be set in the
    /// state mark.
    /// </summary>
    public bool CanCastSkill()
    {
        if (!IsValid())
        {
            return false;
        }
        if (ObState == ObjectState.Jump)
        {
            return false;
        }
        if (ObState == ObjectState.Run)
        {
            return false;
        }
        if (readyState == eReadyState.Fast)
        {
            return false;
        }
        if (readyState == eReadyState.Fly)
        {
            return false;
        }
        if (readyState == eReadyState.HugNpc)
        {
            return false;
        }
        if (PvpGuide.InPvpReadyTime)
        {
            return false;
        }
        if ((components.attr.mBaseAttrib._StateEffectmark & Const.PST_CANT_ATTACK) == Const.PST_CANT_ATTACK)
        {
            return false;
        }
        return true;
    }

    public bool isEnemy(BaseController target)
    {
        // Monsters and bosses are enemies of anyone unless flagged FriendMonster. A remote player
        // is an enemy only when the caller is the main character and the target is flagged
        // EnemyCharacter; every other pairing is not hostile.
        if (target.ObType == ObjectType.Boss || target.ObType == ObjectType.Monster)
        {
            if (target.allianceType == AllianceType.FriendMonster)
            {
                return false;
            }
            return true;
        }
        if (ObType == ObjectType.MajorCharacter)
        {
            if (target.ObType == ObjectType.RemoteCharacter && target.allianceType == AllianceType.EnemyCharacter)
            {
                return true;
            }
        }
        return false;
    }

    public bool isFriend(BaseController target,bool isIncludeSefl)
    {
        // With isIncludeSefl set, any main-character target counts as a friend. Boss targets never
        // count as friends here, because only the Monster type is checked.
        if (isIncludeSefl && target.ObType == ObjectType.MajorCharacter)
        {
            return true;
        }
        if (target.ObType == ObjectType.RemoteCharacter)
        {
            if (target.allianceType == AllianceType.FriendCharacter || target.allianceType == AllianceType.TeammateCharacter)
            {
                return true;
            }
        }
        else if (target.ObType == ObjectType.Monster)
        {
            if (target.allianceType == AllianceType.FriendMonster)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 临时隐藏
    /// </summary>
    public void LeaveHide()
    {
        // The main character must never leave-hide, so the call is logged and ignored.
        if (ObType == ObjectType.MajorCharacter)
        {
            Debug.LogError("major can not leave");
            return;
        }

        if (ObType == ObjectType.Monster || ObType == ObjectType.Boss)
        {
            // Monsters whose model the manager marks as owning a camera have the named child
            // objects "xiangji" and "showeffect" switched off before hiding. BossShowBornEffect
            // turns the same children back on.
            if (MonsterManager.Instance != null && MonsterManager.Instance.MonsterControllers.ContainsKey(IID))
            {
                var mon = MonsterManager.Instance.MonsterControllers[IID];
                if (mon != null && MonsterManager.Instance.OwnCameraMon(mon.modelId))
                {
                    if (mon != null && mon.CoreModel != null)
                    {
                        Transform findTrans = mon.CoreModel.transform.FindChild("xiangji");
                        if (findTrans != null && findTrans.gameObject.activeSelf)
                        {
                            findTrans.gameObject.SetActive(false);
                        }
                        Transform findTrans2 = mon.CoreModel.transform.FindChild("showeffect");
                        if (findTrans2 != null && findTrans2.gameObject.activeSelf)
                        {
                            findTrans2.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        // Shield hiding is cleared first, which reactivates CoreModel while MainObject is still
        // active. A later EnterShow then only needs to reactivate MainObject.
        OnShieldStateExit();
        if (MainObject != null)
        {
            MainObject.SetActive(false);
            // IsLeaveHide is set only when there is a MainObject to deactivate.
            IsLeaveHide = true;
        }
        IsCutsceneHide = false;

        if (ObType == ObjectType.Boss)
        {
            CanShowName = false;
            // Releases the boss health bar only when it is showing this boss.
            if (Health.CurrentBossBloodGuid == GUID)
            {
                Health.UpdateBossBlood(GUID, true);
            }
        }
        if (ObType == ObjectType.Monster)
        {
            CanShowName = false;
        }
        if (HeadTextEffectManager.Instance != null)
        {
            HeadTextEffectManager.Instance.SetHpShowState(GUID, false);
        }
        // Recomputes the visible player count after the visibility change.
        RefreshShiedShow();
    }

    /// <summary>
    /// 临时显示
    /// </summary>
    public void EnterShow(uint posX, uint posY)
    {
        if (MainObject != null)
        {
            IsLeaveHide = false;
            IsCutsceneHide = false;
            // Resets ObState to Idel and clears the death flag, so an entity that was dead when it
            // left comes back alive.
            BaseRelive();
            // posX and posY are in the server units the call takes, so the current height is
            // multiplied by 100 to put all three components on the same scale before conversion.
            // SendStopMsg uses the same factor of 100 for outgoing positions.
            MainObject.transform.position =
                APP.GetGamePos(new Vector3(posX, (MainObject.transform.position.y * 100), posY));
            if (ObType == ObjectType.Monster || ObType == ObjectType.Boss)
            {
                // Monsters and bosses fade in through a shader effect before MainObject is
                // reactivated.
                ShaderEfectManagerN.PlayMonsterFadeShaderEffect(this, eShaderEffectType.MonsterFadeIn, null);
            }

            MainObject.SetActive(true);
            RefreshShiedShow();
        }
    }

    /// <summary>
    /// Toggles the same two named children that LeaveHide turns off; showing them also starts the
    /// boss show animation.
    /// </summary>
    public void BossShowBornEffect(bool isShow)
    {
        if (CoreModel == null)
        {
            return;
        }
        if (isShow)
        {
            Transform findTrans = CoreModel.transform.FindChild("xiangji");
            if (findTrans != null)
            {
                findTrans.gameObject.SetActive(true);
            }
            Transform findTrans2 = CoreModel.transform.FindChild("showeffect");
            if (findTrans2 != null)
            {
                findTrans2.gameObject.SetActive(true);
            }
            if (AnimState != null)
            {
                AnimState.BossShow();
            }
        }
        else
        {
            Transform findTrans = CoreModel.transform.FindChild("xiangji");
            if (findTrans != null)
            {
                findTrans.gameObject.SetActive(false);
            }
            Transform findTrans2 = CoreModel.transform.FindChild("showeffect");
            if (findTrans2 != null)
            {
                findTrans2.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Invoked once by OnDeath and then cleared, so a handler runs for a single death only.
    /// </summary>
    public System.Action DieAction;
    /// <summary>
    /// Id of the pending fade timer; it is reset to 0 when the timer fires.
    /// </summary>
    public uint FadeTimer;
    /// <summary>
    /// 班移或者死亡时披销毁
    /// </summary>
    public void OnDeath(int type = 1, float delayTime = 1.0f, BaseController from = null)
    {
        //隐藏骑乘， --要隐藏之前需要召唤的召唤兽等人物
        if (ObType == ObjectType.MajorCharacter || ObType == ObjectType.RemoteCharacter)
        {
            // A mounted player first hides the mount so the death plays on the rider's own model.
            if (readyState == eReadyState.Mount)
            {
                HideMount();
            }
        }

        IsSheildHide = false;
        // Death state and the flag are set before the AnimState check, so even an entity without
        // animation stops passing IsValid.
        ObState = ObjectState.Death;
        SetDeathFlag(true);

        if (AnimState == null)
        {
            Debug.LogError(" animstate is null  ");
            return;
        }

        //移除所有的buff转圈效果
        RemoveAllState(true);

        if (ObType == ObjectType.Monster)
        {
            if (type == 2) //死亡动作不同0 1
            {
                AnimState.SetAction(ObjectAction.Die1);
            }
            else if (type == 3)
            {
                AnimState.SetAction(ObjectAction.Angry1);

                //以from的位置为基础，现在的位置为方向，延伸开来
                Vector3 sPos;
                // The body slides 2 to 2.5 units straight away from the killer over 0.3. Example:
                // killer at (0,0,0), self at (3,0,4): the direction is (0.6,0,0.8), and a roll of
                // 2 gives (4.2,0,5.6). With no killer, it slides backwards along its own facing
                // instead.
                if (from != null && from.CacheTrans != null)
                {
                    sPos = (CacheTrans.position - @from.CacheTrans.position).normalized*Random.Range(2f, 2.5f) +
                           CacheTrans.position;
                }
                else
                {
                    sPos = CacheTrans.position - CacheTrans.forward * Random.Range(2f, 2.5f);
                }
                if (AnimState != null)
                {
                    AnimState.StartShiftDie(sPos, 0.3f, null);
                }
            }
            else
            {
                AnimState.SetAction(ObjectAction.Angry1);
            }
        }
        else
        {
            AnimState.SetAction(ObjectAction.Angry1);
        }
        //播放被攻击击破时的特效
        if (modelId != 0)
        {
            PlayDieEffect(modelId);
        }

        if (DieAction != null)
        {
            DieAction();
            DieAction = null;
        }
        if (ObType == ObjectType.Monster || ObType == ObjectType.Boss)
        {
            // Clears the player's selection if it points at this dying monster.
            if (PlayerManager.Instance.SelectRootGuid == GUID)
            {
                PlayerManager.Instance.RemoveSelectRoot();
            }

            On_Off_Shadow(false);
            // The default delay of 1.0 becomes 1000 for the timer. A positive per-model fade value
            // from the client config replaces it.
            uint fadeTime = (uint)delayTime * 1000;
            //开启fade效果
            if (modelId != 0)
            {
                float fade = LoadConfigManager.clientGeneralConfig.GetModelDieFadetm(modelId);
                if (fade > 0)
                {
                    fadeTime = (uint)LoadConfigManager.clientGeneralConfig.GetModelDieFadetm(modelId);
                }
            }
            // When the timer fires, the fade-out runs only if the entity is still not valid, so a
            // monster revived or re-shown in the meantime is not faded. MainObject is deactivated
            // when the fade completes.
            FadeTimer = FrameTimerHeap.AddTimer(fadeTime, 0, delegate
                                                                 {
                                                                     if (MainObject != null)
                                                                     {
                                                                         if (!IsValid())
                                                                         {
                                                                             ShaderEfectManagerN.
                                                                                 PlayMonsterFadeShaderEffect(
                                                                                     this,
                                                                                     eShaderEffectType.MonsterFadeOff,
                                                                                     delegate
                                                                                     {
                                                                                         if (MainObject != null)
                                                                                         {
                                                                                             MainObject.SetActive(false);
                                                                                         }
                                                                                     });
                                                                         }
                                                                     }
                                                                     FadeTimer = 0;
                                                                 });

            // Reports the kill to level data using the monster id from the MonsterController info;
            // this runs for bosses as well as monsters.
            GameDataManager.levelData.LevelKillMonster((this as MonsterController)._info.mid);

            if (ObType == ObjectType.Boss)
            {
                if (SlowPlay.instance != null)
                {
                    //播放过场动画时boss死亡
                    //只有我自己地图的boss且是播Cutscene地图的
                    //地图为播过场 或者 打死都是我打死的
                    if (MapManager.Instance.IsCurmapCutSceneMap() || (from != null && from.ObType == ObjectType.MajorCharacter))
                    {
                        SlowPlay.instance.bossDie();
                    }
                }
            }
        }

        if (ObType == ObjectType.MajorCharacter && PlayController.Instance != null)
        { //玩家死亡去复活
            // With no current level config, the game goes straight to auto-respawn or the death
            // prompt. A level whose config sets die_out shows the copy-end panel in mode 2 with
            // the level's tpid, and a travel script shows mode 1.
            Cross.Variant tmp = GameDataManager.levelData.get_curr_lvl_conf() ;
            if ( tmp == null)
            {
                if (!_doAutoRespawn())
                {
                    // The prompt shows the killer's name, or an empty string for no killer, and
                    // its two callbacks send respawn requests (1,1) and (0,0) respectively.
                    UIToolTipManager.Instance.ShowDeathTip(from != null ? from.Name : string.Empty,
                        () => { PlayController.Instance.SendRespawnMessage(1, 1); },
                        () => { PlayController.Instance.SendRespawnMessage(0, 0); });
                }
            }
            else if (tmp.ContainsKey("die_out") && tmp["die_out"]._bool)
            {
                GUIManager.CopyEndPanel.SetLeveTpid((int)tmp["tpid"]);
                GUIManager.CopyEndPanel.ShowPad(true, 2);
            }
            else if (GameDataManager.levelData.in_travel_script())//有跟随剧情// 策：游历的剧情
            {
                GUIManager.CopyEndPanel.ShowPad(true, 1);
            }
            else
            {
                if (!_doAutoRespawn())
                {
                    UIToolTipManager.Instance.ShowDeathTip(from != null ? from.Name : string.Empty,
                        () => { PlayController.Instance.SendRespawnMessage(1, 1); },
                        () => { PlayController.Instance.SendRespawnMessage(0, 0); });
                }
            }
        }
    }

    /// <summary>
    /// Auto-respawn needs the autoRespawn system setting and an item in the bag whose tpid is
    /// configured for the "live" feature. If found, a respawn request (1,1) is scheduled 1600 ms
    /// later and the method returns true. If the setting is on but no item is held, the AI is
    /// stopped and false is returned so the caller shows the manual prompt.
    /// </summary>
    private bool _doAutoRespawn()
    {
        if (GameDataManager.systemData != null &&  GameDataManager.systemData._autoData!=null &&
            GameDataManager.systemData._autoData["autoRespawn"]._bool)
        {
            uint tpid = LoadConfigManager.clientGeneralConfig.get_itemId_byFeatures("live");
            BagItem itemObj = PlayerManager.bagPacks.GetItemDataBytpid(tpid);
            if (itemObj!=null && itemObj.info.tpid != 0)
            {
                APP.Instance.timer.doOnce(1600, () => { PlayController.Instance.SendRespawnMessage(1, 1); },true);
                return true;
            }
            else
                components.aiMgr.stop();
        }
        return false;
    }
    /// <summary>
    /// 从游戏相关系统中移出此实体
    /// </summary>
    public void RemoveFromScene()
    {
        // The main character is never removed from the scene this way.
        if (ObType == ObjectType.MajorCharacter)
        {
            return;
        }

        IsRemoved = true;

        // Head info, floating HP text and the minimap icon are removed only when the head display
        // exists.
        if (GUIManager.headsDisplay != null)
        {
            GUIManager.headsDisplay.RemoveHeadInfo(mHeadInfoIndex);
            HeadTextEffectManager.Instance.RemoveParticipant(GUID);
            if (MiniMap.instance != null)
            {
                MiniMap.instance.RemoveIcon((int)IID);
            }
        }
        // If this remote player is the one chosen in the trade panel, the other-player head is
        // hidden and the selection is cleared with argument 1, before the general selection check
        // below.
        if (GUIManager.TradPanel != null && GUIManager.MainGUIPanel != null && ObType == ObjectType.RemoteCharacter && GUID == GUIManager.TradPanel.currentChoseGUID)
        {
            GUIManager.MainGUIPanel.ShowOtherPlayerHead(false);
            PlayerManager.Instance.RemoveSelectRoot(1);
        }
        if (PlayerManager.Instance.SelectRootGuid == GUID)
        {
            PlayerManager.Instance.RemoveSelectRoot();
        }
        if(ObType == ObjectType.Boss)
        {
            //一直停留在Boss界面的实体
            if (Health.IsBossBloodShow && Health.CurrentBossBloodGuid == GUID)
            {
                Health.UpdateBossBlood(GUID, true);
            }
        }

        if (CoreModel != null)
        {
            if (shadow != null)
            {
                // The shadow is handed back to the particle pool; if that pool does not take it,
                // it is stored in the shadow cache pool instead.
                if (!GameManager.objectCacheMgr.DeSpawnGameobject(CacheType.ResName_Particle,
                    shadow.gameObject))
                {
                    GameManager.objectCacheMgr.CacheExsistGOToCachePool(20, 0, "shadow", shadow.gameObject,
                        true, true);
                }
            }
            else
            {
                // Without a cached shadow, the first child whose name contains "shadow" is
                // returned the same way.
                for (int i = 0, max = CoreModel.transform.childCount; i < max; i++)
                {
                    Transform trans = CoreModel.transform.GetChild(i);
                    if (trans.name.Contains("shadow"))
                    {
                        if (!GameManager.objectCacheMgr.DeSpawnGameobject(CacheType.ResName_Particle,
                            trans.gameObject))
                        {
                            GameManager.objectCacheMgr.CacheExsistGOToCachePool(20, 0, "shadow", trans.gameObject,
                                true, true);
                        }
                        break;
                    }
                }
            }
        }
        shadow = null;

        // Marks the entity as uninitialised and leave-hidden, so IsValid, IsValidToSee and
        // IsInitialedAndNotHide all return false from here on.
        IsInitial = false;
        IsLeaveHide = true;
        IsCutsceneHide = false;

        if (components != null)
        {
            components.locomotor = null;
            components.attr = null;
            components.health = null;
            components.magic = null;
            components.skillmgr = null;

            if (components.mount != null)
            {
                if (components.mount.mountInst != null)
                {
                    // Lets the mount instance leave the scene with its rider before the mount
                    // manager reference is dropped.
                    components.mount.mountInst.OnLeave();
                }
            }
            
            if (components.petMgr != null)
            {
                if (components.petMgr != null)
                {
                    // Pets are force-removed before the pet manager is destroyed.
                    components.petMgr.ForceRemovePets(true, true);
                }
                components.petMgr.Destroy();
            }

            components.mount = null;
            components.petMgr = null;
            components.equipModelMgr = null;
            components.aiMgr = null;
            components.master = null;

            cacheModelInfo = null;
            // After this, components is null, and later calls rely on each method's own null
            // checks.
            components = null;
        }

        AnimState = null;
        animevents = null;

        // The character and GameObject are destroyed only if the model finished spawning, and the
        // spawned flag is then cleared so this step cannot repeat.
        if (isModelSpawnedOver)
        {
            if (characterGene != null)
            {
                characterGene.DestroyCha(false);
            }
            characterGene = null;
            if (gameObject != null)
            {
                Object.Destroy(gameObject);
            }

            isModelSpawnedOver = false;
        }
    }

    /// <summary>
    /// 角色重生
    /// </summary>
    /// <param name="pr"></param>
    public void WhenReSpawn(PlayerRespawnInfo pr)
    {
        // Revival comes first so the entity is Idel and not dead before its position and HP
        // change.
        BaseRelive();

        // When mounted, the mount instance is the one moved, because it carries the rider. pr.x
        // and pr.y are converted from server units at a height of 20 and then raycast onto the
        // terrain.
        if (GetReadyBc() != null && GetReadyBc().CacheTrans != null)
        {
            GetReadyBc().CacheTrans.position = TerrainWorldManager.RaycastPos(APP.GetGamePos(new Vector3(pr.x, 20, pr.y)));
        }

        if (components.health != null)
        {
            components.health.currenthp = (int) pr.hp;
            components.health.UpdateUI();
        }
        if (ObType == ObjectType.MajorCharacter)
        {
            PlayerManager.characterInfo.hp = (int)pr.hp;
            // A shield of -9999999 or lower leaves the stored shield value unchanged.
            if (pr.shield > -9999999)
            {
                PlayerManager.characterInfo.shield = (uint)pr.shield;
            }
            if (GUIManager.MainGUIPanel != null)
            {
                GUIManager.MainGUIPanel.UpdateRoleValue();
            }
            if (WorldManager.Instance != null)
            {
                WorldManager.Instance.ShowJoyStick(true);
            }
        }

        RefreshShiedShow();
    }

    /// <summary>
    /// Returns the entity to Idel, lets the animation reset for revival and clears the death flag;
    /// it does not change IsInitial or IsLeaveHide.
    /// </summary>
    public void BaseRelive()
    {
        ObState = ObjectState.Idel;
        if (AnimState != null)
        {
            AnimState.OnRelive();
        }
        SetDeathFlag(false);
    }
    // 中断技能特效
    public void InterruptSkillEffect()
    {    
        // 没动画的时候直接中断攻击动画
        // 攻击动画不会被中断
        if (!AnimState.IsInAttacking())
            GameManager.particle.ClearSkillEffect(this);
    }

    /// <summary>
    /// 发送停下来的消息
    /// </summary>
    /// <param name="stoppos"></param>
    public void SendStopMsg(Vector3 stoppos)
    {
        // 由于发规则改变，移动消息改为停止消息
        NetSocket.Request.c2s_stop msgStop = new NetSocket.Request.c2s_stop();
        // World coordinates are scaled by 100 and truncated for the server: a stop at x=12.34,
        // z=5.6 sends x=1234, y=560. The y of the message carries world z, and face is always 2.
        msgStop.x = (uint)(stoppos.x * 100f);
        msgStop.y = (uint)(stoppos.z * 100f);
        msgStop.face = (uint)2;
        msgStop.tm = (uint)Connection.cur_server_ms_tm;
        NetworkManager.ClientHandle.Send(msgStop);
    }
    
    /// <summary>
    /// 受击
    /// </summary>
    public void HandleUnderAttack()
    {
        // Invalid or shield-hidden entities ignore hits, and only player types react below;
        // monsters get no reaction here.
        if (!IsValid() || IsShield())
        {
            return;
        }
        if (ObType == ObjectType.MajorCharacter || ObType == ObjectType.RemoteCharacter)
        {
            // A hit unmounts a mounted player, hiding the mount, even when no hit animation
            // follows.
            if (readyState == eReadyState.Mount)
            {
                HideMount();
            }

            float probability = UnityEngine.Random.value;
            // Random.value falls in 0 to 1, so a hit reaction plays only about 20% of the time.
            if (probability > 0.2f) //受击概率
            {
                return;
            }
            //播受击动作时，如果玩家在地上拖了一个HPC怪就会崩溃，于是先做出判定
            if (AnimState == null)
            {
                return;
            }
            // Attacking, running or jumping players skip the hit animation so it does not cut into
            // those actions.
            if (AnimState.IsInAttacking() || ObState == ObjectState.Run)
            {
                return;
            }
            if (ObState == ObjectState.Jump)
            {
                return;
            }
            if ((AnimState != null) && (IsValid()))
            {
                AnimState.PlayHittedSkill(Vector3.zero, Vector3.zero, 0, false);
            }

            if (ObType == ObjectType.MajorCharacter)
            {
                // Only the main character gets the hit shader flash.
                ShaderEffectManager.PlayerHitEffect(this, 1f);
            }
        }
    }

    /// <summary>
    /// The first child whose name contains "shadow" is cached in the shadow field on first use, and
    /// later calls toggle that cached transform directly.
    /// </summary>
    public void On_Off_Shadow(bool flag)
    {
        if (CoreModel != null)
        {
            if (shadow != null)
            {
                shadow.gameObject.SetActive(flag);
            }
            else
            {
                for (int i = 0, max = CoreModel.transform.childCount; i < max; i++)
                {
                    Transform trans = CoreModel.transform.GetChild(i);
                    if (trans.name.Contains("shadow"))
                    {
                        shadow = trans;
                        shadow.gameObject.SetActive(flag);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The skill id is mapped to its template, then to the effect through the template's
    /// resourceId. Nothing plays if either lookup fails, and monsters and bosses also get the hit
    /// flash shader.
    /// </summary>
    public void PlayHitSkillEffect(int skillid)
    {
        SkillTemplate st = SystemManager.database.GetSkill(skillid);
        if (st != null)
        {
            Skill hsk = SystemManager.database.GetSkillEff(st.resourceId);
            if (hsk != null)
            {
                SkillManager.PlayBCHittedEffect(this, hsk);
                if (ObType == ObjectType.Monster || ObType == ObjectType.Boss)
                {
                    ShaderEfectManagerN.PlayMonsterHitEffect(this);
                }
            }
        }
    }

    public void PlayDieEffect(int modelid)
    {
        // An effect id of 0 means the model has no death effect configured.
        int effiId = LoadConfigManager.clientGeneralConfig.GetModelDieffect(modelid);
        if (effiId == 0)
        {
            return;
        }
        Skill hsk = SystemManager.database.GetSkillEff(effiId);
        if (hsk != null)
        {
            SkillManager.PlayBCDieEffect(this, hsk);
        }
    }

    //----------------------------状态添加,删除,更新--------------------------------//

    public void AddStates(List<msg_state_par> states)
    {
        // States arriving for a dead entity are dropped.
        if (IsDead)
        {
            return;
        }
        if (components != null && components.attr != null && components.attr.mBaseAttrib != null)
        {
            components.attr.mBaseAttrib.AddStates(states, true);
        }
    }

    //移除所有的状态 keep_die 是否保留死亡时添加的状态
    public void RemoveAllState(bool keep_die)
    {
        if (components == null || components.attr == null || components.attr.mBaseAttrib == null)
        {
            return;
        }

        // Ids are collected first and removed in one call afterwards, so _selfStates is not
        // changed while it is being looped over.
        List<uint> removeids = new List<uint>();
        for (int i = 0; i < components.attr.mBaseAttrib._selfStates.Count; i++)
        {
            msg_state_par state = components.attr.mBaseAttrib._selfStates[i];
            //打死状态
            if (state.id == 201 || state.id == 202)
            {
                continue;
            }
            //获取在状态查看或者祝福中的数据
            Cross.Variant cf = LoadConfigManager.svrSkillConfig.get_state_desc((int)state.id);
            if (cf == null)
            {
                cf = LoadConfigManager.svrSkillConfig.get_bless_data((int)state.id);
            }
            if (cf == null)
            {
                continue;
            }
            // With keep_die set, states whose config has die_keep equal to 1 survive.
            if (keep_die && cf.ContainsKey("die_keep") && (int)cf["die_keep"] == 1) //保留的情况
            {
                continue;
            }
            removeids.Add(state.id);
        }
        RemoveStates(removeids);
    }

    public void StopAllStateEff(uint iid)
    {
        if (components == null || components.attr == null || components.attr.mBaseAttrib == null)
        {
            return;
        }
        components.attr.mBaseAttrib.StopAllStateEff(iid);
    }
    //重新创建状态特效
    public void RecreateAllStateEff()
    {
        if (components == null || components.attr == null || components.attr.mBaseAttrib == null)
        {
            return;
        }
        components.attr.mBaseAttrib.RecreateAllStateEff();
    }

    public void RemoveStates(List<uint> ids)
    {
        // The UI is refreshed for removed states only on the main character.
        bool isUpui = false;
        if (ObType == ObjectType.MajorCharacter)
        {
            isUpui = true;
        }

        if (components != null && components.attr != null && components.attr.mBaseAttrib != null)
        {
            components.attr.mBaseAttrib.RemoveStates(ids, isUpui);
        }
    }

    public void UpdateStates()
    {
        if (components != null && components.attr != null && components.attr.mBaseAttrib != null)
        {
            for (int i = 0; i < components.attr.mBaseAttrib._selfStates.Count; i++)
            {
                // For each state more than 500 behind server time, 500 is added to the fetched
                // entry's start_tm. Example: a gap of 1200 adds 500, and a gap of 300 leaves it as
                // is.
                long nt = Connection.cur_server_tm;
                long dif = nt - components.attr.mBaseAttrib._selfStates[i].start_tm;
                msg_state_par state = components.attr.mBaseAttrib._selfStates[i];
                if (dif > 500)
                {
                    if (dif > 500)
                    {
                        dif = 500;
                    }
                    state.start_tm += (int)dif;
                }
            }
        }
    }

    /// <summary>
    /// 角色是不是处于攻击打断状态
    /// </summary>
    /// <returns></returns>
    public bool IsMvaction()
    {
        if (components == null || components.attr == null || components.attr.mBaseAttrib == null)
        {
            return false;
        }
        return components.attr.mBaseAttrib.IsMvaction();
    }

    /// <summary>
    /// 获取mvaction 属性
    /// </summary>
    /// <returns></returns>
    public string GetStateMvaction()
    {
        if (components == null || components.attr == null || components.attr.mBaseAttrib == null)
        {
            return string.Empty;
        }
        return components.attr.mBaseAttrib.GetStateMvaction();
    }

    //获取状态id
    public uint GetStateMvactionStateID()
    {
        if (components == null || components.attr == null || components.attr.mBaseAttrib == null)
        {
            return 0;
        }
        // Returns 0 when no mvaction string is present, before asking for the id.
        if (string.IsNullOrEmpty(GetStateMvaction()))
        {
            return 0;
        }

        return components.attr.mBaseAttrib.GetStateMvactionStateID();
    }
    /// <summary>
    /// 播放停止状态特效
    /// </summary>
    public void ControlStateParticle(bool isMoving)
    {
        // Applies only while a movement-action state is active with a nonzero id. Its particle is
        // shown while moving and hidden when stopped, keyed by state id and IID.
        if (IsMvaction())
        {
            uint iId = GetStateMvactionStateID();
            if (iId != 0)
            {
                if (GameManager.particle != null) //崩溃堆栈里有空的情况添加判断
                {
                    if (isMoving)
                    {
                        SkillManager.ShowStateParticle((int)iId, IID);
                    }
                    else
                    {
                        SkillManager.HideStateParticle((int)iId, IID);
                    }
                }
            }
        }
    }

    // 资源模块-------------------------

    public void AddShowEquip(uint tpid, bool isFashion = false, int fashioPos = -1, uint avatar_id = 0)
    {
        // The slot comes from the item config. The early return below needs both initialisation
        // and a spawned model, because components.attr is read right after.
        int equipPos = LoadConfigManager.svrItemConfig.getEqpPosByTpid(tpid);

        if (!IsCompInitialed_get)
        {
            return;
        }

        BaseAttrInfo attr = components.attr.mBaseAttrib;

        // Baby, Pet and MonSter slots go to the pet and mount systems, and any other slot goes to
        // the equipment model manager. An active edu override for a slot blocks the item from
        // being shown.
        if (equipPos == (int)EQP.POS.Baby)
        {
            if (attr.edu_baobao != null && attr.edu_baobao.is_active)
            {
                return;
            }
            // The panda state is set only when this entity is the local player.
            if (IID == PlayerManager.characterInfo.iid)
            {
                PlayerManager.characterInfo.SetPandaState(true);
            }
            PlayerManager.Instance.ChangeBaoBao(IID, true, tpid); //特性获得宝宝
        }
        else if (equipPos == (int)EQP.POS.Pet)
        {
            if (attr.edu_pet != null && attr.edu_pet.is_active)
            {
                return;
            }
            PlayerManager.Instance.ChangeFollowPet(IID, true, tpid);
        }
        else if (equipPos == (int)EQP.POS.MonSter)
        {
            // Monsters and bosses never mount; otherwise a nonzero avatar_id is used directly as
            // the mount id, else the item's ride config supplies it under "obj".
            if (ObType == ObjectType.Monster || ObType == ObjectType.Boss)
            {
                 return;
            }
            if (attr.edu_monster != null && attr.edu_monster.is_active)
            {
                return;
            }
            if(avatar_id!=0)
                GetOnMount((int)avatar_id);
            else
            {
                Cross.Variant obj = LoadConfigManager.clientGeneralConfig.GetRideObj((int) tpid);
                if (obj != null && obj.ContainsKey("obj"))
                    GetOnMount(obj["obj"]._int);
            }
        }
        else
        {
            if (components == null || components.equipModelMgr == null)
            {
                return;
            }

            // A weapon or cloth is applied when either the item's own slot or fashioPos names that
            // slot. The edu override blocks only plain equipment (not fashion and fashioPos -1).
            if (equipPos == (int)EQP.POS.BF_WEAPON || fashioPos == (int)EQP.POS.BF_WEAPON) //武器类型
            {
                if (attr.edu_weapon != null && attr.edu_weapon.is_active && !isFashion && fashioPos == -1)
                {
                    return;
                }
                components.equipModelMgr.AddWeapon(tpid, isFashion, fashioPos);
            }
            if (equipPos == (int)EQP.POS.BF_CLOTH || fashioPos == (int)EQP.POS.BF_CLOTH) //装备
            {
                if (attr.edu_equip != null && attr.edu_equip.is_active && !isFashion && fashioPos == -1)
                {
                    return;
                }
                components.equipModelMgr.AddCloth(tpid, isFashion, fashioPos);
            }
        }
    }

    public void RemoveShowEquip(uint tpid, int fashioPos = -1, uint avatarId = 0)
    {
        int equipPos = LoadConfigManager.svrItemConfig.getEqpPosByTpid(tpid);

        if (!IsCompInitialed_get)
        {
            return;
        }

        // Mirrors AddShowEquip per slot and also refuses until initialisation has finished.
        BaseAttrInfo attr = components.attr.mBaseAttrib;
        
        switch (equipPos)
        {
            case (int) EQP.POS.Baby:
                {
                    if (attr.edu_baobao != null && attr.edu_baobao.is_active)
                    {
                        return;
                    }
                    if (IID == PlayerManager.characterInfo.iid)
                    {
                        PlayerManager.characterInfo.SetPandaState(false);
                    }
                    PlayerManager.Instance.ChangeBaoBao(IID, false, tpid); //特性获得宝宝

                    // BaoBao_id is cleared on the local character info only when this entity is
                    // the local player.
                    if (IID == PlayerManager.characterInfo.iid)
                    {
                        PlayerManager.characterInfo.BaoBao_id = 0;
                    }

                    // Removing the baby also silences the elf speech bubble for this entity and
                    // refreshes the bag panel's baby model.
                    GUIManager.headsDisplay.ElfSpeak(this, false);
                    GUIManager.BagPanel.AddModeToPanelBaobao();
                }
                break;
            case (int) EQP.POS.Pet:
                {
                    if (attr.edu_pet != null && attr.edu_pet.is_active)
                    {
                        return;
                    }
                    PlayerManager.Instance.ChangeFollowPet(IID, false, tpid);
                }
                break;
            case (int) EQP.POS.MonSter:
                {
                    // While an edu mount is active, unequipping re-applies the edu rider from its
                    // "ava" config instead of dismounting.
                    if (attr.edu_monster != null && attr.edu_monster.is_active)
                    {
                        Cross.Variant v = GetEduConfig(attr.edu_monster.id, attr.edu_monster.line);
                        if (v != null && v.ContainsKey("ava"))
                        {
                            PlayerManager.Instance.UpEduRider(IID, true, v["ava"][0]["id"]._uint);
                        }
                    }
                    else
                    {
                        //当同时装备坐骑和宝宝时，卸载宝宝导致变身失败：
                        //加条件确保是坐骑
                        Cross.Variant obj = LoadConfigManager.clientGeneralConfig.GetRideObj((int) tpid);
                        if (obj != null && obj.ContainsKey("obj"))
                            GetDownMount();
                    }
                }
                break;
            default:
                {
                    if (components == null || components.equipModelMgr == null)
                    {
                        return;
                    }
                    // For fashion removals (fashioPos other than -1), the remaining equipment is
                    // redrawn afterwards.
                    components.equipModelMgr.RemoveWeaponAndCloth(tpid, fashioPos);
                    if (fashioPos != -1)
                    {
                        components.equipModelMgr.RefreshEquips();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 隐身，等等类似的状态,公共函数
    /// </summary>
    public void RefreshShiedShow()
    {
        GameManager.Instance.RefreshPlayerNum();
    }

    /// <summary>
    /// Hides CoreModel but leaves MainObject running. A mounted remote player also hides the mount
    /// and drops its idle timer, and remote pets are hidden. Always returns true.
    /// </summary>
    public bool OnShiedStateEnter()
    {
        IsSheildHide = true;

        if (CoreModel != null && CoreModel.activeInHierarchy)
        {
            CoreModel.SetActive(false);
        }

        if (ObType == ObjectType.RemoteCharacter)
        {
            if (readyState == eReadyState.Mount)
            {
                HideMount();
                AnimState.RemoveIdleStateTimer();
            }
            ShowHidePets(false);
        }
        return true;
    }

    public void ShowHidePets(bool isshow)
    {
        if (components != null && components.petMgr != null)
        {
            components.petMgr.HideShowPets(isshow);
        }
    }
    /// <summary>
    /// IsSheildHide is cleared before ShowMount runs, because ShowMount refuses while the shield
    /// flag is set. Always returns true.
    /// </summary>
    public bool OnShieldStateExit()
    {
        IsSheildHide = false;

        if (CoreModel != null && !CoreModel.activeInHierarchy)
        {
            CoreModel.SetActive(true);
        }

        if (ObType == ObjectType.RemoteCharacter)
        {
            if (readyState == eReadyState.HideMount)
            {
                ShowMount();
            }
            ShowHidePets(true);
        }
        return true;
    }

    //-------------------------------挂载模块-----------------------------------//
    /// <summary>
    /// 上坐骑
    /// </summary>
    /// <param name="id"></param>
    public void GetOnMount(int id)
    {
        if (id <= 0)
        {
            Debug.LogWarning("  mount id in invalid!!!!  ");
            return;
        }

        if (readyState == eReadyState.Mount || readyState == eReadyState.HideMount)
        {
            if (components.mount != null)
            {
                // When already mounted, the mount manager decides whether the new id needs a
                // dismount first; otherwise the request is dropped.
                if (components.mount.NeedGetDownMount(id))
                {
                    GetDownMount();
                }
                else
                {
                    return; //当前坐骑状态便不会再申请坐骑了
                }
            }
            else
                Debug.LogError("components.mount == null ");
        }

        // While transformed (Taitan) with a mount saved in cacheReadyState, mounting is ignored.
        if (readyState == eReadyState.Taitan)
        {
            if (cacheReadyState == eReadyState.Mount || cacheReadyState == eReadyState.HideMount)
            {
                return;
            }
        }
        if (components.mount != null)
        {
            components.mount.GetOnMount(id);
        }
        // The rider's shadow is switched off once mounted; GetDownMount and HideMount switch it
        // back on.
        On_Off_Shadow(false);
    }
    /// <summary>
    /// 下坐骑
    /// </summary>
    public void GetDownMount()
    {
        // During a Taitan transform with a saved mount, only the saved mount is released and the
        // cache reset. The rider's pose and animation are left alone.
        if (readyState == eReadyState.Taitan) //变身有从坐骑状态，从缓存坐骑状态移除
        {
            if (cacheReadyState == eReadyState.Mount || cacheReadyState == eReadyState.HideMount)
            {
                if (components.mount != null)
                {
                    components.mount.GetDownMount();
                }
                cacheReadyState = eReadyState.Normal;
                return;
            }
        }
        //只有身上还处于挂载状态才会去下坐骑。
        if (readyState != eReadyState.Mount && readyState != eReadyState.HideMount)
        {
            return;
        }

        if (components.mount.mountInst != null)
        {
            // When the mount is hidden, it is first moved to the rider's position and facing, so
            // copying the mount's transform back below does not move the rider.
            if (readyState == eReadyState.HideMount)
            {
                components.mount.mountInst.SetEntityPosition(CacheTrans.position);
                components.mount.mountInst.SetRotation(CacheTrans.eulerAngles.y);
            }
            if (components.mount.mountInst.CacheTrans != null)
            {
                SetEntityPosition(components.mount.mountInst.CacheTrans.position); //把当前坐骑的位置赋于模型
                SetRotation(components.mount.mountInst.CacheTrans.localEulerAngles.y); //把当前坐骑的旋转信息赋于模型
            }
        }
        //下坐骑
        if (components.mount != null)
        {
            components.mount.GetDownMount();
        }

        // Once readyState is Normal, the idle or run animation is replayed for the current
        // ObState, followed by the Mount action.
        readyState = eReadyState.Normal;

        if (ObState == ObjectState.Idel)
        {
            AnimState.PlayIdelAnim();
        }
        else if (ObState == ObjectState.Run)
        {
            AnimState.PlayMoveAnim();
        }

        AnimState.SetAction(ObjectAction.Mount);
        UpDownNameTrans(false);
        On_Off_Shadow(true);
    }
    /// <summary>
    /// 召唤兽要隐藏骑乘
    /// </summary>
    public bool HideMount()
    {
        if (readyState != eReadyState.Mount)
        {
            return false;
        }

        if (components.mount.mountInst == null || !components.mount.mountInst.IsValid())
        {
            return false;
        }
        if (components.mount.mountInst != null)
        {
            SetEntityPosition(components.mount.mountInst.CacheTrans.position); //把当前坐骑的位置赋于模型
            SetRotation(components.mount.mountInst.CacheTrans.localEulerAngles.y); //把当前坐骑的旋转信息赋于模型
        }
        if (components.mount != null)
        {
            components.mount.HideMount();
        }
        readyState = eReadyState.HideMount;

        if (ObState == ObjectState.Idel)
        {
            AnimState.PlayIdelAnim();
        }
        else if (ObState == ObjectState.Run)
        {
            AnimState.PlayMoveAnim();
        }
        AnimState.SetAction(ObjectAction.Mount);
        UpDownNameTrans(false);
        On_Off_Shadow(true);
        return true;
    }

    /// <summary>
    /// Refused for invalid or shield-hidden entities, on maps that hide pets, or unless the mount
    /// is currently hidden.
    /// </summary>
    public void ShowMount()
    {
        if (IsValid() == false)
        {
            return;
        }
        if (IsSheildHide == true)
        {
            return;
        }
        if (MapManager.Instance.IsCurMapHidePets())
        {
            return;
        }
        if (readyState != eReadyState.HideMount)
        {
            return;
        }

        if (AnimState != null)
        {
            AnimState.SetAction(ObjectAction.Mount);
        }
        if (components.mount != null)
        {
            components.mount.ShowMount();
        }

        readyState = eReadyState.Mount;
        On_Off_Shadow(false);
    }

    public void CheckAndShowMount()
    {
        if (readyState == eReadyState.HideMount)
        {
            ShowMount();
        }
    }

    /// <summary>
    /// Inside this class, name is the Transform field declared below, not the object's name string;
    /// it is filled from cacheModelInfo.nameTrans on first use. UpNameState records which way the
    /// name was last moved.
    /// </summary>
    public void UpDownNameTrans(bool isUp)
    {
        if (components != null && cacheModelInfo != null && cacheModelInfo.nameTrans != null)
        {
            Vector3 v = Vector3.zero;
            if (name == null)
            {
                name = cacheModelInfo.nameTrans;
            }
            if (name == null)
            {
                return;
            }

            v = name.localPosition;
            if (isUp && !UpNameState)
            {
                name.localPosition = new Vector3(v.x, v.y, v.z);
                UpNameState = true;
            }
            else if (UpNameState)
            {
                name.localPosition = new Vector3(v.x, v.y, v.z);
                UpNameState = false;
            }
        }
    }

    /// <summary>
    /// The cached shadow child found by On_Off_Shadow; RemoveFromScene returns it to the pool and
    /// clears it.
    /// </summary>
    public Transform shadow;
    public Transform taitanShadow;

    private Transform name;
    private bool UpNameState = false;

    //------------------------召唤兽模块---------------------------------------//
    //召唤兽   宝宝  
    public bool HasElf()
    { //当前是否存在Elf 
        // True only when the pet manager holds a nonzero elf model id and an elf controller that
        // passes IsValid.
        if (components == null || components.petMgr == null || components.petMgr.currentElfModelId == 0 ||
            components.petMgr.elfcontroller == null)
        {
            return false;
        }

        if (components.petMgr.elfcontroller.IsValid())
        {
            return true;
        }

        return false;
    }
    public void SpawnElf(int modelId)
    {
        if (components != null && components.petMgr != null)
        {
            components.petMgr.SpawnElf(this, modelId);
        }
    }
    public void RemoveElf()
    { 
        if (components != null && components.petMgr != null)
        {
            components.petMgr.ForceRemovePets(true);
        }
    }

    //宝宝 
    public bool HasBaoBao()
    {
        // Same test as HasElf, applied to the baby model id and controller.
        if (components == null || components.petMgr == null || components.petMgr.currentBaobaoModelId == 0 ||
            components.petMgr.baobaocontroller == null)
        {
            return false;
        }

        if (components.petMgr.baobaocontroller.IsValid())
        {
            return true;
        }

        return false;
    }
    public void SpawnBaobao(int modelId)
    {
        if (components != null && components.petMgr != null)
        {
            components.petMgr.SpawnBB(this, modelId);
        }
    }
    public void RemoveBaobao()
    {
        if (components != null && components.petMgr != null)
        {
            components.petMgr.ForceRemovePets(false,true);
        }
    }

    public void SetEntityPosition(Vector3 vec)
    {
        CacheTrans.position = vec;
    }

    /// <summary>
    /// Only yaw is kept; pitch and roll are reset to zero.
    /// </summary>
    public void SetRotation(float y)
    {
        CacheTrans.eulerAngles = new Vector3(0, y, 0);
    }

    /// <summary>
    /// 获取当前状态下准备好数据的entity
    /// </summary>
    /// <returns></returns>
    public BaseController GetReadyBc()
    {
        BaseController bc = null;
        if (readyState == eReadyState.Mount)
        {
            if (components != null && components.mount != null && components.mount.mountInst != null &&
                components.mount.mountInst.IsCompInitialed_get)
            {
                bc = components.mount.mountInst;
            }
            else
            {
                bc = this;
            }
        }
        else
        {
            bc = this;
        }

        return bc;
    }

    public void LookAtTargePos(Vector2 targetPos)
    {
        if (CacheTrans == null)
        {
            return;
        }
        BaseController bc = GetReadyBc();

        if (bc != null && bc.CacheTrans != null)
        {
            // targetPos.x maps to world x and targetPos.y to world z. The current height is kept,
            // so only the yaw changes.
            bc.CacheTrans.LookAt(new Vector3(targetPos.x, bc.CacheTrans.position.y, targetPos.y));
        }
    }

    /// <summary>
    /// Re-applies every active edu override (rider, equipment, weapon, follow pet) from its config,
    /// taking the first "ava" entry's id and, for equipment, its pos. The pet entry is used only
    /// when its config has "followid".
    /// </summary>
    public void UpdateEduShow()
    {
        if (!IsCompInitialed_get)
        {
            return;
        }

        BaseAttrInfo attr = components.attr.mBaseAttrib;

       if (attr.edu_monster != null && attr.edu_monster.is_active)
       {
           Cross.Variant v = GetEduConfig(attr.edu_monster.id, attr.edu_monster.line);
           if (v != null && v.ContainsKey("ava"))
           {
               PlayerManager.Instance.UpEduRider(IID, true, v["ava"][0]["id"]._uint);
           }
       }
       if (attr.edu_equip != null && attr.edu_equip.is_active)
       {
           Cross.Variant v = GetEduConfig(attr.edu_equip.id, attr.edu_equip.line);
           if (v != null && v.ContainsKey("ava"))
           {
               PlayerManager.Instance.AddFashionEquip(IID, v["ava"][0]["id"]._uint, true, v["ava"][0]["pos"]._int);
           }
       }
       if (attr.edu_weapon != null && attr.edu_weapon.is_active)
       {
           Cross.Variant v = GetEduConfig(attr.edu_weapon.id, attr.edu_weapon.line);
           if (v != null && v.ContainsKey("ava" ))
           {
               PlayerManager.Instance.AddFashionEquip(IID, v["ava"][0]["id"]._uint, true, v["ava"][0]["pos"]._int);
           }
       }
       if (attr.edu_pet != null && attr.edu_pet.is_active)
       {
           Cross.Variant v = GetEduConfig(attr.edu_pet.id, attr.edu_pet.line);
           if (v != null && v.ContainsKey("followid"))
           {
               PlayerManager.Instance.ChangeFollowPet(IID, true, v["ava"][0]["id"]._uint);
           }
       }
    }

    /// <summary>
    /// When the config has a "cha" list, the first entry whose attchk passes for the local
    /// character is returned, or the first entry with no attchk. Example: with [A whose check
    /// fails, B with no check], B is returned. If nothing matches, the base config comes back
    /// unchanged.
    /// </summary>
    private Cross.Variant GetEduConfig(uint id, uint line)
    {
        Cross.Variant v = LoadConfigManager.clientGeneralConfig.GetEduConfByIdAndLine(id, line);
        if (v == null)
        {
            return null;
        }
        if (v.ContainsKey("cha"))
        {
            for (int i = 0; i < v["cha"]._arr.Count; i++)
            {
                Cross.Variant v2 = v["cha"]._arr[i];
                if (v2.ContainsKey("attchk"))
                {
                    if (PlayerManager.chks.attchk(PlayerManager.characterInfo, v2["attchk"]._arr[0]))
                    {
                        v = v2;
                        break;
                    }
                }
                else
                {
                    v = v2;
                    break;
                }
            }
        }
        return v;
    }
}
