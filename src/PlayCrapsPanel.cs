/*
 * Runs a board-style dice panel. Enabling it loads the server config, builds the tile grid once
 * from the client config and asks the server for the board state. The S2C handlers store that
 * state in _richmanData and refresh the tiles, the gate progress slider, the cooldown label, the
 * remaining-count label and the character's position. A dice result plays the dice animator
 * coroutine, then the step-by-step movement coroutine, and only after both does it send the
 * move-finished request. Update drives the one-second countdown and picks up the character
 * Animator once the model exists, and FrameTimerHeap timers cycle the character's idle animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Welrovo.GameData;
using Welrovo.Util;
using Welrovo.Game;

/// <summary>
/// Tile objects must exist before server data is applied. _createTileFin records this, and
/// S2CRichmanDataBack checks it before calling refreshTileSvrData.
/// </summary>
public class PlayCrapsPanel : PadBase
{
    public UITexture bg;
    public GuiBagItem[] Tips;//0,起点;1,幸运之路;2,倒退之路;3,随机之路;4,终点
    public Transform BoxList;
    public GameObject _eachpoint;
    public TextureManager CurGateSp;//当前关卡图片
    public UILabel CDtime;//距离下次骰子label
    public UILabel leftTimes;//剩余次数label
    public UISlider CurStep;//当前进度条
    /// <summary>
    /// Tile i is named i+1. Step numbers are 1-based, so step n lives at index n-1, as SetPerson
    /// shows.
    /// </summary>
    List<eachpoint> _adventureStepTileArr;//所有步骤列表

    /// <summary>
    /// Stays null until the first S2CRichmanDataBack. The other S2C handlers, isEndStep and
    /// throwTmclear read or write it directly, so they depend on that first message having arrived.
    /// </summary>
    rich__man_data _richmanData;//服务器数据（当前地图编号等）
    public GuiModelBag RoleBag;//小人模型
    public Transform RoleTrs;
    public BuyTimesPanel BuyPage;
    public Animator animator;
    public Animator Shaizi;//骰子动作
    public GameObject ShaiziTrs;//骰子动作遮罩
    /// <summary>
    /// Loaded on first need by RefreshAdventureInfo, getMaxCur_gate and getAdventureLvlStep, so any
    /// of them may be the first to fill it.
    /// </summary>
    Cross.Variant _richmanConfData;//配置数据
    /// <summary>
    /// Extra tile-index offset used by _Rotation. It is 14 when a move starts at step 16 and 0
    /// otherwise.
    /// </summary>
    int Diff = 0;
    /// <summary>
    /// Remaining cooldown in seconds. setnext_throw_tm sets it and CountTime lowers it by one each
    /// second.
    /// </summary>
    int _oldadventTm;//倒计时
    public GameObject[] getLables;//通关标识    
    /// <summary>
    /// Grid pitch in local units. A grid coordinate of 1 maps to 0, so each further coordinate adds
    /// one pitch.
    /// </summary>
    float STEP_LEN = 53f;//单个间隔长度
    /// <summary>
    /// Set only by playPlayerMoveEff. A non-empty list makes later calls return without doing
    /// anything.
    /// </summary>
    List<Cross.Variant> _movePath;//移动步骤列表
    Action _finfun;//移动结束回调
    bool _isplay = false;//是否在播骰子动画

    bool _firstCome = true;//是否第一次打开界面
    bool _resetui = false;
    /// <summary>
    /// Set once CreateAdventureStepTile has filled the tile list; server data refreshes the tiles
    /// only after this.
    /// </summary>
    bool _createTileFin = false;
    protected override void OnEnable()
    {
        base.OnEnable();
        // Runs before the background load, so the server request goes out on every enable.
        RefreshAdventureInfo();

        // The texture arrives through the callback, possibly after OnEnable returns. OnDisable
        // unloads it under the same key.
        LuaHelper.LoadTexture("jhqy", (tex) => bg.mainTexture = tex);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        LuaHelper.UnloadObject("jhqy", false);
    }
    //创建步骤列表
    public void CreateAdventureStepTile(List<Cross.Variant> arr)
    {
        // Replaces the list reference each time it is called. The tile GameObjects already under
        // BoxList are not touched here.
        _adventureStepTileArr = new List<eachpoint>();
        for (int i = 0; i < arr.Count; i++)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(_eachpoint);
            obj.transform.parent = BoxList;
            obj.SetActive(true);
            obj.transform.localScale = Vector3.one;

            eachpoint _eachp = obj.GetComponent<eachpoint>();
            obj.name = (i + 1).ToString();
            _eachp.idx = i;
            // Example: potx 3 and poty 2 give posx (3-1)*53 = 106 and posy (2-1)*-53 = -53. Y is
            // negated so that higher row numbers sit lower on screen.
            _eachp.posx = (arr[i]["potx"]._int32 - 1) * STEP_LEN;
            _eachp.posy = (arr[i]["poty"]._int32 - 1) * -STEP_LEN;

            _adventureStepTileArr.Add(_eachp);

            obj.transform.localPosition = new Vector3(_eachp.posx, _eachp.posy, 1);
        }
        // Puts the character on the first tile. An empty arr makes this index out of range.
        RoleTrs.position = _adventureStepTileArr[0].transform.position;
        // Spawns the model under RoleTrs; Update later takes the Animator from RoleTrs's first
        // child.
        RoleBag.SpawnGuiCharModel(RoleTrs, PlayerManager.characterInfo.carr, (int)PlayerManager.characterInfo.sex,
                                    PlayerManager.characterInfo.clothing, PlayerManager.characterInfo.weapon_right_, 50,
                                   PlayerManager.characterInfo.isEduCloth, PlayerManager.characterInfo.isEduWeapon);
        _createTileFin = true;
    }
    public override void ShowPad(bool isShow)
    {
        base.ShowPad(isShow);

        for (int i = 0; i < Tips.Length; i++)
        {
            // Assigns fixed values to the first four tip slots; the end slot at index 4 is not set
            // here.
            Tips[0].SetValue(571);
            Tips[1].SetValue(642);
            Tips[2].SetValue(643);
            Tips[3].SetValue(641);
        }
        // Resets the dice Animator's "ready" parameter, but only when the Animator is active,
        // because an inactive Animator would not take the value.
        if (Shaizi != null && Shaizi.isActiveAndEnabled)
            Shaizi.SetInteger("ready", 6);
    }
    //刷新每一步的显示
    public void RefreshAdventureStepTile(List<Cross.Variant> arr)
    {
        // Clears every tile first, so tiles past arr.Count are left empty. An arr longer than the
        // tile list would index past its end.
        for (int i = 0; i < _adventureStepTileArr.Count; i++)
        {
            _adventureStepTileArr[i].ClearTile();
        }
        for (int i = 0; i < arr.Count; i++)
        {
            _adventureStepTileArr[i].SetConfData(arr[i]);
        }
    }

    //每次请求之前刷新数据
    void RefreshAdventureInfo()
    {
        if (_richmanConfData == null)
        {
            _richmanConfData = Welrovo.Game.LoadConfigManager.svrGeneralConfig.Get_richman();
        }
        // On the first enable it builds the tiles and sends a request only if no server data is
        // held yet. Every later enable always sends a request.
        if (_firstCome)
        {
            _firstCome = false;

            //创建步骤表
            CreateSteptile();
            if (_richmanData == null)
            {
                GameDataManager.playerFunData.getRichman(1, 1, false);
            }
            string BndDataStr = SystemManager.database.GetLanguagePark("ui_text", "adventureBndStr");
            string YbDataStr = SystemManager.database.GetLanguagePark("ui_text", "adventureYbStr");
            string describInfoStr = SystemManager.database.GetLanguagePark("ui_text", "adventureRuleStr");
            BndDataStr = LoadConfigManager.clientGeneralConfig.TransToSuperText(BndDataStr);
            YbDataStr = LoadConfigManager.clientGeneralConfig.TransToSuperText(YbDataStr);
            describInfoStr = LoadConfigManager.clientGeneralConfig.TransToSuperText(describInfoStr);
        }
        else
        {
            //根据服务器数据请求表
            GameDataManager.playerFunData.getRichman(1, 1, false);
        }
    }
    /// <summary>
    /// Counts the non-null entries in the config "level" array, e.g. four levels give 4. The result
    /// is the denominator of the progress slider.
    /// </summary>
    int getMaxCur_gate()
    {
        if (_richmanConfData == null)
        {
            _richmanConfData = Welrovo.Game.LoadConfigManager.svrGeneralConfig.Get_richman();
        }
        List<Cross.Variant> levelArr = _richmanConfData["level"]._arr;
        int maxGate = 0;
        for (int i = 0; i < levelArr.Count; i++)
        {
            Cross.Variant level = levelArr[i];
            if (level != null)
            {
                maxGate++;
            }
        }
        return maxGate;
    }
    /// <summary>
    /// 创建步骤表并初始化
    /// </summary>
    void CreateSteptile()
    {
        // The grid layout comes only from the first entry's "info" list. Per-gate step content is
        // applied on top later by refreshTileSvrData.
        List<Cross.Variant> arr = LoadConfigManager.clientGeneralConfig.getGeneralrichman();

        CreateAdventureStepTile(arr[0]["info"]._arr);
    }
    /// <summary>
    /// 获取服务器数据 刷新显示
    /// </summary>
    void refreshTileSvrData()
    {
        // Until the server state arrives there is nothing to map onto the tiles.
        if (_richmanData == null) return;

        int curGate = (int)_richmanData.cur_gate;
        int curstep = (int)_richmanData.cur_step;

        // The step list is chosen by the current gate number, and analyConfData turns it into
        // display data index-for-index.
        List<Cross.Variant> Arr = getAdventureLvlStep(curGate);//讲表格导入到Arr

        List<Cross.Variant> showArr = analyConfData(Arr);
        RefreshAdventureStepTile(showArr);
        _setCurGateSpName(curGate, curstep);
        // Example with 4 gates: on gate 2 and not on its end step, (2-1)/4 = 0.25. On gate 2's end
        // step, 2/4 = 0.5.
        float e = !isEndStep(curstep) ? ((float)(curGate - 1) / (float)getMaxCur_gate()) : ((float)curGate / (float)getMaxCur_gate());

        CurStep.value = e;
    }
    //当前关卡的名字和所在图片  （保留）
    void _setCurGateSpName(int gate, int step)
    {
        // Only gates 1 to 4 have a texture; any other value keeps whatever texture was loaded
        // before.
        if (gate == 1)
            CurGateSp.LoadTextureNow("chuchujianghu");
        if (gate == 2)
            CurGateSp.LoadTextureNow("niudaoxiaoshi");
        if (gate == 3)
            CurGateSp.LoadTextureNow("dengtangrushi");
        if (gate == 4)
            CurGateSp.LoadTextureNow("dengfengzaoji");
        _SetCurGateGetlable(gate, step);
    }
    //设置关卡通关标识
    void _SetCurGateGetlable(int gate, int step)
    {
        if (getLables == null) return;
        // Labels for gates before the current one are shown and the rest hidden. For example, gate
        // 3 shows labels 0 and 1 and hides label 2 onward.
        for (int i = 0; i < gate - 1; i++)
        {
            if (i < getLables.Length && getLables[i] != null && !getLables[i].activeSelf)
            {
                getLables[i].SetActive(true); 
            }
        }
        for (int i = gate - 1; i < getLables.Length; i++)
        {   
            if (i < getLables.Length && getLables[i] != null && getLables[i].activeSelf)
            {   
                getLables[i].SetActive(false);
            }
        }
        // On the last gate its own label is also shown, but only once the character stands on that
        // gate's end step.
        if (gate == getLables.Length)
        {
            if (isEndStep(step))
            {
                if (getLables[getLables.Length - 1] != null && !getLables[getLables.Length - 1].activeSelf)
                {
                    getLables[getLables.Length - 1].SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// 从导表中读取数据
    /// </summary>
    /// <param name="anaArr"></param>
    /// <returns></returns>
    List<Cross.Variant> analyConfData(List<Cross.Variant> anaArr)
    {
        // Builds one display variant per config step with an id and, where they apply, img, awd,
        // tips, cnt and state. The order of the checks matters: id 1 is always the start even if
        // it has other keys, and is_end wins over any tp.
        List<Cross.Variant> showArr = new List<Cross.Variant>();
        for (int i = 0; i < anaArr.Count; i++)
        {
            Cross.Variant one = new Cross.Variant();
            Cross.Variant anaData = anaArr[i];
            one["id"] = anaData["id"]._int;
            string tips = string.Empty;
            if (anaData["id"]._int == 1)
            {//起点
                one["img"] = "startImg";
                showArr.Add(one);
                continue;
            }
            if (anaData.ContainsKey("is_end"))
            {//终点
                one["img"] = "endImg";
                showArr.Add(one);
                continue;
            }
            // tp 1 with an award shows only the first item of the first award entry, repacked as
            // tpid, cnt and bnd.
            if (anaData.ContainsKey("awd") && anaData["tp"]._int == 1)
            {//好运格子
                Cross.Variant goodEvent = anaData["awd"][0];
                if (goodEvent.ContainsKey("itm"))
                {
                    Cross.Variant goodItem = goodEvent["itm"][0];
                    Cross.Variant singleItem = new Cross.Variant();

                    singleItem = APP.createGroup("tpid", goodItem["id"], "cnt", goodItem["cnt"]._int, "bnd", goodItem["bnd"]);
                    one["awd"] = singleItem;
                }
                showArr.Add(one);
                continue;
            }

            // A tp 2 or 4 entry with no "cnt" falls through to the later checks and normally ends
            // up with empty tips.
            if (anaData.ContainsKey("tp") && (anaData["tp"]._int == 2 || anaData["tp"]._int == 4))
            {//前进|后退 
                if (anaData.ContainsKey("cnt"))
                { 
                    // The direction is looked up by list position i+1, not by the entry's id, so
                    // position and step number are assumed to match.
                    Cross.Variant dircData = LoadConfigManager.clientGeneralConfig.GetRichmanStepInfo(i + 1);
                    if (dircData != null)
                    {
						string nori = string.Empty;
						// Values 1 to 4 choose up, down, left or right, green for tp 2 and red for
						// tp 4. Any other value leaves nori as the empty string.
						switch (dircData["nori"]._int)
                        { 
                            case 1: nori = anaData["tp"]._int == 2 ? "up_green" : "up_red"; break;
                            case 2: nori = anaData["tp"]._int == 2 ? "down_green" : "down_red"; break;
                            case 3: nori = anaData["tp"]._int == 2 ? "left_green" : "left_red"; break;
                            case 4: nori = anaData["tp"]._int == 2 ? "right_green" : "right_red"; break;
                            default:  break;
                        }
                        tips = anaData["tp"]._int == 2 ? SystemManager.database.GetLanguagePark("ui_text", "AdventuregotoNext") : SystemManager.database.GetLanguagePark("ui_text", "AdventuregotoBack");
                        // Fills the localized forward or back template with the step count taken
                        // as a string.
                        tips = DebugTrace.Printf(tips, anaData["cnt"]._str);
						
						// nori starts as string.Empty, so this block runs for every direction
						// value. cnt gets the count with the 步 suffix.
						if (nori != null)
                        {
							one["img"] = nori;
							one["cnt"] = anaData["cnt"]._str + "步";
						}
                    }
                    one["tips"] = tips;
                    showArr.Add(one);
                    continue;
                }
            }

            if (anaData.ContainsKey("tp") && (anaData["tp"]._int == 3))
            {//随机
                one["img"] = "randomimg";
                tips = SystemManager.database.GetLanguagePark("ui_text", "AdventurereStart");
            }
            else if ((anaData.ContainsKey("tp") && (anaData["tp"]._int == 5)) || anaData.ContainsKey("turn_to"))
            {//转到
                one["img"] = "stepturn";
                tips = SystemManager.database.GetLanguagePark("ui_text", "AdventureTurnto");
            }
            else if (anaData.ContainsKey("tp") && (anaData["tp"]._int == 6))
            {//状态
                // Only the first state entry is shown. state_tm is divided by 10 using integer
                // division, so 305 shows as 30.
                Cross.Variant stateData = anaData["state"][0];
                one["img"] = "state";
                one["state"] = "state_" + (string)stateData["tar_state"];
                string descStr = SystemManager.database.GetLanguagePark("UITileBuff", "state_desc_" + stateData["tar_state"]._str);
                string distiTime = SystemManager.database.GetLanguagePark("ui_text", "durationTimeStr");
                string state = SystemManager.database.GetLanguagePark("UITileBuff", "stateStr");
                tips = DebugTrace.Printf(state, descStr) + DebugTrace.Printf(distiTime, (stateData["state_tm"]._int32 / 10).ToString());
            }
            else if (anaData.ContainsKey("tp") && (anaData["tp"]._int == 7) && anaData.ContainsKey("cnt"))
            {//冲法
                one["img"] = "addCntImg";
                tips = SystemManager.database.GetLanguagePark("ui_text", "AdventureAddcnt");
            }
            // Entries that match no branch are still added with empty tips. This keeps showArr
            // aligned with the tile indices used by RefreshAdventureStepTile.
            one["tips"] = tips;
            showArr.Add(one);
        }
        return showArr;
    }
    /// <summary>
    /// 获取当前关卡的格子
    /// </summary>
    /// <param name="lvl"></param>
    /// <returns></returns>
    List<Cross.Variant> getAdventureLvlStep(int lvl)
    {
        if (_richmanConfData == null)
        {//获取配置数据
            _richmanConfData = Welrovo.Game.LoadConfigManager.svrGeneralConfig.Get_richman();
        }
        // Linear search over the levels. The first one whose id equals lvl wins; no match returns
        // null.
        List<Cross.Variant> levelArr = _richmanConfData["level"]._arr;
        for (int i = 0; i < levelArr.Count; i++)
        {
            Cross.Variant level = levelArr[i];
            if (level["id"]._int == lvl)
            {
                return level["step"]._arr;
            }
        }
        return null;
    }
    /// <summary>
    /// 是不是最后一格
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    bool isEndStep(int step)
    {
        // The gate comes from _richmanData, not from a parameter, so this needs server data
        // already present. A step id missing from the list returns false.
        int cur_gate = (int)_richmanData.cur_gate;
        List<Cross.Variant> Arr = getAdventureLvlStep(cur_gate);
        for (int i = 0; i < Arr.Count; i++)
        {
            Cross.Variant one = Arr[i];
            if (one.ContainsKey("id") && (one["id"]._int == step))
            {
                if (one.ContainsKey("is_end"))
                {
                    return true;
                }
                return false;
            }
        }
        return false;
    }
    // 播放骰子动画
    IEnumerator _playDiceEff(int rowNum, Action onfin)
    {
        // Sets "ready" to 7 on every frame until more than 1.5 seconds of frame time have passed,
        // about 90 frames at 60 fps. It then sets the rolled value.
        var isdone = false;
        var tim = 0f;
        while (!isdone)
        {
            tim += Time.deltaTime;
            if (Shaizi != null && Shaizi.isActiveAndEnabled)
                Shaizi.SetInteger("ready", 7);
            if (tim > 1.5f)
            {
                isdone = true;
            }
            yield return null;
        }
        if (Shaizi != null && Shaizi.isActiveAndEnabled)
            Shaizi.SetInteger("ready", rowNum);
        // Runs even when the dice Animator is missing or inactive, so the movement that follows
        // still happens.
        onfin();
    }
    public void playDiceEff(int rowNum, Action onfin)
    {
        StartCoroutine(_playDiceEff(rowNum, onfin));
    }
    /// <summary>
    /// 播放人物位移动画
    /// </summary>
    public void playPlayerMoveEff(List<Cross.Variant> movePath, Action finFun)
    {
        // Keeps one path at a time: a new path is ignored while a stored one still has entries.
        if (_movePath != null && _movePath.Count > 0)
        {//链式结构，只有当前动画处理完了才能处理下一个动画
            return;
        }
        if (movePath == null || movePath.Count <= 0)
        {
            // An empty or null path completes at once through the callback.
            finFun();
            return;
        }
        _finfun = finFun;
        _movePath = movePath;

        //把第一个去掉，已经在处理这个了
        var pho = _movePath[0];
        // The caller's list is stored by reference, so this removal also shortens the caller's own
        // list.
        _movePath.RemoveAt(0);
    }
    /// <summary>
    /// 调用播放小人移动
    /// </summary>
    /// <param name="curstep">当前步数</param>
    /// <param name="tarstep">目的步数</param>
    /// <param name="onfin">移动结束后的回调</param>
    public void MovetoStep(int curstep, int tarstep, Action onfin)
    {
    }
    /// <summary>
    /// 小人移动
    /// </summary>
    /// <param name="curstep">当前步数</param>
    /// <param name="tarstep">目的步数</param>
    /// <param name="onfin">移动结束后的回调</param>
    void MoveTo(int curstep, int tarstep, Action onfin)
    {
        // Without a model or a built tile list there is nothing to animate. Returning here also
        // means onfin is never called.
        if (RoleBag == null)
            return;
        if (_adventureStepTileArr == null)
        {
            return;
        }
        StartCoroutine(_Rotation(curstep, tarstep, onfin));
    }

    //在专场的时候可行
    Vector3 velocity = Vector3.zero;
    IEnumerator _Rotation(int curstep, int tarstep, Action onfin)
    {
        bool isdone = false;
        // Example of the step-16 offset: a move from 16 to 35 gives needStep 35-16-14 = 5 and
        // walks tile indices 30 to 34, which are steps 31 to 35.
        if (curstep == 16) //第16步到第30步
        {
            Diff = 14;
        }
        else
            Diff = 0;
        int needStep;
        // Example for a start in 26 to 30 with a target of 39 or more: from 28, needStep is 31-28
        // = 3. The walk goes to indices 28 and 29, and the last hop goes to index 38, which is
        // step 39.
        if ((curstep >= 26 && curstep <= 30) && (tarstep >= 39))//移动到第40格子的时候在转弯的时候会出现BUG，判断这一种情况以作处理
        {
            needStep = 31 - curstep;
        }
        else
        {
            needStep = tarstep - curstep - Diff;
        }
        int index = 0;
        while (!isdone)
        {
            if (index < needStep)
            {
                // Because steps are 1-based, index curstep is the tile after the current one, so
                // index 0 of the loop is the next step.
                Transform Trs = _adventureStepTileArr[curstep + index + Diff].transform;//前往下一格 旋转
                if ((curstep >= 26 && curstep <= 30) && tarstep >= 39 && (needStep - index == 1))//修正33方向存在的BUG
                {
                    Trs = _adventureStepTileArr[38].transform;
                }

                if (curstep + 1 <= _adventureStepTileArr.Count)
                {
                    // Turns the character to face the target tile on every frame while it is
                    // walking.
                    RoleTrs.transform.localEulerAngles = GetRotateAngle(RoleTrs.transform.localPosition, Trs.localPosition);
                }
                // Counts a tile as reached when both axes are within 1 unit. Otherwise it moves
                // one SmoothDamp frame with a 0.2 second smooth time, so each tile takes several
                // frames.
                if (Mathf.Abs(RoleTrs.localPosition.x - Trs.localPosition.x) < 1 && Mathf.Abs(RoleTrs.localPosition.y - Trs.localPosition.y) < 1)
                {
                    index++;
                }
                else
                {
                    RoleTrs.localPosition = Vector3.SmoothDamp(RoleTrs.localPosition, Trs.localPosition, ref velocity, 0.2f);
                    RoleStartMove();
                }
            }
            else
            {
                // When finished, the character goes idle and its rotation is reset. The loop then
                // yields once more before onfin runs.
                isdone = true;
                RoleStartIde();
                RoleTrs.transform.localEulerAngles = Vector3.zero;
            }
            yield return null;
        }
        onfin();
    }
    /// <summary>
    /// 获取人物移动 旋转的角度
    /// </summary>
    /// <param name="pos1"></param>
    /// <param name="pos2"></param>
    /// <returns></returns>
    Vector3 GetRotateAngle(Vector3 cur, Vector3 pos)
    {
        Vector3 angle = new Vector3();
        // Uses 0.1 units as the tolerance for "same column". Moving down gives 0 degrees and
        // moving up gives 180 degrees of Y.
        if (Mathf.Abs(pos.x - cur.x) < 0.1)//上下方向
        {
            if (pos.y < cur.y)//向下
                angle = Vector3.zero;
            else if (pos.y > cur.y)//向上
                angle = new Vector3(0, 180, 0);
        }
        // A same-row move overrides the vertical result: right gives -90 and left gives 90. A
        // diagonal or zero move returns the zero vector.
        if (Mathf.Abs(pos.y - cur.y) < 0.1)//左右方向
        {
            if (pos.x > cur.x)//向右
                angle = new Vector3(0, -90, 0);
            else if (pos.x < cur.x)//向左
                angle = new Vector3(0, 90, 0);
        }
        return angle;
    }



    /// <summary>
    /// Follows the step links to build {s, e} segments. The first hop prefers turn_to, then
    /// next_end, then id+1; later hops use next_end or id+1. Example from 3 to 6: segments (3,4),
    /// (4,5), (5,6), then the loop stops because the next id equals 6.
    /// </summary>
    List<Cross.Variant> getPath(int cur_step, int mov_to_step)
    {
        int maxGate = (int)_richmanData.cur_gate;
        Cross.Variant step = getStepConf(maxGate, cur_step);

        // A step that converts to false, or an end step, gives null rather than an empty list.
        if (!(bool)step)
        {
            return null;
        }

        if (step.ContainsKey("is_end") && (step["is_end"]._int == 1))
        {
            return null;
        }

        List<Cross.Variant> pathArr = new List<Cross.Variant>();

        Cross.Variant next_step = new Cross.Variant();
        if (step.ContainsKey("turn_to"))
        {
            next_step = getStepConf(maxGate, step["turn_to"]._int);
        }
        else if (step.ContainsKey("next_end"))
        {
            next_step = getStepConf(maxGate, step["next_end"]._int);
        }
        else
        {
            next_step = getStepConf(maxGate, cur_step + 1);
        }

        Cross.Variant one_step = APP.createGroup("s", cur_step, "e", next_step["id"]._int);

        pathArr.Add(one_step);

        // At most five hops follow the first one, so the path holds six segments at most. It stops
        // early at an end step or at mov_to_step.
        for (int i = 0; i < 5; ++i)
        {

            if (next_step.ContainsKey("is_end") && (next_step["is_end"]._int == 1))
            {
                break;
            }

            if (next_step["id"]._int == mov_to_step)
            {
                break;
            }

            int next_step_id = next_step["id"]._int;
            if (next_step.ContainsKey("next_end"))
            {
                next_step = getStepConf(maxGate, next_step["next_end"]._int);
            }
            else
            {
                next_step = getStepConf(maxGate, next_step_id + 1);
            }

            one_step = new Cross.Variant();
            one_step = APP.createGroup("s", next_step_id, "e", next_step["id"]._int);
            pathArr.Add(one_step);
        }
        return pathArr;
    }
    
    Cross.Variant getStepConf(int level, int step)
    {
        return null;
    }

    public void Update()
    {
        // The countdown advances every frame, whether or not the model has loaded.
        CountTime();

        if (animator == null)
        {
            // The model is spawned under RoleTrs and may appear later. The Animator is fetched
            // once it does, and a null result just tries again on the next frame.
            if (RoleTrs.childCount > 0)
            {
                animator = RoleTrs.GetChild(0).GetComponent<Animator>();
                RoleStartIde();
            }
        }
    }
    /// <summary>
    /// 设置服务端发来的清零时间
    /// </summary>
    /// <param name="t"></param>
    void setnext_throw_tm(uint throw_tm)
    {
        if (_richmanConfData == null)
            return;
        // throw_tm is a uint difference, so a deadline already passed wraps to a huge value. For
        // example, 100 minus 150 wraps to 4294967246, which casts to -50 and is clamped to 0.
        int passTimeS = (int)((int)throw_tm <= 0 ? 0 : throw_tm);
       
        
        _oldadventTm = passTimeS;

        if (_richmanConfData == null)
        {
            _richmanConfData = LoadConfigManager.svrGeneralConfig.Get_richman();
        }
        string timeStr = UIUtility.get_time((uint)passTimeS, false, false);
        // More than 1800 seconds left uses the red NGUI colour tag; anything else uses green.
        if (passTimeS > 1800)
            color = "[ff3838]";
        else
            color = "[5bff2f]";
        CDtime.text = color + SystemManager.database.GetLanguagePark("lan_panel", "remintime") + timeStr;
    }
    /// <summary>
    /// Shared by setnext_throw_tm and CountTime, so the last one to run sets the tag.
    /// </summary>
    string color = string.Empty;
    /// <summary>
    /// Starts at 1 so that the first Update refreshes the label at once.
    /// </summary>
    float dtime = 1f;
    /// <summary>
    /// 距离上次骰子的计时器
    /// </summary>
    void CountTime()
    {
        if (dtime >= 1)
        {
            dtime = 0;
            if (_oldadventTm > 0)
            {
                // Post-decrement shows the value before it is lowered. From 3 the label shows 3, 2
                // and 1, and then the else branch shows 00:00.
                int lastTime = _oldadventTm--;
                if (lastTime < 0)
                    lastTime = 0;
                if (lastTime > 1800)
                    color = "[ff3838]";
                else
                    color = "[5bff2f]";
                CDtime.text = color + SystemManager.database.GetLanguagePark("lan_panel", "remintime") + "：" + UIUtility.get_time((uint)lastTime, false, false);
            }
            else
            {
                CDtime.text = "[5bff2f]" + SystemManager.database.GetLanguagePark("lan_panel", "remintime") + "：" + "00:00";
            }
        }
        // Accumulates frame time. It is reset to 0 rather than lowered by 1, so any time past the
        // full second is dropped.
        dtime += Time.deltaTime;
    }

    /// <summary>
    /// 计算跳几步
    /// </summary>
    /// <param name="tm"></param>
    void Adventureprocess(float tm)
    {
    }
    /// <summary>
    /// 剩余冲过到达终点的次数
    /// </summary>
    /// <param name="data"></param>
    void sethadCntToday(uint cnt)
    {
        if (leftTimes != null)
        {
            // Skipped if no label is assigned.
            leftTimes.text = SystemManager.database.GetLanguagePark("lan_panel", "rtimes") + ":" + cnt.ToString();
        }
    }
    /// <summary>
    /// 冲关按钮上面的提示
    /// </summary>
    void setadventureRemind()
    {
    }
    /// <summary>
    /// 历史奖励钱
    /// </summary>
    ///
    void setAwdLogs(List<object> logs)
    {
    }

    string getlogsStr(object data)
    {
        return string.Empty;
    }

    /// <summary>
    /// 服务器返回历练数据
    /// </summary>
    /// <param name="msg"></param>
    public void S2CRichmanDataBack(rich__man_data msg)
    {
        // Messages that arrive while the panel is inactive are dropped, including the stored
        // state.
        if (!gameObject.activeSelf)
        {
            return;
        }
        _richmanData = msg;
        if (_createTileFin)
        {
            // Before the tiles exist only the state is stored; the tile display is not refreshed
            // yet.
            refreshTileSvrData();
        }
        long serTm = NetSocket.Connection.cur_server_tm;

        // cur_server_tm is divided by 1000 to match next_throw_tm's scale before the two are
        // subtracted.
        setnext_throw_tm(msg.next_throw_tm - (uint)(serTm / 1000));//下次可扔骰子时间
        sethadCntToday(msg.richman_leftcnt);//剩余冲关到达次数
        setadventureRemind();

        // A pending target step is applied without animation. The character jumps there and the
        // move-finished request is sent at once.
        if (msg.mov_to_step > 0)
        {//请求骰子

            SetPerson((int)msg.mov_to_step);
            adventureEvent("moveFin");
        }
        else
        {
            SetPerson((int)msg.cur_step);
        }
    }
    /// <summary>
    /// 副本返回数据(骰子)
    /// </summary>
    /// <param name="msg"></param>
    public void S2CRowBack(NetSocket.Request.s2c_ply_msg msg)
    {
        // The target is stored so the dice callback can read both the current step and the target
        // from _richmanData.
        _richmanData.mov_to_step = msg.mov_to_step;

        if (msg.mov_to_step > 0)
        {
            // Values above the threshold play the dice animation before walking; otherwise the
            // walk starts without the dice. In both cases moveFin is sent only when the walk ends.
            if (msg.num > -9999999)
            {
                // Stays true only while the dice animation runs, not during the walk.
                _isplay = true;
                playDiceEff(msg.num, () =>
                {
                    _isplay = false;
                    MoveTo((int)_richmanData.cur_step, (int)_richmanData.mov_to_step, () =>
                    {
                        adventureEvent("moveFin");
                    });
                });
            }
            else
            {
                MoveTo((int)_richmanData.cur_step, (int)_richmanData.mov_to_step, () =>
                {
                    adventureEvent("moveFin");
                });
            }
        }
        setadventureRemind();
    }
    /// <summary>
    /// 刷新清除CD倒计时
    /// </summary>
    /// <param name="msg"></param>
    public void S2Cthrow_tm(NetSocket.Request.s2c_ply_msg msg)
    {
        // Keeps the stored deadline current and restarts the visible countdown from it.
        _richmanData.next_throw_tm = msg.next_throw_tm;
        long serTm = NetSocket.Connection.cur_server_tm;
        setnext_throw_tm(msg.next_throw_tm - (uint)(serTm / 1000));
    }

    public void S2Cbndyb_cnt(NetSocket.Request.s2c_ply_msg msg)
    {
        _richmanData.bndyb_buy_cnt = msg.bndyb_buy_cnt;
    }

    public void S2Cleftcnt(NetSocket.Request.s2c_ply_msg msg)
    {
        // Updates the stored count and the label together.
        _richmanData.richman_leftcnt = msg.richman_leftcnt;
        sethadCntToday(msg.richman_leftcnt);
        setadventureRemind();
    }
    /// <summary>
    /// 获得副本奖励
    /// </summary>
    /// <param name="msg"></param>
    ///
    public void S2CRichmanlog(rich__man_data msg)
    {
    }

    /// <summary>
    /// 结束返回
    /// </summary>
    /// <param name="msg"></param>
    public void S2CMoveFinBack(NetSocket.Request.s2c_ply_msg msg, bool nextlevel = false, bool reset = false)
    {
        int curGate = (int)msg.cur_gate;//当前关卡
        int curstep = (int)msg.cur_step;
        // On advancing a gate, the new gate and step are stored, the character goes back to the
        // first tile and the tile content is rebuilt for the new gate.
        if (nextlevel)
        {
            _richmanData.cur_gate = msg.cur_gate;
            _richmanData.cur_step = msg.cur_step;
            RoleTrs.position = _adventureStepTileArr[0].transform.position;
            refreshTileSvrData();
        }
        else if (reset)
        {
            // A reset only moves the character back to the first tile and keeps the current tile
            // content.
            RoleTrs.position = _adventureStepTileArr[0].transform.position;
        }
        _setCurGateSpName(curGate, curstep);

        // isEndStep looks up the gate held in _richmanData, which this method updates only when
        // nextlevel is true.
        float e = !isEndStep(curstep) ? ((float)(curGate - 1) / (float)getMaxCur_gate()) : ((float)curGate / (float)getMaxCur_gate());
        CurStep.value = e;
    }
    #region//试炼副本事件触发器

    /// <summary>
    /// Turns button and move events into server requests or purchase dialogs. rowNum sends request
    /// 4, moveFin sends 5, and throwTm may lead to request 3 through throwTmclear.
    /// </summary>
    void adventureEvent(string msg, Cross.Variant data = null)
    {
        switch (msg)
        {
            case "rowNum": GameDataManager.playerFunData.getRichman(4, 1, false); break;//push副本掷骰子
            case "throwTm": throwTmclear(); break;
            case "moveFin": GameDataManager.playerFunData.getRichman(5, 1, false); break;//push 移动到了骰子显示的却步据
            case "buycnt_bnd": 
                int need = (int)_richmanConfData["need_bndyb"]._int;
                int maxThrowCnt = (int)_richmanConfData["bnd_yb_cnt"]._int;
                int cnt = (int)_richmanData.bndyb_buy_cnt;
                // Once the purchase count reaches the config limit, a tip is shown and no dialog
                // opens.
                if (maxThrowCnt <= cnt)
                {
                    string str1 = SystemManager.database.GetLanguagePark("ui_text", "AdventureNoBndybCnt");
                    UIToolTipManager.Instance.ShowPopTipMessage(str1, PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
                    return;
                }
                Cross.Variant  a1 = new Cross.Variant();
                // "max" is the number of purchases left. For example, a limit of 5 with 2 bought
                // gives 3.
                a1 = APP.createGroup("isbnd", true, "cnt", 1, "need", need, "max", maxThrowCnt - cnt);
                string b1 = SystemManager.database.GetLanguagePark("ui_text", "AdventureNoBndybCost");
                b1 = DebugTrace.Printf(b1, need.ToString(), a1["max"]._str);
                a1["tileName"] = new Cross.Variant();
                a1["tileName"] = b1;
                BuyPage.SetData(a1);
                // The character and the dice mask are hidden while the purchase page is up.
                RoleTrs.gameObject.SetActive(false);
                ShaiziTrs.SetActive(false);
                break;
            case "buycnt_yb": 
                // Unlike buycnt_bnd, there is no purchase-limit check on this path.
                Cross.Variant  a = new Cross.Variant();
                a ["isbnd"] = false;
                int need1 = (int)_richmanConfData["need_yb"]._int;
                a["cnt"] = 1;
                a["need"] = need1;
                string b = SystemManager.database.GetLanguagePark("ui_text", "AdventureNoYbCost");
                b = DebugTrace.Printf(b, need1.ToString());
                a["tileName"] = b;
                BuyPage.SetData(a);
                RoleTrs.gameObject.SetActive(false);
                ShaiziTrs.SetActive(false);
                break;
            case "overcheck": break;
            case "onoutCheck": break;
            case "overThrowTm":
                string str = SystemManager.database.GetLanguagePark("ui_text", "addventureThrowTips");
                break;
            case "outThrowTm": break;
            default:
                break;
        }
    }
    void throwTmclear()
    {
        long nowtime = NetSocket.Connection.cur_server_tm;
        int time = (int)(nowtime / 1000);

        // next_throw_tm is cast to long before the subtraction, so a deadline already passed gives
        // zero or less instead of wrapping.
        if ((long)_richmanData.next_throw_tm - time <= 0)//描述已结束 不能清除
        {
            return;
        }
        int passTimeL = (int)_richmanData.next_throw_tm - time;

        // Partial minutes are rounded up. For example, 125 seconds gives 2 minutes plus a 5 second
        // remainder, so 3 minutes, and the cost is 3 times tm_clear_cost.
        int min = passTimeL / 60;
        if ((passTimeL % 60) > 0)
        {
            min = min + 1;
        }

        int _value = (int)_richmanConfData["tm_clear_cost"]._int;
        long money = (long)(min * _value);
        long nawMoney = (long)PlayerManager.characterInfo.yb;
        // If the player cannot afford it, the dialog offers to open the shop on tab 2 and no
        // request is sent.
        if (nawMoney < money)
        {
            string str = SystemManager.database.GetLanguagePark("firstcharge", "notenoughmoney");

            UIToolTipManager.Instance.ShowDialogTip(str, () =>
            {
                GUIManager.PadShop.SetCurrentToggle(2);
                GUIManager.PadShop.ShowPad(true);
            }, null, true, "确 定", "取 消");
            return;
        }
        string content = SystemManager.database.GetLanguagePark("ui_text", "AdventureThrowtmCost");
        content = DebugTrace.Printf(content, money.ToString());
        // The dice mask is hidden while the confirmation is shown. The confirm callback sends the
        // request and shows the mask again.
        ShaiziTrs.SetActive(false);
        UIToolTipManager.Instance.ShowSystemTip(content, () =>
        {
            GameDataManager.playerFunData.getRichman(3, 1, false);
            ShaiziTrs.SetActive(true);
        }, null, "确定", "取消");
    }
    public void ShowadventureTips(GuiBagItem obj)
    {
        // The tip key comes from the clicked object's GameObject name. For example, a name of "2"
        // looks up addventureLvlInfo_2.
        string lvl = ((GameObject)obj.gameObject).name;
        string str = SystemManager.database.GetLanguagePark("ui_text", "addventureLvlInfo_" + lvl);
        UIToolTipManager.Instance.ShowRichTip(true, str);
    }
    void openAdventurebuy(Cross.Variant data)
    {
    }
    void closeadventureTpis()
    {
    }
    #endregion
    #region//Button Event

    /// <summary>
    /// 投骰子
    /// </summary>
    public void OnClickrownum()
    {
        adventureEvent("rowNum");
    }
    /// <summary>
    /// BY购买
    /// </summary>
    public void OnClickBYbuy()
    {
        adventureEvent("buycnt_bnd");
    }
    /// <summary>
    /// YB购买
    /// </summary>
    public void OnClickYBbuy()
    {
        adventureEvent("buycnt_yb");
    }
    /// <summary>
    /// 消除CD时间
    /// </summary>
    public void OnClickClearCD()
    {
        adventureEvent("throwTm");
    }
    /// <summary>
    /// 返回
    /// </summary>
    public void CloseBtn()
    {
        ShowPad(false);
    }
    #endregion

    /// <summary>
    /// 设置小人位置
    /// </summary>
    /// <param name="cur_step">当前步数</param>
    public void SetPerson(int cur_step)
    {

        // Steps without client config info leave the character where it is.
        Cross.Variant level = LoadConfigManager.clientGeneralConfig.GetRichmanStepInfo(cur_step);
        if (level == null)
            return;
        if (RoleBag != null)
            RoleTrs.position = _adventureStepTileArr[(int)cur_step - 1].transform.position;
    }
    /// <summary>
    /// 人物行走
    /// </summary>
    void RoleStartMove()
    {
        if (animator != null && animator.isActiveAndEnabled)
        {
            // Called on every movement frame. It cancels any pending idle timers so that no idle
            // animation starts in the middle of a walk.
            DeleteFunnyIdleIdleTimer();
            isMove = true;
            animator.SetFloat(Const.ParamHash_Speed, 1);
        }
    }
    /// <summary>
    /// Set whenever idle starts; nothing in this panel reads it.
    /// </summary>
    float lastIdleTime;
    uint funnyIdleTimer;
    uint idleTimer;
    /// <summary>
    /// 人物待机
    /// </summary>
    void RoleStartIde()
    {
        if (animator != null && animator.isActiveAndEnabled)
        {
            isMove = false;
            lastIdleTime = Time.time;
            animator.SetFloat(Const.ParamHash_Speed, 0);
            DeleteFunnyIdleIdleTimer();
            // Random.Range with int arguments excludes the upper bound, so index is 6 to 9 and the
            // delay value is 6000 to 9000.
            int index = UnityEngine.Random.Range(6, 10);
            funnyIdleTimer = FrameTimerHeap.AddTimer((uint)(index * 1000), 0, () =>
            {
                RoleStartFunnyIdle();
            });
        }
    }
    /// <summary>
    /// 人物可爱动画
    /// </summary>
    void RoleStartFunnyIdle()
    {
        // The timer that fired is now spent, so its id is cleared before any early return.
        funnyIdleTimer = 0;
        if (isMove)
        {
            return;
        }

        if (animator == null || !animator.gameObject.activeInHierarchy)
        {
            return;
        }

        // Sets Action 35 at once. The delay of about two frames gives the Animator time to enter
        // the state it triggers before that state's length is read.
        FrameTimerHeap.AddTimer((uint)(2 * Time.deltaTime * 1000), 0, () =>
       {
           animator.SetInteger(Const.ParamHash_Action, -1);
           float time = animator.GetCurrentAnimatorStateInfo(0).length;
           // After that state's length the model's local offset is reset and idle restarts, which
           // schedules the next animation and so makes a loop.
           idleTimer = FrameTimerHeap.AddTimer((uint)(time * 1000), 0, () =>
           {
               if (!isMove && animator != null)
               {
                   animator.transform.localPosition = Vector3.zero;
                   RoleStartIde();
               }
           });
       }
        );

        animator.SetInteger(Const.ParamHash_Action, 35);
    }
    /// <summary>
    /// 人物待机动画
    /// </summary>
    void PlayIdleAnim()
    {
        if (animator != null && animator.isActiveAndEnabled)
        {
            // Sets Action 88 whenever an active Animator exists. DeleteFunnyIdleIdleTimer uses it
            // on every cancel.
            animator.SetInteger(Const.ParamHash_Action, 88);
        }
    }
    /// <summary>
    /// 清除定时器
    /// </summary>
    void DeleteFunnyIdleIdleTimer()
    {

        PlayIdleAnim();
        // A timer id of 0 means none is pending, so the id is cleared after each deletion.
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
    /// <summary>
    /// 打开帮助界面
    /// </summary>
    public void OpenHelpTip()
    {
        string describInfoStr = SystemManager.database.GetLanguagePark("ui_text", "adventureRuleStr");
        UIToolTipManager.Instance.ShowHelpTip(describInfoStr);
    }

    /// <summary>
    /// Read by the funny-idle callbacks so they do nothing once a walk has begun.
    /// </summary>
    bool isMove;
}
