/*
 * Builds cloak shop data from the client cloak table and shows it in classic and suit lists of
 * CloakChildShop rows. initShopData filters table rows by the player's sex and class and tags them
 * with the flags the rows and the exchange panel read. It then splits them into keys 0 to 2 by the
 * page column and sorts each key. setShowPage creates the row widgets once from the first data it
 * sees, then pushes a key's entries into its rows in order. Toggle handlers and ShowPad choose
 * which list is visible and which key is refilled, and reset scroll positions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CitRuntime;

public class CloakConvert : PadBase
{
    public UITexture MainBg;      //整个斗篷转化界面的背景
    public Transform ClassicParent;
    public Transform SuitParent;
    public GameObject ChildPrefab;  //每一个商品的信息预制
    public Cloakexchange exchangePanel; //信息兑换面板
    public UIScrollView ClassicView;
    public UIScrollView SuitView;
    public UIScrollView LottyView;  //购买返点道具的界面

    public GameObject CloakPage;    //斗篷经典butpage
    public UIToggle CloakTog;     //经典斗篷商店tog

    private List<CloakChildShop> Lotty;
    /// <summary>
    /// Row widgets for key 0 and key 1, index-aligned with the matching _shopData lists and filled
    /// once by CreatPrefab.
    /// </summary>
    private List<CloakChildShop> Classic;
    private List<CloakChildShop> Suit;
    private bool _firstOpen = true;

    /// <summary>
    /// Written by setSelectRadio and openCloakConvert; onOpen and RefreshPanel refill this key.
    /// </summary>
    private int _curRadio;        //当前打开的类别
    private int _curPage;         //当前显示的类别页
    /// <summary>
    /// key:0 经典斗篷; key:1 配饰斗篷; key:2 permanent
    /// </summary>
    private Dictionary<uint, List<Cross.Variant>> _shopData = null;
    private List<Cross.Variant> _scoreTileArr;
    
    /// <summary>
    /// 积分兑换所需要物品转化表
    /// </summary>
    private Cross.Variant _item;
    private int PageNum = 9;        //每页所有商品数
    private int _max = 9;           //每页能够显示的最大商品数
    private int _maxShow = 1;       //商品列表中可显示的最大页数
    /// <summary>
    /// Gates widget creation so CreatPrefab runs only on the first setShowPage call in this
    /// component's lifetime; later data changes reuse the same rows.
    /// </summary>
    private bool _firstSet = true;
    
    protected override void OnEnable()
    {
        // Each enable rebuilds the data and fills key 0 then key 1, which leaves _curRadio at 1
        // until ShowPad or a toggle changes it.
        base.OnEnable();
        initShopData();
        setSelectRadio(0);
        setSelectRadio(1);
        // The background arrives through a callback and is applied only when a texture comes back;
        // OnDisable unloads it by the same name.
        LuaHelper.LoadTexture("uibg2", new System.Action<Texture2D>((tex) =>
        {
            if (tex != null)
            {
                MainBg.mainTexture = tex;
            }
        }));
    }
    public override void ShowPad(bool isShow, int index = 0)
    {
        base.ShowPad(isShow);
        if (isShow && index == 0)
        {
            CloakTog.Set(true);
            openCloakConvert(0);
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        // Turning the classic toggle back on here makes the next opening start on the classic
        // list.
        CloakTog.Set(true);
        LuaHelper.UnloadObject("uibg2", false);
    }


    /// <summary>
    /// 经典和套装的Tog按钮修改
    /// </summary>
    public void ChangeTog()
    {
        // UIToggle.current is the toggle that fired. Checking value ignores the off event of the
        // toggle being left, and group 73 limits this to the classic and suit pair.
        if (UIToggle.current.value && (UIToggle.current.group == 73))
        {
            if (UIToggle.current.name == "ClassicTog")
            {
                // onOpen refills whichever key _curRadio holds, which openCloakConvert sets to 0;
                // the suit branch below calls setShowPage directly, so it changes _curPage but not
                // _curRadio.
                onOpen();
                ClassicParent.gameObject.SetActive(true);
                ResetView();
                SuitParent.gameObject.SetActive(false);
                SuitView.SetDragAmount(0, 0,false);
                GameManager.audioManager.PlayAndCacheSoundWithName("jm_ty_1");
            }
            else if (UIToggle.current.name == "SuitTog")
            {
                SuitParent.gameObject.SetActive(true);
                ClassicParent.gameObject.SetActive(false);
                ResetView();
                setShowPage(1);
                ClassicView.SetDragAmount(0, 0, false);
                
                GameManager.audioManager.PlayAndCacheSoundWithName("jm_ty_1");
            }
        }
    }

    /// <summary>
    /// 经典斗篷，返点兑换的切换
    /// </summary>
    public void LeftChangeTog()
    {
        // Same pattern for toggle group 60: only cloakbtn changes the view, but any toggle in the
        // group that turns on plays the sound.
        if (UIToggle.current.value && (UIToggle.current.group == 60))
        {
            if (UIToggle.current.name == "cloakbtn")
            {
                CloakPage.SetActive(true);
                ClassicParent.gameObject.SetActive(true);
                ResetView();
                SuitParent.gameObject.SetActive(false);
                onOpen();
                SuitView.SetDragAmount(0, 0, false);
            }
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1","jm_ty_1", false, true);
        }
    }
    /// <summary>
    /// 重置显示位置
    /// </summary>
    public void ResetView()
    {
        SuitView.SetDragAmount(0, 0, false);
        ClassicView.SetDragAmount(0, 0, false);
        SuitView.SetDragAmount(0, 0, false);
    }
    public void Close()
    {
        ShowPad(false);
        // While the copy map pad is still showing, its model object is turned back on as this pad
        // closes.
        if (GUIManager.pad_CopyMap.IsShow())
        {
            GUIManager.pad_CopyMap._NineContent.ModelTrans.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 打开斗篷转化
    /// </summary>
    public void openCloakConvert(int index = 0)
    {
        _curRadio = index;
        _firstOpen = false;       
        onOpen();
    }

    #region 斗篷转换

    /// <summary>
    /// 打开窗口初始化
    /// </summary>
    /// <param name="data"></param>
    private void onOpen(Cross.Variant data = null)
    {
        // This branch runs only while _shopData is null, which is also the only time the point
        // shop conf is loaded into _item; after OnEnable has run, _shopData is already set.
        if (_shopData == null)
        {
            _shopData = new Dictionary<uint, List<Cross.Variant>>();
            initShopData();
            initNeedItemTpid();
        }
        setSelectRadio(_curRadio);
    }

    public void RefreshPanel()
    {
        // Rebuilds the data but keeps the existing row widgets, so the refreshed lists must fit
        // the rows created on first display.
        initShopData();
        setSelectRadio(_curRadio);
    }


    /// <summary>
    /// 初始化斗篷转化界面的数据
    /// </summary>
    private void initShopData()
    {
        //初始化基础数据
        Dictionary<uint, List<Cross.Variant>> tmpsongAllShopData = new Dictionary<uint, List<Cross.Variant>>();
        // Keys 0, 1 and 2 hold table pages 1, 2 and 3; copylist collects each page's
        // education-cost items so they can be appended after the rest.
        tmpsongAllShopData.Add(0, new List<Cross.Variant>());tmpsongAllShopData.Add(1, new List<Cross.Variant>());
        tmpsongAllShopData.Add(2, new List<Cross.Variant>());

        Dictionary<uint, List<Cross.Variant>> copylist = new Dictionary<uint, List<Cross.Variant>>();
        copylist.Add(0, new List<Cross.Variant>());copylist.Add(1, new List<Cross.Variant>());
        copylist.Add(2, new List<Cross.Variant>());

        RoleInfo role = PlayerManager.characterInfo;
        int sex = (int)role.sex;
        int carr = role.carr;
        int regionId = role.carrlvl;
        List<Cross.Variant> item = LoadConfigManager.clientGeneralConfig.GetCloakConvertInfo();
        List<education> edudata = GameDataManager.educationData.GetEduData();
        /**
         * 处理表中数据，并加入临时列表
         * */
        for (int i = 0; i < item.Count; i++)
        {
            // This local _item is the table row and hides the field of the same name; the flags
            // below are written onto the row object itself.
            Cross.Variant _item = item[i];
            bool kill = false;
            uint itemId = 0;
            if (_item.ContainsKey("tpid"))
            {
                itemId = _item["tpid"];
            }
            else if (_item.ContainsKey("itemid"))
            {
                itemId = _item["itemid"];
            }

            //性别判断
            if (_item.ContainsKey("sex"))
            {
                // A row with a sex or carr key is dropped unless it equals the player's value;
                // rows without these keys pass.
                if (sex != _item["sex"]) continue;
            }

            //职业判断
            if (_item.ContainsKey("carr"))
            {
                if (carr != _item["carr"]) continue;
            }

            //如果斗篷碎片的话
            if (_item.ContainsKey("chater") && _item.ContainsKey("lvlmis"))
            {
                //生成一个完成条件
                _item["lvlmisComplete"] = new Cross.Variant();
                _item["lvlmisComplete"] = false;
                NetSocket.Request.s2c_get_lvlmis_res lvlmisRes = GameDataManager.levelData.get_lvlmis_data();
               // Before the server has answered (the store asks it) no chapter is known yet.
               int chapterId = lvlmisRes == null ? 0 : (int)lvlmisRes.chapter;
                if (chapterId == 0) chapterId = 1;
                // Example: no chapter yet counts as chapter 1, so a row with chater 1 is complete
                // and one with chater 2 is not; at chapter 3, chater 2 is complete.
                if (chapterId >= _item["chater"]) _item["lvlmisComplete"] = true;

                // isCloakConvert is set only for rows carrying both chater and lvlmis, and
                // CloakChildShop uses it to pick the compose layout.
                _item["isCloakConvert"] = true;
            }

            ///如果返利列表
            if (_item.ContainsKey("lotexp"))
            {
                _item["isLotexptConvert"] = new Cross.Variant();
                _item["isLotexptConvert"] = true;                
            }

            Cross.Variant config = LoadConfigManager.svrItemConfig.get_item_conf(itemId);
            // Rows whose item id has no server item config are left out of every list.
            if (config != null && config["conf"] != null)
            {
                Cross.Variant confA = config["conf"];
                //对比行列
                List<Cross.Variant> cur_attrArr;
                //如果该道具存在属性检查项
                if (confA.ContainsKey("attchk"))
                {
                    cur_attrArr = confA["attchk"]._arr;
                    if (cur_attrArr != null)
                    {
                        RoleInfo xz = PlayerManager.characterInfo;
                        //获取玩家属性节点
                        for (int i1 = 0; i1 < cur_attrArr.Count; i1++)
                        {
                            if ((string)cur_attrArr[i1]["name"] == "carr")
                            {
                            }
                        }
                    }
                }

                bool kill_Quality = false;
                if (edudata != null)
                {
                    // An item counts as an education cost when it equals the first cost item of
                    // the first level of the second line in any of the player's education configs.
                    // Such rows go to copylist and end up after the others.
                    for (int i2 = 0; i2 < edudata.Count; i2++)
                    {
                        education d = edudata[i2];
                        Cross.Variant itemconf = LoadConfigManager.svrGeneralConfig.GetEducationConfById(d.id);

                        if (itemId == itemconf["edu_line"][1]["line_lvl"][0]["cost_item"][0]["tpid"])
                        {
                            kill_Quality = true;
                            break;
                        }
                    }
                }


                // Rows whose page is not 1, 2 or 3 are dropped.
                if (!kill)
                {
                    if (_item["page"] == 1)
                    {
                        if (kill_Quality)
                        {
                            copylist[0].Add(_item);
                        }
                        else
                        {
                            tmpsongAllShopData[0].Add(_item);
                        }
                    }
                    else if (_item["page"] == 2)
                    {
                        if (kill_Quality)
                        {
                            copylist[1].Add(_item);
                        }
                        else
                        {
                            tmpsongAllShopData[1].Add(_item);
                        }
                    }
                    else if (_item["page"] == 3)
                    {
                        if (kill_Quality)
                        {
                            copylist[2].Add(_item);
                        }
                        else
                        {
                            tmpsongAllShopData[2].Add(_item);
                        }
                    }
                }
            }

        }

        //排序
        tmpsongAllShopData[0].Sort((small, big) => { return small["id"]._int.CompareTo(big["id"]._int); });
        tmpsongAllShopData[1].Sort((small, big) => { return small["id"]._int.CompareTo(big["id"]._int); });
        tmpsongAllShopData[2].Sort((small, big) => { return small["id"]._int.CompareTo(big["id"]._int); });

        copylist[0].Sort((small, big) => { return small["id"]._int.CompareTo(big["id"]._int); });
        copylist[1].Sort((small, big) => { return small["id"]._int.CompareTo(big["id"]._int); });
        copylist[2].Sort((small, big) => { return small["id"]._int.CompareTo(big["id"]._int); });

        // Example: regular ids 5 and 2 with education-cost id 1 end up ordered 2, 5, 1.
        tmpsongAllShopData[0] = tmpsongAllShopData[0].Concat(copylist[0]).ToList();
        tmpsongAllShopData[1] = tmpsongAllShopData[1].Concat(copylist[1]).ToList();
        tmpsongAllShopData[2] = tmpsongAllShopData[2].Concat(copylist[2]).ToList();
        _shopData = tmpsongAllShopData;


    }


    private void initNeedItemTpid()
    {
        _item = LoadConfigManager.clientGeneralConfig.GetCommonConf("point_shop_item");
    }

    /// <summary>
    /// 设置当前显示的radio状态
    /// </summary>
    /// <param name="idx"></param>
    private void setSelectRadio(int idx)
    {
        _curRadio = idx;
        setShowPage(_curRadio);
    }


    /// <summary>
    /// 设置当前显示特定类型数据
    /// </summary>
    /// <param name="page"></param>
    private void setShowPage(int page)
    {
        _curPage = page;

        Dictionary<uint, List<Cross.Variant>> tmpsongAllShopData = _shopData;
        // The first call builds rows from whatever _shopData holds at that moment, for keys 0 and
        // 1 only.
        if (_firstSet)
        {
            Classic = new List<CloakChildShop>();
            Suit = new List<CloakChildShop>();
            CreatPrefab(tmpsongAllShopData);
            _firstSet = false;
        }

        if (tmpsongAllShopData[(uint)_curPage] != null)
        {
            SetShopShowList(tmpsongAllShopData[(uint)_curPage], page);
        }
        ClassicView.gameObject.GetComponent<UIGrid>().enabled = true;
    }

    /// <summary>
    /// 设置商品列表显示
    /// </summary>
    /// <param name="items"></param>
    private void SetShopShowList( List<Cross.Variant> items, int page = 0)
    {
        // Empty or missing lists leave the rows untouched, so they keep the data from the previous
        // SetData.
        if (items == null || items.Count == 0)
        {
            return;
        }
        List<CloakChildShop> CurList = GetlistClass((uint)page);
        for (int i = 0; i < items.Count; i++)
        {
            // Entries are matched to rows by index, so the list must have no more entries than the
            // rows created for this key on the first setShowPage call.
            CurList[i].SetData(items[i]);
        }
    }

    //实例化预制
    void CreatPrefab(Dictionary<uint, List<Cross.Variant>> data)
    {
        Dictionary<uint, List<Cross.Variant>>.Enumerator list = data.GetEnumerator();
        while (list.MoveNext())
        {
            uint key = list.Current.Key;
            List<Cross.Variant> items = list.Current.Value;
            // Enumeration stops on reaching key 2, so only the classic and suit lists get rows.
            if (key == 2) { break; } //2为非显示部分


            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    GameObject prefab = (GameObject)GameObject.Instantiate(ChildPrefab);
                    // Position and scale are reset after reparenting so each row starts at the
                    // parent's origin at unit scale.
                    prefab.transform.parent = GetParentTrans(key);
                    prefab.transform.localPosition = Vector3.zero;
                    prefab.transform.localScale = Vector3.one;
                    prefab.SetActive(true);
                    CloakChildShop tempScript = prefab.transform.GetComponent<CloakChildShop>();

                    // Rows are appended in entry order, which keeps them index-aligned with the
                    // data list.
                    GetlistClass(key).Add(tempScript);
                }
            }
        }
        list.Dispose();
    }

    /// <summary>
    /// Keys other than 0 and 1 map to null, both here and in GetlistClass.
    /// </summary>
    Transform GetParentTrans( uint key)
    {
        if (key == 0)
        { return ClassicParent; }
        else if (key == 1)
        { return SuitParent; }
        return null;
    }

    List<CloakChildShop> GetlistClass(uint key)
    {
        if (key == 0)
        { return Classic; }
        else if (key == 1)
        { return Suit; }
        return null;
    }

    #endregion
}
