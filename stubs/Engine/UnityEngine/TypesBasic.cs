// Stand-in for Unity's small types: attributes, KeyCode, LayerMask, animator infos, GUIContent, UnityAction and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    /// <summary>
    /// The menu name is ignored here, while Unity's attribute keeps it as componentMenu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    /// <summary>
    /// Only None and Escape are defined here, while Unity's KeyCode names every key (Escape is also
    /// 27 there), so a key command with any other name fails to parse.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };

        // The project's own layer names are missing: each new name takes the next user layer (8..31).
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            if (layers.TryGetValue(layerName, out int l)) return l;
            l = layers.Count + 3;
            if (l > 31) return -1;
            layers[layerName] = l;
            return l;
        }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
        public float length, normalizedTime;
    }

    public struct AnimatorTransitionInfo
    {
        public int fullPathHash;
        public float normalizedTime;
    }

    public class GUIContent
    {
        public string text;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners run in the order they were added; removing takes out one equal delegate (same method and target).
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
    }
}
