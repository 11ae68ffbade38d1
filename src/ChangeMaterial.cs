/*
 * Swaps effect materials onto the Renderer of the same GameObject for a timed period, then puts
 * the original materials back. Each Add or Replace call picks an effect index, stamps the start
 * time and calls _UpdateMaterial, which saves the current materials and installs the effect one.
 * Update then feeds ActionUpDateMaterial a progress value until Duration runs out. At that point
 * RestoreValue undoes the swap and Reset clears the state and fires changeOver once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChangeMaterial : MonoBehaviour
{
    /// <summary>
    /// Indexed by the eEffectShaderType values 0 to 2; callers fill slots lazily, and
    /// _UpdateMaterial reads the slot chosen by currShaderEffect.
    /// </summary>
    public Material[] Materials = new Material[3];

    [SerializeField]
    private bool _isAdd = true;
    private Material _oldMat;
    private Material[] _oldMats;
    /// <summary>
    /// -1 while idle; Reset sets it back, so GetEffectShaderType returns -1 between effects.
    /// </summary>
    private int currShaderEffect = -1;
    public Action<float> ActionUpDateMaterial;
    private Renderer _render;
    public float Duration = 1f;
    public Action changeOver;
    private float startTimeTick;
    public bool isPlaying = false;

    public int GetEffectShaderType()
    {
        return currShaderEffect;
    }
    public void AddHitMaterialEff()
    {
        _isAdd = true;
        isPlaying = true;
        currShaderEffect = eEffectShaderType.HitEffect;
        startTimeTick = Time.time;
        _UpdateMaterial();
    }

    public void AddGlowMaterialEff()
    {
        _isAdd = true;
        isPlaying = true;
        currShaderEffect = eEffectShaderType.GlowEffect;
        startTimeTick = Time.time;
        _UpdateMaterial();
    }

    /// <summary>
    /// Restarts the timer without touching the materials, so a running effect is simply prolonged.
    /// </summary>
    public void RefreshMaterialEff()
    {
        startTimeTick = Time.time;
    }

    public void ReplaceMaterialEff()
    {
        _isAdd = false;
        isPlaying = true;
        currShaderEffect = eEffectShaderType.DieEffect;
        startTimeTick = Time.time;
        _UpdateMaterial();
    }

    /// <summary>
    /// Progress is elapsed time over Duration, from 0 up to 1. For example, with Duration 2 started
    /// at time 10, time 11 passes 0.5, and after time 12 the materials are restored.
    /// </summary>
    void Update()
    {
        if (!isPlaying) return;
        if (startTimeTick + Duration < Time.time)
        {
            RestoreValue();
            Reset();
            return;
        }

        if (ActionUpDateMaterial != null)
            ActionUpDateMaterial((Time.time - startTimeTick) / Duration);
    }

    void _UpdateMaterial()
    {
        // Undoes any swap still in place first; otherwise the saved "old" materials would include
        // the previous effect's material and it could never be removed.
        RestoreValue();
        if (Materials == null) return;
        _render = this.gameObject.GetComponent<Renderer>();
        _oldMat = _render.sharedMaterial;
        _oldMats = _render.sharedMaterials;
        if (_isAdd)
        {
            // Add mode keeps the original slots and appends the effect material. Two materials
            // become three, with the effect in the last slot, so it draws over the model.
            int NewLength = _oldMats.Length + 1;
            Material[] NewMaterials = new Material[NewLength];
            _oldMats.CopyTo(NewMaterials, 0);
            // The effect material takes the main texture of the renderer's first original
            // material.
            Materials[currShaderEffect].mainTexture = _oldMat.mainTexture;
            NewMaterials[NewLength - 1] = Materials[currShaderEffect];
            _render.sharedMaterial = Materials[currShaderEffect];
            _render.sharedMaterials = NewMaterials;
        }
        else
        {
            // Replace mode puts the effect material into every slot, keeping the same slot count.
            int num = _oldMats.Length;
            if (_oldMat == null) return;
            Materials[currShaderEffect].mainTexture = _oldMat.mainTexture;
            Material[] Newmtls = new Material[num];
            for (int i = 0; i < Newmtls.Length; i++)
            {
                Newmtls[i] = Materials[currShaderEffect];
                Newmtls[i].mainTexture = _oldMat.mainTexture;
            }
            _render.sharedMaterial = Materials[currShaderEffect];
            _render.sharedMaterials = Newmtls;
        }
    }
    
    public void RestoreValue()
    {
        // Does nothing when no swap is saved, so calling it twice or before any effect is
        // harmless; the saved references are cleared afterwards for that reason.
        if (_oldMat == null)
            return;

        if (_isAdd)
        {
            _render.sharedMaterial = _oldMat;
            _render.sharedMaterials = _oldMats;
        }
        else
        {
            _render.sharedMaterial = _oldMat;
            _render.sharedMaterials = _oldMats;
        }
        _oldMat = null;
        _oldMats = null;
    }

    private void Reset()
    {
        // changeOver is cleared after it runs, so it fires once, whether the effect ended in
        // Update or the component was destroyed.
        isPlaying = false;
        currShaderEffect = -1;
        if (changeOver != null)
        {
            changeOver();
            changeOver = null;
        }
    }

    void OnDestroy()
    {
        Reset();
    }
}

/// <summary>
/// Plain int constants that serve as indices both into ChangeMaterial.Materials and into
/// ShaderEffectManager.ListShader.
/// </summary>
public class eEffectShaderType
{
    public static readonly int HitEffect = 0;
    public static readonly int DieEffect = 1;
    public static readonly int GlowEffect = 2;
}
