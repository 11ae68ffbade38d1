/*
 * Starts hit, glow and death material effects on a character and recolours dragon models. Each
 * static Play method reuses the ChangeMaterial cached on the target's model info, or attaches one
 * to a suitable skinned mesh. It then lazily builds that effect's material from ListShader and
 * sets a per-frame callback that animates shader properties along an AnimationCurve. Finally it
 * starts the effect and records it in cacheModelInfo and lastEffectShaderType. The methods read
 * tuning values through Instance, so they need a live manager that has run Awake.
 */
using UnityEngine;
using Welrovo.Util;
using System.Collections.Generic;
using System;

/// <summary>
/// 相关效果说明：
/// RimLight用于受击
/// </summary>

public class ShaderEffectManager : MonoBehaviour
{
    #region 配置参数

    public List<Shader> ListShader;

    [SerializeField]
    private AnimationCurve hitAnimCurve = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);

    [SerializeField]
    private AnimationCurve glowAnimCurve = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);

    [SerializeField]
    private AnimationCurve dieAnimCurve = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);
    #endregion
    #region 参数控制
    [SerializeField]
    private Color hitInColor = new Color(0.9f, 0.68f, 0.1f, 1f);
    [SerializeField]
    private Color hitOutColor = new Color(0.9f, 0.68f, 0.1f, 1f);

    [SerializeField]
    private Color glowColor = new Color(0.9f, 0.68f, 0.1f, 1f);
    #endregion

    public float durationTest = 3f;
    public float delayTest = 3f;

    public float hitStrenth = 4.4f;

    public static ShaderEffectManager Instance;

    void Awake()
    {
        // The static methods depend on this; OnDestroy sets it back to null.
        Instance = this;
    }

    void OnDestroy()
    {
        if (ListShader != null)
        {
            ListShader.Clear();
            ListShader = null;
        }
        Instance = null;
    }

    public static void PlayerHitEffect(BaseController target, float duration)
    {
        if (target == null || target.cacheModelInfo == null)
            return;

        ChangeMaterial tcg = target.cacheModelInfo.changeMaterial;
        if (tcg != null)
        {
            // A running glow blocks hit effects entirely.
            if (tcg.isPlaying && target.lastEffectShaderType == eEffectShaderType.GlowEffect)
                return;
            // A repeated hit during a running hit only restarts its timer instead of rebuilding
            // materials.
            if (tcg.isPlaying && (tcg.GetEffectShaderType() == eEffectShaderType.HitEffect) && tcg.GetEffectShaderType()== target.lastEffectShaderType)
            {
                tcg.RefreshMaterialEff();
                return;
            }
        }
        else
        {
            //玩家类型的受击效果
            if (target.ObType == ObjectType.MajorCharacter || target.ObType == ObjectType.RemoteCharacter)
            {
                // Characters in the Taitan ready state get no hit effect.
                if (target.readyState == eReadyState.Taitan)
                {
                    return;
                }
                if (target.characterGene != null)
                {
                    SkinnedMeshRenderer baseMesh = target.characterGene.baseMesh;
                    SkinnedMeshRenderer newMesh = target.characterGene.newMesh;
                    SkinnedMeshRenderer currentMesh = null;
                    // When both meshes are active the new mesh wins, because it is checked second.
                    if (baseMesh != null && baseMesh.gameObject.activeSelf)
                    {
                        currentMesh = baseMesh;
                    }
                    if (newMesh != null && newMesh.gameObject.activeSelf)
                    {
                        currentMesh = newMesh;
                    }
                    if (currentMesh != null)
                    {
                        tcg = currentMesh.gameObject.GetComponent<ChangeMaterial>();
                        if (tcg == null)
                            tcg = currentMesh.gameObject.AddComponent<ChangeMaterial>();
                    }

                }
            }
                //怪物类型的受击效果
            else
            {
                // Scans from the last renderer down and takes the first one that is active and
                // enabled, adding a ChangeMaterial if it has none.
                for (int i = target.cacheModelInfo.skinnedMeshRenders.Length - 1; i >= 0; i--)
                {
                    SkinnedMeshRenderer skin = target.cacheModelInfo.skinnedMeshRenders[i];
                    if (skin != null && skin.gameObject.activeSelf && skin.enabled)
                    {
                        tcg = skin.gameObject.GetComponent<ChangeMaterial>();
                        if (tcg == null)
                            tcg = skin.gameObject.AddComponent<ChangeMaterial>();
                        break;
                    }
                }
            }
        }

        if(tcg == null)
        {
            Debug.LogError("changeMaterial   is  null  !!!!");
            return;
        }
        // Each ChangeMaterial builds its hit material only once, then reuses it for later hits.
        if (tcg.Materials[eEffectShaderType.HitEffect] == null)
        {
            tcg.Materials[eEffectShaderType.HitEffect] = new UnityEngine.Material(ShaderEffectManager.Instance.ListShader[eEffectShaderType.HitEffect]);
            tcg.Materials[eEffectShaderType.HitEffect].SetFloat("_Strength", ShaderEffectManager.Instance.hitStrenth);
            tcg.Materials[eEffectShaderType.HitEffect].SetColor("_In", ShaderEffectManager.Instance.hitInColor);
            tcg.Materials[eEffectShaderType.HitEffect].SetColor("_Outside", ShaderEffectManager.Instance.hitOutColor);
        }
        tcg.Duration = duration;
        // Called every frame with progress t. Strength and inner colour are reapplied so edits to
        // the manager take effect live, while the outer colour is scaled by the curve. With the
        // default curve at t=0.5, hitOutColor is halved.
        tcg.ActionUpDateMaterial = (t) =>
        {
            if (tcg != null && tcg.Materials[eEffectShaderType.HitEffect] != null)
            {
                tcg.Materials[eEffectShaderType.HitEffect].SetFloat("_Strength", ShaderEffectManager.Instance.hitStrenth);
                tcg.Materials[eEffectShaderType.HitEffect].SetColor("_In", ShaderEffectManager.Instance.hitInColor);
                float outTemp = ShaderEffectManager.Instance.hitAnimCurve.Evaluate(t);
                tcg.Materials[eEffectShaderType.HitEffect].SetColor("_Outside", ShaderEffectManager.Instance.hitOutColor * outTemp);
            }
        };

        // The cache and lastEffectShaderType are written after starting, so the checks at the top
        // see this effect on the next call.
        tcg.AddHitMaterialEff();
        target.cacheModelInfo.changeMaterial = tcg;
        target.lastEffectShaderType = tcg.GetEffectShaderType();
    }

    public static void PlayGlowEffect(BaseController target, float duration)
    {
        if (target == null || target.cacheModelInfo == null)
            return;

        ChangeMaterial tcg = target.cacheModelInfo.changeMaterial;
        if (tcg != null)
        {
            if (tcg.isPlaying && target.lastEffectShaderType == eEffectShaderType.GlowEffect && tcg.GetEffectShaderType()== target.lastEffectShaderType)
            {
                tcg.RefreshMaterialEff();
                return;
            }
        }
        else
        {
            // Unlike the monster hit path, renderers here only need to be enabled, not active.
            for (int i = target.cacheModelInfo.skinnedMeshRenders.Length - 1; i >= 0; i--)
            {
                SkinnedMeshRenderer skin = target.cacheModelInfo.skinnedMeshRenders[i];
                if (skin != null && skin.enabled)
                {
                    tcg = skin.gameObject.GetComponent<ChangeMaterial>();
                    if (tcg == null)
                        tcg = skin.gameObject.AddComponent<ChangeMaterial>();
                    break;
                }
            }
        }

        if (tcg == null)
        {
            Debug.LogError("changeMaterial   is  null  !!!!");
            return;
        }
        if (tcg.Materials[eEffectShaderType.GlowEffect] == null)
        {
            tcg.Materials[eEffectShaderType.GlowEffect] = new UnityEngine.Material(ShaderEffectManager.Instance.ListShader[eEffectShaderType.HitEffect]);
            tcg.Materials[eEffectShaderType.GlowEffect].SetFloat("_Strength", 4.4f);
            tcg.Materials[eEffectShaderType.GlowEffect].SetColor("_In", ShaderEffectManager.Instance.glowColor);
            tcg.Materials[eEffectShaderType.GlowEffect].SetColor("_Outside", Color.black);
        }
        tcg.Duration = duration;
        tcg.ActionUpDateMaterial = (t) =>
        {
            if (tcg != null && tcg.Materials[eEffectShaderType.GlowEffect] != null)
            {
                tcg.Materials[eEffectShaderType.GlowEffect].SetFloat("_Strength", 4.4f);
                tcg.Materials[eEffectShaderType.GlowEffect].SetColor("_In", ShaderEffectManager.Instance.glowColor);
                // The curve value becomes a grey outer colour, so with the default curve it goes
                // from white to black over the duration.
                float temp1 = ShaderEffectManager.Instance.glowAnimCurve.Evaluate(t);
                tcg.Materials[eEffectShaderType.GlowEffect].SetColor("_Outside", new Color(temp1, temp1, temp1, 1f));
            }
        };

        tcg.AddGlowMaterialEff();
        target.cacheModelInfo.changeMaterial = tcg;
        target.lastEffectShaderType = tcg.GetEffectShaderType();
    }

    public static void PlayDieEffect(BaseController target, float duration, Action effectChangeOver)
    {
        if (target == null || target.cacheModelInfo == null)
            return;

        ChangeMaterial tcg = target.cacheModelInfo.changeMaterial;
        if (tcg != null)
        {
            if (tcg.isPlaying && target.lastEffectShaderType == eEffectShaderType.DieEffect && tcg.GetEffectShaderType() == target.lastEffectShaderType)
            {
                tcg.RefreshMaterialEff();
                return;
            }
        }

        // Runs even when a component is cached. With no break, every enabled renderer gets a
        // ChangeMaterial, and tcg ends up on the enabled renderer with the lowest index.
        for (int i = target.cacheModelInfo.skinnedMeshRenders.Length - 1; i >= 0; i--)
        {
            SkinnedMeshRenderer skin = target.cacheModelInfo.skinnedMeshRenders[i];
            if (skin != null && skin.enabled)
            {
                for (int j = skin.sharedMaterials.Length - 1; j >= 0; j--)
                {
                    // If any material already uses an "Additive" shader or the die shader, the
                    // method returns without starting the effect or invoking effectChangeOver.
                    if (skin.sharedMaterials[j].shader.name.Contains("Additive") || skin.sharedMaterials[j].shader.name.Contains(ShaderEffectManager.Instance.ListShader[eEffectShaderType.DieEffect].name))
                        return;
                }
                tcg = skin.gameObject.GetComponent<ChangeMaterial>();
                if (tcg == null)
                    tcg = skin.gameObject.AddComponent<ChangeMaterial>();
            }
        }

        // With no usable renderer the callback runs at once, so the caller is still told the
        // effect is over.
        if (tcg == null)
        {
            if (effectChangeOver != null)
                effectChangeOver();
            return;
        }
        if (tcg.Materials[eEffectShaderType.DieEffect] == null)
        {
            tcg.Materials[eEffectShaderType.DieEffect] = new UnityEngine.Material(ShaderEffectManager.Instance.ListShader[eEffectShaderType.DieEffect]);
        }

        // The swap is deferred through FrameTimerHeap with arguments 1500 and 0. By then the
        // target may be gone, which is checked first.
        FrameTimerHeap.AddTimer(1500, 0, () =>
        {
            if (target == null || target.CoreModel == null)
            {
                if (effectChangeOver != null)
                    effectChangeOver();
                return;
            }

            tcg.Duration = duration;
            tcg.ActionUpDateMaterial = (t) =>
            {
                // The curve value drives "_CutFactor"; with the default curve it goes from 1 down
                // to 0.
                float temp1 = ShaderEffectManager.Instance.dieAnimCurve.Evaluate(t);
                if (tcg != null)
                    tcg.Materials[eEffectShaderType.DieEffect].SetFloat("_CutFactor", temp1);
            };
            // Handing the callback to changeOver means it fires when the effect ends or the
            // component is destroyed.
            tcg.changeOver = effectChangeOver;
            tcg.ReplaceMaterialEff();
            target.cacheModelInfo.changeMaterial = tcg;
            target.lastEffectShaderType = tcg.GetEffectShaderType();
        });

    }
    /// <summary>
    /// 换色
    /// </summary>
    public static void ChangeBodyShaderColor(string monsterName, SkinnedMeshRenderer[] skinnedMeshs)
    {
        // Returns early for a null name or an empty array.
        if (monsterName == null || skinnedMeshs.Length == 0)
        {
            return;
        }
        for (int i = 0; i < skinnedMeshs.Length; i++)
        {
            if (skinnedMeshs[i].enabled)
            {
                switch (monsterName)
                {
                    case "Dragon_golden": //黄金
                        // Renderer.material gives each renderer its own material copy, so the
                        // colour change does not reach other models sharing the asset.
                        skinnedMeshs[i].material.SetColor("_Color", new Color(1f, 0.6f, 0f, 1f));
                        break;
                    case "Dragon_bronze"://青铜
                        skinnedMeshs[i].material.SetColor("_Color", new Color(0.25f, 0.78f, 0.34f, 1f));
                        break;
                    case "Dragon_silver":  //白银
                        skinnedMeshs[i].material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));
                        break;
                    case "Dragon_platnium":    //铂金
                        skinnedMeshs[i].material.SetColor("_Color", new Color(1f, 1.0f, 1f, 1f));
                        break;
                    case "Dragon_diamond":  //钻石
                        skinnedMeshs[i].material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
                        break;
                    default:
                        // An unknown name logs this once for each enabled renderer.
                        Debug.LogError("there is no that kind of dragon" + monsterName);
                        break;
                }
            }
        }

    }
}
