/*
 * Shows the player's model with a level-based effect on a UI panel and lets the user rotate it by
 * dragging. AddModeToPanel sets the level label and respawns the model only when clothing, weapon
 * or their flags differ from the last call. It then applies the level's effect using the player's
 * camp.
 */
using UnityEngine;

public class forgTempPanel : MonoBehaviour
{
    public GuiModelBag modelParent;
    public UILabel efflvlLab;
    private bool oldisEduWeapon = false;
    private bool oldisEduCloth = false;
    private int oldclothing = -9999;
    private int oldweapon_right_ = -9999;
    private UIDragRotation _dragRotate;

    void Awake()
    {
        // Drags on the model area are routed to OnDragObject from the start, before any model may
        // exist.
        UIEventListener.Get(modelParent.gameObject).onDrag += OnDragObject;
    }

    void OnDragObject(GameObject go, Vector2 deltaPos)
    {
        ////对模型进行旋转
        if (_dragRotate == null && modelParent.GetComponentsInChildren<UIDragRotation>(true).Length > 0)
        {
            _dragRotate = modelParent.GetComponentsInChildren<UIDragRotation>(true)[0];
        }
        if (_dragRotate != null)
        {
            _dragRotate.OnDragObject(deltaPos);
        }
    }
    public void SetValue(int level)
    {
        AddModeToPanel(level);
    }
    public void AddModeToPanel(int level)
    {
        // The label text comes from a language lookup keyed by "wxshow" and the level as a string.
        efflvlLab.text = SystemManager.database.GetLanguagePark("wxshow", level + string.Empty);
        // The -9999 starting values make the first call spawn the model, unless both ids really
        // are -9999 and both flags false.
        if (oldclothing != PlayerManager.characterInfo.clothing || oldweapon_right_ != PlayerManager.characterInfo.weapon_right_ || oldisEduWeapon != PlayerManager.characterInfo.isEduWeapon || oldisEduCloth != PlayerManager.characterInfo.isEduCloth)
        {
            modelParent.SpawnGuiCharModel(modelParent.transform, PlayerManager.characterInfo.carr, (int)PlayerManager.characterInfo.sex, PlayerManager.characterInfo.clothing, PlayerManager.characterInfo.weapon_right_, 0f, PlayerManager.characterInfo.isEduCloth, PlayerManager.characterInfo.isEduWeapon, null, 150, true, true);
        }
        // The snapshot is updated after the comparison, so the next call respawns only on a real
        // change.
        oldclothing = PlayerManager.characterInfo.clothing;
        oldweapon_right_ = PlayerManager.characterInfo.weapon_right_;
        oldisEduWeapon = PlayerManager.characterInfo.isEduWeapon;
        oldisEduCloth = PlayerManager.characterInfo.isEduCloth;
        if (PlayerManager.characterInfo != null)
        {
            modelParent.AddWuxunEffectToModel(level, (int)PlayerManager.characterInfo.camp);
        }
    }
   

    

}
