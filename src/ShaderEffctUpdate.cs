/*
 * Runs one timed shader effect at a time on its object. IntialShaderEff records the type and start
 * time and sets isPlaying; each Update then passes normalized elapsed time to ActionUpDateMaterial
 * until Duration has passed. Reset then clears the state and fires changeOver once before dropping
 * it. Disabling or destroying the component also resets it, and destroying it frees every material
 * in Mat.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShaderEffctUpdate : MonoBehaviour {
    private eShaderEffectType currShaderEffect = eShaderEffectType.None;
    public List<Material>  Mat;
    public float Duration = 1f;
    public Action<float> ActionUpDateMaterial;
    public Action changeOver;
    private float startTimeTick = 0;
    public bool isPlaying = false;

    public eShaderEffectType GetEffectShaderType()
    {
        return currShaderEffect;
    }

    public void IntialShaderEff(eShaderEffectType type)
    {
        currShaderEffect = type;
        startTimeTick = Time.time;
        isPlaying = true;
    }

    void Update()
    {

        if (!isPlaying) return; 

        if (startTimeTick + Duration < Time.time)
        {
            this.Reset();
            return;
        }

        if (ActionUpDateMaterial != null)
        {
            // Example: Duration 1.5 with 0.75 s elapsed passes 0.5.
            ActionUpDateMaterial((Time.time - startTimeTick) / Duration);
        }

        
    }

    public void Reset()
    {
        isPlaying = false;

        currShaderEffect = eShaderEffectType.None;

        if (changeOver != null)
        {
            changeOver();
            changeOver = null;
        }

        
    }

    void OnDestroy()
    {
        if (Mat != null)
        {
            for (int i = 0; i < Mat.Count; i++)
            {
                Destroy(Mat[i]);
            }
            Mat.Clear();
        }
        Mat = null;
        this.Reset();
    }

    void OnDisable()
    {
        this.Reset();
    }
}
