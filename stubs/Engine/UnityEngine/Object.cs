// Stands in for UnityEngine.Object: names, Unity's null rules, Destroy and Instantiate (hierarchy clone with remapped references).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class Object
    {
        string objName = "";
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }
        public HideFlags hideFlags { get; set; }

        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0f) => EngineHost.ScheduleDestroy(obj, t);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => EngineHost.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its root to be kept, without a warning, whereas Unity applies
            // DontDestroyOnLoad only to root objects and warns for a child.
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type) => EngineHost.objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.Cast<Object>().Prepend(g)).Where(type.IsInstanceOfType).ToArray();

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, false, position, rotation);

        static Object Clone(Object original, Transform parent, bool stays, Vector3? position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                // A material, ScriptableObject or other object outside a hierarchy is copied
                // shallowly here, so its arrays, lists and class fields stay shared with the
                // original, whereas Unity's Instantiate copies the object's serialized data.
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var kv in map.ToArray())
                if (kv.Key is Component c && c is not Transform)
                    foreach (var f in SerializedFields(c.GetType())) f.SetValue(kv.Value, CopyValue(f.GetValue(c), map, 0));
            if (parent) root.transform.Attach(parent);
            if (stays && parent) { root.transform.position = src.transform.position; root.transform.rotation = src.transform.rotation; }
            if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation; }
            root.Refresh();
            return map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { placeholder = s.placeholder, layer = s.layer, tag = s.tag, selfActive = s.selfActive };
            map[s] = g;
            map[s.transform] = g.transform;
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            g.transform.localScale = s.transform.localScale;
            foreach (var c in s.components)
                if (c is not Transform)
                {
                    var d = g.Create(c.GetType());
                    map[c] = d;
                    if (c is Behaviour b) ((Behaviour)d).on = b.on;
                }
            foreach (var t in s.transform.children) CloneTree(t.gameObject, map).transform.Attach(g.transform);
            return g;
        }

        // Unity serializes public and [SerializeField] fields; the engine's own stand-in types keep all their storable fields.
        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && Storable(f.FieldType) && (f.IsPublic || t.Assembly == typeof(Object).Assembly
                        || f.CustomAttributes.Any(a => a.AttributeType.Name == "SerializeField")))
                        yield return f;
        }

        /// <summary>
        /// Any value type, and arrays or lists whose elements are arrays or lists, count as
        /// storable here and are copied on Instantiate, whereas Unity skips structs without
        /// [Serializable] and does not serialize nested arrays or lists.
        /// </summary>
        static bool Storable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.IsArray && t.GetArrayRank() == 1 && Storable(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Storable(t.GetGenericArguments()[0])
            || t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true;

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: case string: case ValueType: return v;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(CopyValue(x, map, depth));
                    return list;
                default:
                    // Eight levels of nested class values are copied (depths 0 to 7), and anything
                    // deeper becomes null, whereas Unity's serializer allows ten levels.
                    if (depth > 7) return null;
                    var copy = New(v.GetType());
                    foreach (var f in SerializedFields(v.GetType())) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                    return copy;
            }
        }

        internal static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
    }
}
