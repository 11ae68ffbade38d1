/*
 * Draws one board tile from a Cross.Variant config. SetConfData shows either a bag item, when
 * "awd" has "tpid", or an icon picked by the "img" key, and arrow tiles are rotated by direction.
 * setIcon and setIcon2 send a few special names to the chineseIcon texture instead of a sprite.
 * Clicking the icon shows the config's "tips" text as a rich tooltip. SetConfData hides icon2 but
 * does not reset the rotation, atlas, bag item or chineseIcon, so ClearTile must run first when a
 * tile is reused.
 */
using Cross;

public class eachpoint : UnityEngine.MonoBehaviour
{
    public int idx;
    public float posx;
    public float posy;
    public UISprite icon;
    public UISprite icon2;
    public UIAtlas headiconAtlas;
    public UIAtlas defaultAtlas;

    public GuiBagItem _bagitem;

    /// <summary>
    /// Stays null until SetConfData runs, and SetCurTip checks for that.
    /// </summary>
    private Cross.Variant _confData;

    public void ClearTile()
    {
        _bagitem.gameObject.SetActive(false);
        chineseIcon.gameObject.SetActive(false);
        icon.transform.localRotation = UnityEngine.Quaternion.identity;
        setIcon("紫色格子");
        icon.atlas = defaultAtlas;
    }
    public void Awake()
    {
        // Assigning onClick replaces any handler already set on the icon object.
        UIEventListener.Get(icon.gameObject).onClick = SetCurTip;
    }
    public void SetConfData(Cross.Variant data)
    {
        _confData = data;
        icon2.gameObject.SetActive(false);
        // If "awd" exists without "tpid", nothing is drawn and "img" is not checked.
        if (_confData.ContainsKey("awd"))
        {
            if (_confData["awd"].ContainsKey("tpid"))
            {
                _bagitem.gameObject.SetActive(true);
                _bagitem.SetValue(_confData["awd"]["tpid"]._int);
                _bagitem.SetItemNum(_confData["awd"]["cnt"]._int, 0);
            }
        }else if (_confData.ContainsKey("img")){
            string key = _confData["img"]._str;
            switch (key)
            {
                case "randomimg":
                    setIcon("randomimg");
                    break;
                case "stepturn":
                    setIcon("箭头");
                    break;
                case "state":
                    // Switches to the head-icon atlas and uses the "state" value as the sprite
                    // name. Without a "state" key, the icon is left as it was.
                    if (_confData.ContainsKey("state"))
                    {
                        icon.atlas = headiconAtlas;
                        setIcon(_confData["state"]._str);
                    }
                    break;
                case "addCntImg":
                    setIcon("+1");
                    break;
                case "startImg":
                    setIcon("qidian");
                    break;
                case "endImg":
                    setIcon("zhongdian");
                    break;
                case "up_green":
                case "up_red":
                    setIcon("箭头2");
                    // The green and red variants give the same sprite, because colour is not used
                    // here. The "cnt" value goes to setIcon2.
                    if (_confData.ContainsKey("cnt"))
                    {
                        setIcon2(_confData["cnt"]._str);
                    }
                    break;
                case "down_green":
                case "down_red":
                    setIcon("箭头2");
                    // For example, "down_red" with "cnt" turns the arrow 180 degrees about Z and
                    // shows the cnt value as icon2's sprite.
                    icon.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 180);
                    if (_confData.ContainsKey("cnt"))
                    {
                        setIcon2(_confData["cnt"]._str);
                    }
                    break;
                case "left_green":
                case "left_red":
                    setIcon("箭头2");
                    icon.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 90);
                    if (_confData.ContainsKey("cnt"))
                    {
                        setIcon2(_confData["cnt"]._str);
                    }
                    break;
                case "right_green":
                case "right_red":
                    setIcon("箭头2");
                    icon.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 270);
                    if (_confData.ContainsKey("cnt"))
                    {
                        setIcon2(_confData["cnt"]._str);
                    }
                    break;
            }
        } else {
            // Used when the config has neither "awd" nor "img".
            setIcon ("紫色格子");
        }
    }
    public void SetCurTip(UnityEngine.GameObject go)
    {
        if (_confData != null)
        {
            // A tip appears only once a config is set and its "tips" string is non-empty.
            if (_confData.ContainsKey("tips") && !string.IsNullOrEmpty((string)_confData["tips"]))
            {
                UIToolTipManager.Instance.ShowRichTip(true, _confData["tips"]._str);
            }
        }
    }
    public TextureManager chineseIcon;
    /// <summary>
    /// "qidian" and "zhongdian" load a texture of the same name, and "1步" and "2步" load "yibu" and
    /// "erbu". In those cases the sprite is left unchanged. Any other name becomes the sprite,
    /// resized with MakePixelPerfect.
    /// </summary>
    private void setIcon(string str)
    {
        switch(str)
        {
            case "qidian":
                chineseIcon.gameObject.SetActive(true);
                chineseIcon.LoadTextureNow( str);
                break;
            case "zhongdian":
                chineseIcon.gameObject.SetActive(true);
                chineseIcon.LoadTextureNow(str);
                break;
            case "1步":
                chineseIcon.gameObject.SetActive(true);
                chineseIcon.LoadTextureNow("yibu");
                break;
            case "2步":
                chineseIcon.gameObject.SetActive(true);
                chineseIcon.LoadTextureNow("erbu");
                break;
            default:
                if (icon != null)
                {
                    icon.spriteName = str;
                    icon.MakePixelPerfect();
                }
                break;
        }
    }
    /// <summary>
    /// Uses the same special names as setIcon. Any other name is shown on icon2, placed 9.5 units
    /// below the tile centre.
    /// </summary>
    private void setIcon2(string str)
    {
        switch (str)
        {
            case "qidian":
            case "zhongdian":
                chineseIcon.gameObject.SetActive(true);
                chineseIcon.LoadTextureNow(str);
                return;
            case "1步":
                chineseIcon.gameObject.SetActive(true);
                chineseIcon.LoadTextureNow("yibu");
                return;
            case "2步":
                chineseIcon.gameObject.SetActive(true);
                chineseIcon.LoadTextureNow("erbu");
                return;
        }
        if (icon2 != null)
        {
            icon2.transform.localPosition = new UnityEngine.Vector3(0, -9.5f, 0);
            icon2.gameObject.SetActive(true);
            icon2.spriteName = str;
            icon2.MakePixelPerfect();
        }
    }
}
