// Stands in for the event wiring a missing NGUI prefab holds (button clicks, toggle groups and changes), read from a plain view file.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

internal static class PrefabView
{
    // Data/Resources/<path>.json: { "child/path": { "click": "Type.Method", "group": 1, "change": "Type.Method", "name": "NewName", "add": "ScriptType", "active": false, "exact": true } }; exact: the child is laid out as it is, nothing is added to it on demand
    internal static void Apply(GameObject root, string path)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Data", "Resources", path + ".json");
        if (!File.Exists(file)) return;
        using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
        foreach (JsonProperty child in doc.RootElement.EnumerateObject())
        {
            GameObject go = root.transform.Find(child.Name).gameObject;
            foreach (JsonProperty p in child.Value.EnumerateObject())
                switch (p.Name)
                {
                    case "click": EventDelegate.Add(go.GetComponent<UIButton>().onClick, Target(go, p.Value.GetString())); break;
                    case "group": go.GetComponent<UIToggle>().group = p.Value.GetInt32(); break;
                    case "change": EventDelegate.Add(go.GetComponent<UIToggle>().onChange, Target(go, p.Value.GetString())); break;
                    case "name": go.name = p.Value.GetString(); break;
                    case "active": go.SetActive(p.Value.GetBoolean()); break;
                    case "exact": go.placeholder = !p.Value.GetBoolean(); break;
                    case "parent": go.transform.SetParent(root.transform.Find(p.Value.GetString()), false); break;
                    case "add": go.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetType(p.Value.GetString())).First(t => t != null)); break;
                }
        }
    }

    // The named method of the nearest component of the named type on the object or its parents.
    static EventDelegate Target(GameObject go, string call)
    {
        int dot = call.LastIndexOf('.');
        for (Transform t = go.transform; t != null; t = t.parent)
            foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>())
                if (mb.GetType().Name == call.Substring(0, dot)) return new EventDelegate(mb, call.Substring(dot + 1));
        throw new InvalidOperationException("view " + go.name + ": no " + call);
    }
}
