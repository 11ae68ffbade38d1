/*
 * Loads a fixed set of three NGUI atlases in the background and hands them out by name.
 * StartPreloadUI fills the list, and DownloadAtlas starts one coroutine per entry. Each coroutine
 * waits on LuaPanelManager's loader and stores the resulting atlas in its entry.
 */
using System;
using System.Collections;
using UnityEngine;

public class PreLoadUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recent instance.
    /// </summary>
    public static PreLoadUIManager Instance;

    public PreDownloadAtlas[] predownloadatlas;

    void Awake()
    {
        Instance = this;
    }

    public void StartPreloadUI()
    {
        predownloadatlas = new PreDownloadAtlas[3];

        predownloadatlas[0] = new PreDownloadAtlas();
        predownloadatlas[0].Name = "AllIcon_Atlas";

        predownloadatlas[1] = new PreDownloadAtlas();
        predownloadatlas[1].Name = "ItemFrameEffect_Atlas_mx";

        predownloadatlas[2] = new PreDownloadAtlas();
        predownloadatlas[2].Name = "ItemFrameEffect_Atlas";

        DownloadAtlas();
    }

    /// <summary>
    /// 异步加载所有预加载图集
    /// </summary>
    public void DownloadAtlas()
    {
        if (predownloadatlas != null)
        {
            for (int i = 0; i < predownloadatlas.Length; i++)
            {
                StartCoroutine(loadatlas(predownloadatlas[i]));
            }
        }
    }



    /// <summary>
    /// Compares against the lowercased name, and entries are lowercased only in the load callback.
    /// Entries without an atlas are skipped, so a call made before loading finishes returns null.
    /// </summary>
    public UIAtlas GetPreloadedAtlas(string name)
    {
        for (int i = 0; i < predownloadatlas.Length; i++)
        {
            if (predownloadatlas[i].Name.Equals(name.ToLower()) && predownloadatlas[i].atlas != null)
            {
                return predownloadatlas[i].atlas;
            }
        }

        Debug.LogWarning("not this preloaded atlas " + name);
        return null;
    }

    /// <summary>
    /// 加载图集
    /// </summary>
    /// <param name="at"></param>
    IEnumerator loadatlas(PreDownloadAtlas at)
    {
        string name = at.Name.ToLower();
        yield return LuaPanelManager.Instance.StartCoroutine(LuaPanelManager.Instance.LoadAtlas<UIAtlas>(name,
              delegate(UIAtlas obj)
              {
                  if (obj == null)
                  {
                      Debug.LogError("PreDownloadAtlas  xiazai shibai===" + name);
                  }
                  // The result is stored even when it is null, and the name is rewritten in
                  // lowercase for GetPreloadedAtlas.
                  at.atlas = obj;
                  at.Name = name;
              }));


    }
}
