/// <summary>
/// Shared definitions used across the program: enums that name entity kinds, states, skills,
/// attributes, scene layers and UI positions, a set of callback delegates, and small structs that
/// carry message and record fields. None of it runs logic. Each enum value comes from its position
/// and from any explicit initializer before it, so inserting or reordering members shifts every
/// later implicit value. Structs that hold arrays, lists or dictionaries share those collections
/// between copies. Action_float is a one-float callback shaped like Action&lt;float&gt;.
/// </summary>
public delegate void Action_float(float arg);

/// <summary>
/// None is the last member and equals 9, so a field that was never assigned holds Npc (0), not
/// None.
/// </summary>
public enum AllianceType
{
	Npc,
	Neutrality,
	MajorCharacter,
	FriendMonster,
	EnemyMonster,
	NeutralCharacter,
	FriendCharacter,
	EnemyCharacter,
	TeammateCharacter,
	None
}

public enum BagItemDiret
{
	horizontal,
	vertical
}

public enum BagItemStartingPoint
{
	center,
	left,
	right,
	up,
	down
}

/// <summary>
/// NONE_BAG_TYPE is 0, so it is the value a new BagItemType field starts with.
/// </summary>
public enum BagItemType
{
	NONE_BAG_TYPE,
	Generic,
	Equement,
	Skill,
	Book
}

public enum BindPointType
{
	HitPoint,
	RightHand,
	Chest,
	Head,
	Root,
	LeftHand,
	LeftFoot,
	RightFoot,
	Whole,
	Weapon
}

/// <summary>
/// Declared without an access modifier, so unlike the public enums around it this one is internal
/// to its assembly.
/// </summary>
enum BuffId
{
	buff_id_relive = 85
}

public enum BuyItemType
{
	items,
	packageSpace,
	warehouseSpace,
	pShopSpace,
	shop
}

/// <summary>
/// Four delegate types share the name Callback and differ only in generic arity, from no argument
/// up to three typed arguments; the number of type arguments written picks which one is meant.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

public enum DelayActionType
{
	None,
	DamageAction,
	UnderAttackAction,
	MonsterRespawn
}

public enum DownloadState
{
	Waiting,
	Downloading,
	Success,
	Fail
}

public enum EffectOrigin
{
	Default,
	Rebound,
	DamageToHp,
	SkillRecovery
}

public enum EquipBindPoint
{
	EquipHead,
	EquipUpperArm,
	EquipArm,
	EquipRightHand,
	EquipLeftHand,
	EquipBack,
	EquipName,
	EquipChest,
	EquipRoot,
	EquipLeftfoot,
	EquipRightfoot,
	EquipWhole,
	EquipWeapon,
	EquipEffectHead,
	EquipEffectRightHand,
	EquipEffectLeftHand
}

public enum FadeInOutStatus
{
	In,
	Out,
	InOut,
	In_OutAfterCollision,
	InAfterCollision,
	OutAfterCollision,
	InOutAfterCollision
}

public struct FashionEquip
{
	public uint equipid;
	public int pos;
}

public enum FlyActionSpecType
{
	None,
	StartUp,
	UpIsOneStartFly,
	UpMoreThanOneStartFly,
	ShortDownStart,
	LongDownStart,
	DownLoop,
	DownEnd,
	TurnAround,
	UpsideDown,
	Driveleg
}

/// <summary>
/// Numbering starts at 1, so Up is 1 and FlySpecail is 4, and the 0 a new field holds matches no
/// member.
/// </summary>
public enum FlyActionType
{
	Up = 1,
	Fly,
	Down,
	FlySpecail
}

public enum FlyStateType
{
	Idle,
	Up,
	Fly,
	Down
}

/// <summary>
/// Plain int constants rather than an enum, so levels compare with ordinary int operators (Low &lt;
/// High). Being const, the values are copied into compiled callers, so changing one needs those
/// callers rebuilt.
/// </summary>
public static class GraphicLevel
{
	public const int VeryLow = 0;
	public const int Low = 1;
	public const int Medium = 2;
	public const int High = 3;
}

public enum HeadWordsUsage
{
	PlayerDropBlood,
	MosnterDropBlooad,
	Experience,
	ShellReduceDamage,
	Life,
	BitMapWords
}

public enum HittedType
{
	No_Hitted,
	Hitted,
	Move_Hitted,
	Knockdown,
	Hitair,
	Push,
	Stun
}

public interface IPlatformUpdate
{
	void DoPlatformUpdate(string downLoadURL);
}

public interface IPushMessage
{
	void InitState();
	void NotificationMessageBySeconds(int int_id, string title, string content, int seconds);
	void NotificationMessageByHour(int int_id, string title, string content, int hour, int minutes);
	void CleanAll();
	void CleanPushMesById(int int_id);
}

/// <summary>
/// body is 1 and bag is 2; 0 is unnamed.
/// </summary>
public enum ItemPos
{
	body = 1,
	bag
}

public enum JumpActionType
{
	Up,
	fly,
	down,
	jumptomiddle,
	jumpfrommiddle,
	normal
}

public enum JumpType
{
	None,
	UpDown,
	Middle,
	Normal
}

/// <summary>
/// None is last and equals 7, so a default JumpingState is JumpToMiddle.
/// </summary>
public enum JumpingState
{
	JumpToMiddle,
	JumpFromMiddle,
	JumpNormal,
	JumpUp,
	JumpMove,
	JumpDown,
	jumpOver,
	None
}

public enum LoadType
{
	character,
	monster,
	audio,
	particle
}

[System.Serializable]
public enum LookAtMode
{
	AllLookAt,
	LockExcepY
}

public enum MessengerMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER
}

public enum MoveType
{
	FollowTarget,
	Bullet,
	BulletNoCollider
}

/// <summary>
/// Copying a Msg copies the array reference, so every copy reads and writes the same bytes.
/// </summary>
public struct Msg
{
	public byte[] structMsgArray;
	public uint msgType;
	public NetSocket.Request.Iclient_requst icr;
}

public enum ObjectState
{
	Idel,
	Run,
	Death,
	Relive,
	Attack,
	Knockdown,
	Stun,
	Born,
	Push,
	Lock,
	Float,
	Jump
}

/// <summary>
/// Members Null through Mount have the same names and values (0 to 17) as eEntityType, so casting
/// between the two keeps those names; Baobao (18) has no counterpart there.
/// </summary>
public enum ObjectType
{
	Null,
	Monster,
	Assistant,
	MajorCharacter,
	RemoteCharacter,
	Npc,
	DropItem,
	Goddess,
	Trap,
	ParticleTrigger,
	Boss,
	Elf,
	Summon,
	BreakableObj,
	Flywheel,
	ModelObj,
	FairyLandGaurd,
	Mount,
	Baobao
}

public delegate bool OnPickupFilter(dropItem itm);
public delegate void OnclickChangeSkill(int skillid);

public enum PKStateType
{
	Peace,
	Whole,
	Team,
	School,
	Force
}

public enum PopTipMsgType
{
	SYSMSG_TYPE_CENTER1,
	SYSMSG_TYPE_CENTER2,
	SYSMSG_TYPE_CENTER3,
	SYSMSG_TYPE_RB1,
	SYSMSG_TYPE_RB2,
	SYSMSG_TYPE_MSGBOX,
	SYSMSG_TYPE_RB3,
	SYSMSG_TYPE_FUNBAR2,
	SYSMSG_TYPE_FUNBAR3,
	SYSMSG_TYPE_MSG_DELETE,
	SYSMSG_TYPE_MIDMSG
}

public enum PositionType
{
	None,
	Bag,
	Body,
	Shortcut,
	Other,
	Shop,
	TempWare,
	WareHouse,
	Sale,
	Consume
}

public struct PushBossMsgInfo
{
	public int id;
	public int type;
	public string title;
	public string content;
	public long deletaseconds;
}

public enum RandomMoveCoordinates
{
	None,
	XY,
	XZ,
	YZ,
	XYZ
}

public enum SKillBtnState
{
	Locked = 1,
	ReadyToUnlock,
	Unlocked
}

/// <summary>
/// Values are explicit or follow the previous member: Monster is 10 after Line = 9, RangeWeapon and
/// Avatar are 12 and 13 after MeleeSelect = 11, and Npc through NGui_mis are 21 to 24 after
/// ProtectArea = 20. Declaration order is not numeric order, and every value falls between 4 and
/// 31.
/// </summary>
public enum SceneLayer
{
	UI = 5,
	Item = 16,
	DropItem = 19,
	Water = 4,
	RemotePlayer = 14,
	Player = 8,
	Line = 9,
	Monster,
	MeleeSelect = 11,
	RangeWeapon,
	Avatar,
	Plant = 18,
	ProtectArea = 20,
	Npc,
	Ground,
	NGui,
	NGui_mis,
	Loading = 31,
	Earth = 17
}

public enum SceneTag
{
	Monster,
	Player,
	RemotePlayer
}

public enum Sex
{
	Girl,
	Boy
}

public enum SkillClassId
{
	under_attack = 3
}

public enum SkillEffectType
{
	Default,
	Miss,
	Crit,
	Excellent,
	Double
}

/// <summary>
/// Values are explicit and not in declaration order: bowman (30101) sorts below master (40101).
/// </summary>
public enum SkillId
{
	skill_id_hand_on_warrior = 20101,
	skill_id_hand_on_master = 40101,
	skill_id_hand_on_bowman = 30101,
	skill_id_hand_under_attack = 30001
}

public enum SkillRangeType
{
	NoTarget,
	Target,
	Point
}

public enum SkillTargetType
{
	None,
	enemy,
	Ally,
	other,
	Self
}

public enum SkillTargetTypeId
{
	single,
	range,
	self,
	self_around,
	bullet
}

public enum SkillTypeId
{
	passivity,
	initiative,
	ring
}

public enum SpawnType
{
	Earth,
	Mesh,
	Single,
	Square
}

public enum SpecialNameColorType
{
	none,
	yellow,
	blue
}

public enum StateType
{
	State = 1,
	BlessState
}

public delegate void StopRecordDo(string path, uint time, bool isupload);

public enum SystemMessageArea
{
	ChatArea,
	TopRoll,
	CenterRollUp
}

public enum TargetType
{
	Self,
	Other
}

/// <summary>
/// The third parameter has a default of false, so calls through this delegate type may leave it
/// out.
/// </summary>
public delegate Cross.Variant _rankIndexDataObj(NetSocket.Request.s2c_get_rank_info_res objRankData, int iIndex, bool bIsRnkv = false);
public delegate Cross.Variant _titleIndexDataObj();
/// <summary>
/// Every member has an explicit value from 0 to 13, so reordering members here does not change any
/// value.
/// </summary>
public enum bonus_type
{
	bonus_type_new_man = 0,
	bonus_type_every_day = 1,
	bonus_type_login = 2,
	bonus_type_key = 3,
	bonus_type_first_recharge = 4,
	bonus_type_vip = 5,
	bonus_type_single_recharge = 6,
	bonus_type_today_recharge = 7,
	bonus_type_equip = 8,
	bonus_type_level = 9,
	bonus_type_mount = 10,
	bonus_type_threedays_recharge = 11,
	bonus_type_atkcity = 12,
	bonus_type_fight = 13
}
public enum eAiConditionType
{
	monster_ai_condition_none = 0,
	monster_ai_condition_HP = 1,
	monster_ai_condition_fivepos = 2,
	monster_ai_condition_tenpos = 3,
	monster_ai_condition_animosity = 4,
	monster_ai_condition_selfstate = 5,
	monster_ai_condition_selfpos = 6,
	monster_ai_condition_master = 7,
	monster_ai_condition_nomaster = 8,
	monster_ai_condition_pktime = 9,
	monster_ai_condition_enemystate = 10, //怪物处于某种状态
	monster_ai_condition_target_hp = 11, //自己的目标血量
	monster_ai_condition_target_defend = 12, //自己的目标防御
	monster_ai_condition_target_attack = 13, //自己的目标攻击
	monster_ai_condition_hp_percent = 14 //怪物自身血量，万分比
}

/// <summary>
/// Most members are numbered implicitly. Adding, removing or moving a member shifts the value of
/// each member after it, up to the next explicit initializer.
/// </summary>
public enum eAttributeType
{
	Default = 0,
	Physique,
	Power,
	Intelligence,
	Dexterity,
	Defence,
	HPRecover,
	MPRecover,
	DamageResistRate,
	MoveSpeed,
	AttackSpeed,
	MagicDefense,
	ResistantFire,
	ResistantPoison,
	ResistantIce,
	ResistantElec,
	MagicDefenseIncrease,
	ResistantWind,
	DefenseIncrease,
	Attack,
	MaxAttack,
	UpMagicAttackRate,
	MinMagicAttack,
	MaxMagicAttack,
	CriticalRate,
	CriticalDamage,
	ExcellentHitRate,
	ExcellentHitDamage,
	ReduceDamageTime,
	PickDistance,
	AbsorbDamageRate,
	DoubleDamageRate,
	IgnoreDefence,
	AttackUpPowerRate,
	AttackUpPowerByLevel,
	MaxHPIncrPercent,
	MaxMPIncrPercent,
	ReboundDamageRate,
	KillCoinIncrPercent,
	ReboundDamageProb,
	PhysicalAttackIncrRate,
	MagicAttackIncrRate,
	KillHPRecover,
	KillMPRecover,
	ReduceDamage,
	ReduceNeedPower,
	ReduceNeedDex,
	PKCamp,
	ForgeLuck,
	MPIncrPoint,
	HPIncrPoint,
	FullHPRecoverRate,
	FullMPRecoverRate,
	KillExpIncrPercent,
	IgnoreDrains,
	VIPState,
	SuperProtect,
	ReduceHPPercent,
	ExpGainRate,
	ForbidTransmit,
	MountSpeed,
	aaa,
	CurrHP,
	CurrMP,
	Chaos,
	DamageAdditionRate,
	Relive,
	DamageToHP,
	DamageAssimilateHP,
	ReboundElecDamage,
	ReboundFireDamage,
	Paralysis,
	DeepCold,
	LifeLight,
	ProtectLight,
	FightLight,
	/// <summary>
	/// The explicit 80 restarts numbering after FightLight (75), so 76 to 79 are unnamed. Counting
	/// on from here puts temp132 at 132 and Stun at 141.
	/// </summary>
	MaxAttack2 = 80,
	MaxMagicAttack2,
	AttackSuccessRate,
	DesperateVitality,
	ForWarriorDamageAddition,
	ForWarriorExtraDamage,
	WarriorDamageResist,
	ForMagicianDamageAddition,
	ForMagicianExtraDamage,
	MagicianDamageResist,
	ForArcherDamageAddition,
	ForArcherExtraDamage,
	ArcherDamageResist,
	ForWarriorAttackDodge,
	ForMagicianAttackDodge,
	ForArcherAttackDodge,
	ForWarriorAttackHitUp,
	ForMagicianAttackHitUp,
	ForArcherAttackHitUp,
	FireDamageAdd,
	IceDamageAdd,
	ElecDamageAdd,
	WindDamageAdd,
	bbb,
	DamageToMana,
	ElementalResistance,
	IncreasePower,
	IncreaseIntelligence,
	IncreaseDexterity,
	IncreasePhysique,
	IncreaseAttckSpeed,
	HitRate,
	Dodge,
	IncreaseHitRate,
	IncreaseDodge,
	DamageAddition,
	DamageResist,
	DamageRebound,
	HpAbsorb,
	IncreasesHp,
	IncreasesAttack,
	IncreasesDefence,
	IncreasesCriticalDamage,
	IncreasesExcellentHitDamage,
	IncreasesMoveSpeed,
	IncreasesAttackSpeed,
	DamageAbsorb,
	DefenceIgnore,
	DamageReflectionRate,
	LuckyHit,
	DamageDealtToHp,
	DamageReflection,
	temp132,
	ReduceCriticalDamage,
	ReduceExcellentHitDamage,
	AdvancedRecoveryHp,
	RecoveryLifeAfterEachKill,
	Unbeatable,
	RemoveNegativeSpeed,
	RecoverySpeed,
	Cleansing,
	Stun
}

public enum eBagItemClassifyType
{
	None,
	All,
	Equip,
	Material,
	Medicine,
	Gem,
	Food,
	Special,
	Others
}

public enum eCameraState
{
	Normal = 0,
	LockOtherTarget
}

public enum eDeviceQualityLevel
{
	LowGrade,
	MiddleGrade,
	HightGrade
}

public enum eEntityState
{
	Normal = 0,
	Mount,
	Anger,
	Fly
}

public enum eEntityType
{
	Null = 0,
	Monster,
	Assistant,
	MajorCharacter,
	RemoteCharacter,
	Npc,
	DropItem,
	Goddess,
	Trap,
	ParticleTrigger,
	Boss,
	Elf,
	Summon,
	BreakableObj,          // 可破坏的物体
	Flywheel,              // 飞轮
	ModelObj,              // 模型物体
	FairyLandGaurd,        // 桃花岛侍卫
	Mount,				   // 座骑
}

public enum eExcellentType
{
	none,
	fixed_attr,
	need_rand,
	need_identify
}

public enum eJobClassifyType
{
	Warrior = 1,
	Bowman,
	Master
}

/// <summary>
/// All seven members carry explicit values 0 to 6, matching their position.
/// </summary>
public enum eMonsterAiParam
{
	monster_ai_param_0_ = 0,
	monster_ai_param_1_ = 1,
	monster_ai_param_2_ = 2,
	monster_ai_param_3_ = 3,
	monster_ai_param_4_ = 4,
	monster_ai_param_5_ = 5,
	monster_ai_param_6_ = 6
}

/// <summary>
/// Values run from Normal 1 to WeakBoss 5, then StrongBoss jumps to 8, so 0, 6 and 7 are unnamed.
/// </summary>
public enum eMonsterType
{
	Normal = 1,
	Advanced,
	Boss,
	WorldBoss,
	WeakBoss,
	StrongBoss = 8
}

public enum eMouseState
{
	None,
	Tacitly,
	OneKeySell,
	Attick,
	Spilte,
	Destroyed,
	Draw,
	Max
}

public enum eRangeType
{
	Single,
	TargetCircleAround,
	Line,
	Sector,
	SelfCircleAround,
	Bullet,
	SelfRectAround,
	selfCircleforward
}

public enum eReadyState
{
	Normal = 0,
	Mount,
	Fast,
	Fly,
	Swimming,
	HideMount,
	HugNpc,
	Taitan
}

/// <summary>
/// ShaderEffctUpdate returns to None after Reset. PlayMonsterHitEffect starts MonsterHit.
/// PlayMonsterFadeShaderEffect picks a fade time and curve only for MonsterFadeIn and
/// MonsterFadeOff.
/// </summary>
public enum eShaderEffectType
{
	None,
	MonsterHit,
	MonsterFadeOff,
	MonsterFadeIn,
	PlayerHit,
}

public enum eSkillTargetType
{
	Single,
	Range,
	Self,
	SelfAround,
	Bullet
}

public enum eTriggerType
{
	Animation,
	Particle,
	GameObject
}

/// <summary>
/// The field shares its name with its type, tar. Copies of a festact share one dictionary, and a
/// default festact holds null.
/// </summary>
public struct festact
{
	public System.Collections.Generic.Dictionary<uint, tar> tar;
}

public struct km
{
	public uint monid;
	public uint cnt;
}

public struct misline
{
	public uint lineid;
	public uint curmis;
}

public struct msgStruct
{
	public string str;
	public float time;
	public UnityEngine.Vector3 gap;
}

public struct msg_modatts
{
	public uint id;
	public uint flvl;
	public uint fp;
}

public struct msg_modcnts
{
	public uint id;
	public uint cnt;
}

public struct bzrmv
{
	public uint id;
}

/// <summary>
/// Both lists are references shared by every copy of the struct, and a default-initialized
/// clanracts has them null.
/// </summary>
public struct clanracts
{
	public uint id;
	public bool over;
	public System.Collections.Generic.List<ranks> ranks;
	public System.Collections.Generic.List<uint> gotawd;
}

public struct colm
{
	public uint monid;
	public uint cnt;
}

public struct del_education
{
	public uint id;
	public uint line;
	public uint line_lvl;
	public uint expire;
}
