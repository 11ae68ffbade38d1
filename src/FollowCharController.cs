/*
 * Keeps a pet or baby model near a master BaseController and has it wander around that master.
 * Spawn builds the model, places it beside the master and calls SetMaster, which takes the
 * movement speed from the master's base speed. Each frame, Update runs the speech timers and
 * _updateMove, which steps toward targetPosition. The remaining work runs at most once per
 * timertick: it snaps the model to the terrain, sets automovespeed, and picks new wander points
 * through selfRun. selfRun hands a point to AddPathNode and then MoveToTargetPos, and _updateMove
 * switches back to idle when that point is reached.
 */
using System;
using Cross;
using Nordarix;
using ResoureManage;
using UnityEngine;

public class FollowCharController : BaseController
{
    /// <summary>
    /// Followed master; Update dereferences it on every throttled tick once components are
    /// initialised, and the speech logic checks its ObType.
    /// </summary>
    public BaseController _followChar;
    /// <summary>
    /// World units; config values arrive in hundredths, so a "distance" of 200 becomes 2.0.
    /// </summary>
    private float _followDistance = 2f;
    private Variant followConfig;
    /// <summary>
    /// Multiplier applied to the follow distance in isCloseToFolloww while this object is idle, so
    /// a stopped pet counts as close from slightly farther away.
    /// </summary>
    protected float standFactor = 1.2f;
    protected System.Action _onReachFun;
    public bool showShadow;
    /// <summary>
    /// Absolute Time.time after which a new wander point may be picked while the master runs; it is
    /// spaced _runFollowtm apart.
    /// </summary>
    protected float _nextFollowRunTm;
    protected float _runFollowtm = 0.5f;
    /// <summary>
    /// Absolute Time.time after which a new wander point may be picked while the master is idle; it
    /// is spaced _runseltm plus a random rest apart.
    /// </summary>
    protected float _nextSelfRunTime;
    protected float _runseltm = 8f;
    /// <summary>
    /// Time of the latest startIdleMode call; funny idle starts funnyIdleDelay seconds after it.
    /// </summary>
    protected float _lastEnterIdleTime;
    protected bool _funnyidle;
    protected float _randtm = 0.5f;
    protected bool _canSelfRun = true;
    protected float _runrange = 2f;
    protected float funnyIdleDelay = 1f;
    protected bool _idleMode = true;
    /// <summary>
    /// Lerp rate used by SmoothRotate; it is multiplied by Time.deltaTime.
    /// </summary>
    private float smoothSpeed = 15f;
    protected bool isAutoMove;
    protected Vector3 targetPosition;
    private float initialSpeed;
    public float automovespeed;
    protected float stopDistance;
    private float timertick = 0.2f;//idle时经过timertick时间后，重新设定一次寻路
    /// <summary>
    /// Absolute Time.time before which everything in Update after _updateMove is skipped.
    /// </summary>
    private float timer;
    /// <summary>
    /// Absolute time of the next speech, so the first one comes once Time.time passes 60 seconds.
    /// </summary>
    private float _nextSpeakTm = 60;
    /// <summary>
    /// Speech interval in seconds, read from the language table entry "PandaSpeakTM" (default "1")
    /// through Convert.ToInt32.
    /// </summary>
    private float _Speaktm = Convert.ToInt32(SystemManager.database.GetLanguagePark("PandaSpeakTM", "1"));
    private float _thisSpeakTm;
    /// <summary>
    /// Seconds a speech stays up before stoptalking ends it.
    /// </summary>
    private float _destroySpeakTm = 8;
    private bool needdestroy;
    // Made by the master's PetsManager: the pet's or baby's model beside the master, following it.
    public void Spawn(BaseController master, int modelID, ObjectType type)
    {
        ObType = type;
        MainObject = gameObject;
        CacheTrans = transform;
        modelId = modelID;
        // The model instance is taken straight from the asset bundle load result, so it must be
        // available synchronously here.
        CoreModel = GameManager.assetBundleNew.CreateModelAB(modelID, false, true).objInst as GameObject;
        CoreModel.transform.parent = transform;
        CoreModel.transform.localPosition = Vector3.zero;
        // Starts the pet _followDistance units along world +X from the master, e.g. 2 units with
        // the default.
        transform.position = master.CacheTrans.position + Vector3.right * _followDistance;
        isModelSpawnedOver = true;
        components.attr = new AttributeInfo(this);
        IsInitial = true;
        ModelReadyInit();
        // Called last because SetMaster reads the master's components.attr to derive initialSpeed.
        SetMaster(master);
    }

    public void SetMaster(BaseController bc)
    {
        _followChar = bc;
        // Wander speed is 1.2 times the master's base speed, e.g. 5 gives 6; Update copies it into
        // automovespeed.
        initialSpeed = _followChar.components.attr.mBaseAttrib.speed * 1.2f;
    }

    public void SetFollowConfig(Variant _followConf)
    {
        // Config integers are scaled: "distance", "range" and "runtm" by 0.01 and "randtm" by
        // 0.001, so a "randtm" of 500 becomes 0.5 seconds.
        if (_followConf.ContainsKey("distance"))
        {
            SetFollowDistance(_followConf["distance"]._int * 0.01f);
        }
        // Range, timing and shadow keys are read only when "selfrun" is true; otherwise
        // _canSelfRun keeps its current value.
        if (_followConf.ContainsKey("selfrun") && _followConf["selfrun"]._bool)
        {
            if (_followConf.ContainsKey("range"))
            {
                _runrange = _followConf["range"]._int * 0.01f;
            }
            if (_followConf.ContainsKey("runtm"))
            {
                _runFollowtm = _followConf["runtm"]._int * 0.01f;
            }
            if (_followConf.ContainsKey("randtm"))
            {
                _randtm = _followConf["randtm"]._int * 0.001f;
            }
            if (_followConf.ContainsKey("shadow"))
            {
                showShadow = _followConf["shadow"]._bool;
            }
            // A "runtm" of zero or less turns wandering off entirely.
            SetCanSelfRun(_runFollowtm > 0);
        }
    }
    void OnDestroy()
    {
        _followChar = null;
    }
    public BaseController GetFollowChar()
    {
        return _followChar;
    }

    public void SetFollowDistance(float distance)
    {
        _followDistance = distance;
    }

    public float GetFollowDistance()
    {
        return _followDistance;
    }

    public void SetCanSelfRun(bool b)
    {
        _canSelfRun = b;
    }

    protected void startIdleMode()
    {
        // The timestamp is refreshed on every call, so the funny-idle delay counts from the latest
        // arrival.
        _lastEnterIdleTime = Time.time;
        // The funny-idle flag is reset only when coming out of non-idle mode, so repeated calls
        // while idle do not replay the animation.
        if (!_idleMode)
        {
            _idleMode = true;
            _funnyidle = false;
        }
    }

    protected void stopIdleMode()
    {
        _idleMode = false;
        _funnyidle = false;
    }

    protected void startFunnyIdle()
    {
        _funnyidle = true;
        if (AnimState != null)
        {
            AnimState.NpcFunnyIdle();
        }
    }

    protected float getRestTm()
    {
        float ret = 0;
        // Returns a uniform random delay between 0 and _randtm, or 0 when _randtm is not positive.
        if (_randtm > 0)
        {
            ret = UnityEngine.Random.Range(0f, 1f) * _randtm;
        }

        return ret;
    }

    //是否靠近
    protected bool isCloseToFolloww()
    {
        float dis = _followDistance;
        // While idle, the radius grows by standFactor, e.g. 2 × 1.2 = 2.4 units.
        if (ObState == ObjectState.Idel)
        {
            dis *= standFactor;
        }
        Vector2 pos;
        // Compares positions on the XZ plane only, so height differences are ignored.
        pos = new Vector2(CacheTrans.position.x, CacheTrans.position.z);
        Vector2 followPos;
        followPos = new Vector2(_followChar.CacheTrans.position.x, _followChar.CacheTrans.position.z);
        return Vector2.Distance(pos, followPos) < dis;

    }

    protected void selfRun()
    {
        //找到一个可移动的位置,追加到路径队列中来
        Vector3 rundir;
        // With no master transform, the pet's own position becomes the target, so it arrives at
        // once and returns to idle.
        if (_followChar.CacheTrans != null)
        {
            // Only the x and z of a random unit-sphere point are used, so the target lies within 2
            // units of the master horizontally, at the master's height.
            Vector3 dirPos = UnityEngine.Random.onUnitSphere;
            rundir =  new Vector3(_followChar.CacheTrans.position.x + dirPos.x * 2f, 
                                                _followChar.CacheTrans.position.y,
                                                            _followChar.CacheTrans.position.z + dirPos.z * 2f) ;
        }
        else
        {
            rundir = CacheTrans.position;
        }
        AddPathNode(rundir);
    }

	protected void AddPathNode(Vector3 pos)
    {
		// Leaving idle mode clears the funny-idle flag before the move starts.
		stopIdleMode();
        MoveToTargetPos(pos, 5f, 0.1f);
    }

    public void MoveToTargetPos(Vector3 targetPos, float speed, float StopDis = 0.1f)
    {
        // Only stores the goal and switches to the run state and animation; the stepping happens
        // in _updateMove at automovespeed.
        isAutoMove = true;
        targetPosition = targetPos;
        stopDistance = StopDis;
        ObState = ObjectState.Run;
        AnimState.SetAction(mActCodeDefine.run);
    }

    protected void _updateMove()
    {
        if (isAutoMove)
        {
            // The target's height is replaced with the current height, so arrival and stepping are
            // horizontal; terrain height is fixed separately in Update.
            Vector3 targetPos = new Vector3(targetPosition.x, this.transform.position.y, targetPosition.z);
            // On arrival the pet faces the target, its animation speed drops to 0, and it
            // re-enters idle mode so the idle timers in Update take over.
            if (Vector3.Distance(this.transform.position, targetPos) < stopDistance)
            {
                isAutoMove = false;
                this.transform.LookAt(targetPos);
                AnimState.SetMoveSpeed(0f);
                startIdleMode();
                ObState = ObjectState.Idel;
                return;
            }
            AnimState.SetMoveSpeed(1f);
            SmoothRotate(targetPos);
            // MoveTowards never overshoots, so the pet lands exactly on the target if the step is
            // larger than the remaining distance.
            this.transform.position = Vector3.MoveTowards(this.transform.position, targetPos, Time.deltaTime * automovespeed);
        }
    }

    public void SmoothRotate(Vector3 targetPos)
    {
        Vector3 gotoPos = (targetPos - this.transform.position).normalized;
        // Skips rotation when the direction has no horizontal part, e.g. the target is straight
        // above.
        if (Mathf.Abs(gotoPos.x) > 0f || Mathf.Abs(gotoPos.z) > 0f)
        {
            float anglediff = Mathf.Abs(Vector3.Angle(this.transform.forward, gotoPos));
            // Above 5 degrees the rotation eases in by smoothSpeed·deltaTime per frame (about 0.25
            // at 60 fps); within 5 degrees it snaps.
            if (anglediff > 5)
            {
                Vector3 targetDir = targetPos - this.transform.position;
                Quaternion rotation = Quaternion.LookRotation(targetDir, Vector3.up);
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, rotation, smoothSpeed * Time.deltaTime);
            }
            else
            {
                this.transform.LookAt(targetPos);
            }
        }
    }
    public void SetReachHandle(System.Action ac)
    {
        _onReachFun = ac;
    }
    public float GetDisWhthFollow()
    {
        // Missing transforms give 0, which the speed check in Update treats as being close.
        if (_followChar == null || _followChar.CacheTrans == null || CacheTrans == null)
        {
            return 0f;
        }
        else
        {
            return Vector3.Distance(CacheTrans.position, _followChar.CacheTrans.position);
        }
    }
	void Update ()
	{
        // Nothing runs until the base controller reports its components are initialised.
        if (!IsCompInitialed_get)
        {
            return;
        }
        // Speeches run only for a Baobao whose master is the major character.
        if (_followChar != null && _followChar.ObType == ObjectType.MajorCharacter && this.ObType == ObjectType.Baobao)
        {
            UpdateSpeak();
        }
        // Speech expiry and movement run every frame, before the throttle below.
        stoptalking();
        _updateMove();
        // Work below this point runs at most once per timertick (0.2 s).
        if (timer > Time.time)
        {
            return;
        }
        if (IsCompInitialed_get)
        {
            // Snaps the object onto the terrain height under its current position.
            MainObject.transform.position = TerrainWorldManager.RaycastPos(MainObject.transform.position);
        }
        timer = Time.time + timertick;
        if (!IsCompInitialed_get)
        {
            return;
        }

        // Distance threshold is 1.5 times the follow distance, e.g. 3 units for the default 2.
        float MaxDis = _followDistance * 1.5f;
        if (GetDisWhthFollow() > MaxDis)
        {
            SetMoveSpeed(initialSpeed * 1f);
        }
        else
        {
            SetMoveSpeed(initialSpeed);
        }
        // While the master runs, a fresh point near the master is picked every _runFollowtm
        // seconds, e.g. every 0.5 s by default.
        if (_followChar.ObState == ObjectState.Run)
        {
            if (_canSelfRun)
            {
                if (Time.time <= _nextFollowRunTm)
                {
                    return;
                }
                _nextFollowRunTm = Time.time + _runFollowtm;
                selfRun();
            }
        }
        else
        {
            //跟随的状态变成idle状态，
            if (_idleMode && _canSelfRun)
            {
                // Funny idle is triggered once, funnyIdleDelay seconds after idle mode was last
                // entered.
                if (!_funnyidle)
                {
                    if (Time.time > _lastEnterIdleTime + funnyIdleDelay)
                    {
                        startFunnyIdle();
                    }
                }
                if (Time.time <= _nextSelfRunTime)
                {
                    return;
                }
                // Next idle wander is due after 8 seconds plus up to _randtm, e.g. 8 to 8.5
                // seconds with defaults.
                _nextSelfRunTime = Time.time + getRestTm() + _runseltm;
                selfRun();
            }
        }
	}

    void UpdateSpeak() 
    {
        // The schedule advances from its previous value rather than from now, so speeches stay on
        // a fixed grid of _Speaktm seconds.
        if (Time.time > _nextSpeakTm)
        {
            speak();
            _thisSpeakTm = Time.time;
            _nextSpeakTm += _Speaktm;
        }
    }

    void stoptalking() 
    {
        // Ends the speech _destroySpeakTm seconds after it began and clears the flag so this
        // happens only once.
        if (needdestroy && Time.time > _thisSpeakTm + _destroySpeakTm)
        {
            dontSpeak();
            needdestroy = false;
        }
    }

    void SetMoveSpeed(float value)
    {
        automovespeed = value;
    }

    void speak()
    {
        // Passes true to ElfSpeak and sets needdestroy, so stoptalking later makes the matching
        // call with false.
        GUIManager.headsDisplay.ElfSpeak(this, true);
        needdestroy = true;
    }
    void dontSpeak()
    {
        GUIManager.headsDisplay.ElfSpeak(this, false);
    }
    
}
