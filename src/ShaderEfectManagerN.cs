/*
 * Scene singleton that holds tuning values (hit duration, monster shader name, fade times and
 * curves) and static methods that start shader effects on a target's model. Each play method first
 * reuses the ShaderEffctUpdate cached on target.cacheModelInfo. Failing that, it scans the skinned
 * mesh renderers from last to first for an enabled one whose shared materials use the monster
 * shader, then fetches or adds a ShaderEffctUpdate on it and hands it that renderer's material
 * instances. It then sets shader properties, installs per-frame and completion callbacks, starts
 * the component, and stores the component and its effect type back on the target. The static
 * methods read Instance, so an instance must have run Awake first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShaderEfectManagerN : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the static methods read settings through it.
    /// </summary>
    static ShaderEfectManagerN _instance = null;

    /// <summary>
    /// With the default 0, the effect ends on the first Update where Time.time has moved past the
    /// start time, so the outline shows for about one frame unless the Inspector sets a longer
    /// duration.
    /// </summary>
    [SerializeField]
    float monsterHitEffDuration = 0;
    [SerializeField]
    string monsterShaderName = "Unlit/Monster";

    [SerializeField]
    float fadeInTime = 1f;
    [SerializeField]
    float fadeOutTime = 1.5f;
    /// <summary>
    /// With the defaults, showAnimCurve eases from 1 at t = 0 to 0 at t = 1, and dieAnimCurve does
    /// the reverse; both drive _DissloveAmount.
    /// </summary>
    [SerializeField]
    AnimationCurve showAnimCurve = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);
    [SerializeField]
    AnimationCurve dieAnimCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

    public static ShaderEfectManagerN Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }
    void OnDestroy()
    {
        _instance = null;
    }

    public static void PlayMonsterHitEffect(BaseController target)
    {
        if (target == null || target.cacheModelInfo == null) return;

        ShaderEffctUpdate sheffupdate = target.cacheModelInfo.shaderEffUpdate;

        if (sheffupdate != null)
        {
            // A hit that lands while any effect is playing, a fade included, is dropped rather
            // than restarting it.
            if (sheffupdate.isPlaying)
            {
                return;
            }
        }
        else
        {
            // Walks from the last renderer backwards and stops at the first one that yields
            // matching materials, so only one renderer gets the effect.
            for (int i = target.cacheModelInfo.skinnedMeshRenders.Length - 1; i >= 0; i--)
            {
                var ss = target.cacheModelInfo.skinnedMeshRenders[i];
                if (ss == null) continue;
                if (!ss.enabled) continue;

                if (CheckMonsterShaderMonster(ss))
                {
                    List<Material> mats = GetMonsterShaderMonster(ss);
                    if (mats != null && mats.Count > 0)
                    {
                        sheffupdate = ss.gameObject.GetComponent<ShaderEffctUpdate>();
                        if (sheffupdate == null)
                            sheffupdate = ss.gameObject.AddComponent<ShaderEffctUpdate>();
                        // These come from skin.materials, which are per-renderer instances;
                        // ShaderEffctUpdate destroys them in its OnDestroy.
                        sheffupdate.Mat = mats;
                        break;
                    }
                }
            }
        }

        if (sheffupdate == null)
            return;
        if (sheffupdate.Mat == null)
            return;

        for (int i = 0; i < sheffupdate.Mat.Count; i++)
        {
            sheffupdate.Mat[i].SetInt("_OpenOutLine", 1);
        }
        sheffupdate.Duration = Instance.monsterHitEffDuration;

        // Clears any dissolve callback left by an earlier fade, so Update only counts time for the
        // hit.
        sheffupdate.ActionUpDateMaterial = null;

        // Appended, not assigned. Reset runs the whole chain once and then clears it, so the
        // outline is switched off when the duration ends or the component is disabled.
        sheffupdate.changeOver += () =>
        {
            if (sheffupdate.Mat != null)
            {
                for (int i = 0; i < sheffupdate.Mat.Count; i++)
                {
                    sheffupdate.Mat[i].SetInt("_OpenOutLine", 0);
                }
            }

        };

        sheffupdate.IntialShaderEff(eShaderEffectType.MonsterHit);
        target.cacheModelInfo.shaderEffUpdate = sheffupdate;
        // Read after IntialShaderEff, so this records MonsterHit.
        target.lastShaderEffType = sheffupdate.GetEffectShaderType();
    }

    /// <summary>
    /// Checks sharedMaterials, which does not create material instances.
    /// </summary>
    public static bool CheckMonsterShaderMonster(SkinnedMeshRenderer skin)
    {
        for (int i = 0; i < skin.sharedMaterials.Length; i++)
        {
            if (skin.sharedMaterials[i] != null)
            {
                if (skin.sharedMaterials[i].shader != null)
                {
                    if (skin.sharedMaterials[i].shader.name.Equals(Instance.monsterShaderName))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public static List<Material> GetMonsterShaderMonster(SkinnedMeshRenderer skin)
    {
        List<Material> mats = new List<Material>();
        for (int i = 0; i < skin.sharedMaterials.Length; i++)
        {
            if (skin.sharedMaterials[i] != null)
            {
                if (skin.sharedMaterials[i].shader != null)
                {
                    if (skin.sharedMaterials[i].shader.name.Equals(Instance.monsterShaderName))
                    {
                        // Slot i of materials matches slot i of sharedMaterials, so only the
                        // instances whose shared material uses the monster shader are collected.
                        mats.Add(skin.materials[i]);
                    }
                }
            }
        }
        return mats;
    }

    static public void PlayMonsterFadeShaderEffect(BaseController target, eShaderEffectType type, Action effectChangeOver = null)
    {
        if (target == null || target.cacheModelInfo == null) return;

        ShaderEffctUpdate sheffupdate = target.cacheModelInfo.shaderEffUpdate;

        if (sheffupdate != null)
        {
            if (sheffupdate.isPlaying)
            {
                // Unlike the hit effect, a running effect is cut short: Reset fires its completion
                // chain before the fade takes over.
                sheffupdate.Reset();
            }
        }
        else
        {
            for (int i = target.cacheModelInfo.skinnedMeshRenders.Length - 1; i >= 0; i--)
            {
                var ss = target.cacheModelInfo.skinnedMeshRenders[i];
                if (ss == null) continue;
                if (!ss.enabled) continue;

                if (CheckMonsterShaderMonster(ss))
                {
                    List<Material> tempmatAry = GetMonsterShaderMonster(ss);

                    if (tempmatAry != null && tempmatAry.Count > 0)
                    {
                        sheffupdate = ss.gameObject.GetComponent<ShaderEffctUpdate>();
                        if (sheffupdate == null)
                            sheffupdate = ss.gameObject.AddComponent<ShaderEffctUpdate>();
                        sheffupdate.Mat = tempmatAry;
                        break;
                    }
                }
            }
        }

        if (sheffupdate == null)
        {
            // Without a usable renderer, the caller's continuation still runs at once.
            if (effectChangeOver != null)
            {
                effectChangeOver();
            }
            return;
        }

        for (int i = 0; i < sheffupdate.Mat.Count; i++)
        {
            sheffupdate.Mat[i].SetInt("_OpenOutLine", 0);
        }

        float dissolveTime = 0;
        AnimationCurve animcurve = null;
        // Only MonsterFadeIn and MonsterFadeOff choose a time and curve, and the code below
        // evaluates animcurve, so it relies on type being one of them.
        if (type == eShaderEffectType.MonsterFadeIn)
        {
            dissolveTime = Instance.fadeInTime;
            animcurve = Instance.showAnimCurve;
        }
        else if (type == eShaderEffectType.MonsterFadeOff)
        {
            dissolveTime = Instance.fadeOutTime;
            animcurve = Instance.dieAnimCurve;
        }

        sheffupdate.Duration = dissolveTime;
        // Sets the start value before the first Update so the first frame already matches the
        // curve: 1 for a default fade-in, 0 for a default fade-out.
        float initV = animcurve.Evaluate(0f);
        if (sheffupdate.Mat != null)
        {
            for (int i = 0; i < sheffupdate.Mat.Count; i++)
            {
                sheffupdate.Mat[i].SetFloat("_DissloveAmount", initV);
            }
        }

        // Receives elapsed / Duration from Update. For example, a fade-out with fadeOutTime 1.5
        // that is 0.75 s in gets t = 0.5, and the default dieAnimCurve gives 0.5.
        sheffupdate.ActionUpDateMaterial = (t) =>
        {
            float dissolveValue = animcurve.Evaluate(t);
            if (sheffupdate.Mat != null)
            {
                for (int i = 0; i < sheffupdate.Mat.Count; i++)
                {
                    sheffupdate.Mat[i].SetFloat("_DissloveAmount", dissolveValue);
                }
            }
        };

        // At the end, dissolve and outline go back to 0 before the caller's effectChangeOver runs.
        sheffupdate.changeOver += () =>
        {
            if (sheffupdate.Mat != null)
            {
                for (int i = 0; i < sheffupdate.Mat.Count; i++)
                {
                    sheffupdate.Mat[i].SetInt("_OpenOutLine", 0);
                    sheffupdate.Mat[i].SetFloat("_DissloveAmount", 0);
                }
                if (effectChangeOver != null)
                {
                    effectChangeOver();
                }
            }

        };

        sheffupdate.IntialShaderEff(type);
        target.cacheModelInfo.shaderEffUpdate = sheffupdate;
        target.lastShaderEffType = sheffupdate.GetEffectShaderType();
    }
}
