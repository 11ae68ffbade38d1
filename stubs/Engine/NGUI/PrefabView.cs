// Stands in for the event wiring a missing NGUI prefab holds (clicks, toggles, sliders, inputs, drags, array fields), read from a plain view file.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

internal static class PrefabView
{
    // Data/Resources/<path>.json: { "child/path" ("" the root): { "click": "Type.Method", "group": 1, "on": true (a toggle starts on), "change": "Type.Method", "slider": …, "input": …, "popup": …, "drag": …, "press": …, "tap": … (a listener's click), "target": "child/path" (a play tween's target), "from": [x, y, z] (a scale tween, still until played, and its start), "finished": "Type.Method" (a tween's end),
    // "name": "NewName", "add": "ScriptType", "active": false, "exact": true, "parent": "other/child" (moved under it), "arrays": { "field": 15, "other": ["a", "b"] } } }; exact: the child is laid out as it is,
    // nothing is added to it on demand; arrays: an array or list field of a script on the child gets that many children (field0…) or the named ones
    internal static void Apply(GameObject root, string path)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Data", "Resources", path + ".json");
        if (!File.Exists(file)) return;
        using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
        foreach (JsonProperty child in doc.RootElement.EnumerateObject())
        {
            GameObject go = child.Name == "" ? root : root.transform.Find(child.Name).gameObject;
            // "arg": the prefab child a one-parameter handler gets (or its component), as an NGUI delegate's parameter names it; else the child itself.
            GameObject arg = child.Value.TryGetProperty("arg", out JsonElement argPath) ? root.transform.Find(argPath.GetString()).gameObject : go;
            foreach (JsonProperty p in child.Value.EnumerateObject())
                switch (p.Name)
                {
                    case "click": EventDelegate.Add(go.GetComponent<UIButton>().onClick, Target(go, p.Value.GetString(), arg)); break;
                    case "group": go.GetComponent<UIToggle>().group = p.Value.GetInt32(); break;
                    case "on": go.GetComponent<UIToggle>().startsActive = p.Value.GetBoolean(); break;
                    case "change": EventDelegate.Add(go.GetComponent<UIToggle>().onChange, Target(go, p.Value.GetString())); break;
                    case "slider": EventDelegate.Add(go.GetComponent<UISlider>().onChange, Target(go, p.Value.GetString())); break;
                    case "input": EventDelegate.Add(go.GetComponent<UIInput>().onChange, Target(go, p.Value.GetString())); break;
                    case "popup": EventDelegate.Add(go.GetComponent<UIPopupList>().onChange, Target(go, p.Value.GetString())); break;
                    case "drag": Events(go).drag = Target(go, p.Value.GetString()); break;
                    case "press": Events(go).press = Target(go, p.Value.GetString()); break;
                    case "tap": Events(go).tap = Target(go, p.Value.GetString()); break;
                    case "arrays": foreach (JsonProperty a in p.Value.EnumerateObject()) Array(go, a.Name, a.Value); break;
                    case "name": go.name = p.Value.GetString(); break;
                    case "active": go.SetActive(p.Value.GetBoolean()); break;
                    case "exact": go.placeholder = !p.Value.GetBoolean(); break;
                    case "target": go.GetComponent<UIPlayTween>().tweenTarget = root.transform.Find(p.Value.GetString()).gameObject; break;
                    case "from":
                        TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
                        tween.from = new Vector3(p.Value[0].GetSingle(), p.Value[1].GetSingle(), p.Value[2].GetSingle());
                        tween.enabled = false;
                        break;
                    case "finished": EventDelegate.Add(go.GetComponent<UITweener>().onFinished, Target(go, p.Value.GetString(), arg)); break;
                    case "parent": go.transform.SetParent(root.transform.Find(p.Value.GetString()), false); break;
                    case "add": go.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetType(p.Value.GetString())).First(t => t != null)); break;
                }
        }
    }

    // The named method of the nearest component of the named type on the object or its parents.
    static EventDelegate Target(GameObject go, string call, GameObject arg = null)
    {
        int dot = call.LastIndexOf('.');
        for (Transform t = go.transform; t != null; t = t.parent)
            foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>())
                if (mb.GetType().Name == call.Substring(0, dot)) return new EventDelegate(mb, call.Substring(dot + 1), arg ?? go);
        throw new InvalidOperationException("view " + go.name + ": no " + call);
    }

    static ViewEvents Events(GameObject go) { return go.GetComponent<ViewEvents>() ?? go.AddComponent<ViewEvents>(); }

    // The field of that name on a script of the object, set to a new array or list of its children (field0…, or the names given).
    static void Array(GameObject go, string field, JsonElement spec)
    {
        string[] names = spec.ValueKind == JsonValueKind.Number ? Enumerable.Range(0, spec.GetInt32()).Select(i => field + i).ToArray() : spec.EnumerateArray().Select(e => e.GetString()).ToArray();
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            FieldInfo f = mb.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f == null) continue;
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
            foreach (Transform c in go.transform.Cast<Transform>().Where(c => c.name.Length > field.Length && c.name.StartsWith(field) && c.name.Substring(field.Length).All(char.IsDigit) && !names.Contains(c.name)).ToArray())
                UnityEngine.Object.DestroyImmediate(c.gameObject);
            IList items = f.FieldType.IsArray ? System.Array.CreateInstance(t, names.Length) : (IList)Activator.CreateInstance(f.FieldType);
            for (int i = 0; i < names.Length; i++)
            {
                Transform c = go.transform.Find(names[i]);
                object item = t == typeof(GameObject) ? c.gameObject : t == typeof(Transform) ? c : c.GetComponent(t);
                if (f.FieldType.IsArray) items[i] = item; else items.Add(item);
            }
            f.SetValue(mb, items);
            return;
        }
        throw new InvalidOperationException("view " + go.name + ": no array " + field);
    }
}

// Stands in for the drag, press and click handlers a prefab's listener would call: the ones a view file names, kept so that a copy of the prefab keeps them.
internal class ViewEvents : MonoBehaviour
{
    public EventDelegate drag, press, tap;

    void OnClick() { if (tap != null) tap.Call(); }
    void OnDrag(Vector2 delta) { if (drag != null) drag.Call(gameObject, delta); }
    void OnPress(bool pressed) { if (press != null) press.Call(gameObject, pressed); }
}
