// Stands in for Unity's loading API (WWW, AssetBundle, Resources): missing art comes back as blank placeholder assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    // file:// urls (and plain paths) read the file; any other url fails, as there is no network. Done on the next frame.
    public class WWW : IDisposable
    {
        readonly int startFrame;
        AssetBundle bundle;

        public WWW(string url)
        {
            this.url = url;
            startFrame = Time.frameCount;
            var path = url.StartsWith("file://") ? url.Substring(7) : url.Contains("://") ? null : url;
            if (path == null) error = "Cannot connect to destination host";
            else if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            // A missing local file is missing art: its bundle is a blank placeholder.
        }

        public string url { get; }
        public string error { get; }
        public byte[] bytes { get; }
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        public bool isDone => Time.frameCount > startFrame;
        public float progress => isDone ? 1f : 0f;
        /// <summary>
        /// When there is no error, each WWW hands back one AssetBundle named after the url's file,
        /// whatever the bytes hold; Unity builds the bundle from the downloaded bytes.
        /// </summary>
        public AssetBundle assetBundle => error != null ? null : bundle ??= new AssetBundle { name = Path.GetFileNameWithoutExtension(url) };
        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset => Placeholders.Load(name, typeof(GameObject));
        public Object LoadAsset(string name) => LoadAsset(name, typeof(GameObject));
        /// <summary>
        /// Every name yields an asset here, a cached or new placeholder; Unity returns null for a
        /// name the bundle does not hold.
        /// </summary>
        public Object LoadAsset(string name, Type type) => Placeholders.Load(name, type);
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        /// <summary>
        /// The asset is loaded at once, and since readyFrame stays 0, isDone is true immediately;
        /// Unity completes the request asynchronously.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest { asset = LoadAsset(name, type) };
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => LoadAssetAsync(name, typeof(T));
        /// <summary>
        /// The argument is ignored and only this bundle is marked destroyed; Unity with true also
        /// destroys the objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) => destroyed = true;
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleManifest : Object { }

    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));
        /// <summary>
        /// Any path gives a placeholder here rather than an asset from a Resources folder, so the
        /// null Unity returns for an absent path never appears, except for abstract types.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) => Placeholders.Load(path, systemTypeInstance);
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        /// <summary>
        /// Nothing is unloaded, and the operation is done at once; Unity frees unreferenced assets
        /// over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    internal static class Placeholders
    {
        const int ListCount = 8, MaxDepth = 4;
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> scripts = new Dictionary<string, Type>();

        internal static void Clear() => assets.Clear();

        // One asset per path and type, as Unity returns the same asset for the same path; a plain Object load means a prefab.
        internal static Object Load(string path, Type type)
        {
            if (type == null || type == typeof(Object)) type = typeof(GameObject);
            var name = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
            var key = type.FullName + ":" + path;
            if (assets.TryGetValue(key, out var a) && a) return a;
            Object o;
            if (type == typeof(GameObject))
            {
                var go = new GameObject(name) { asset = true, placeholder = true };
                var script = Script(name);
                if (script != null) go.AddComponent(script);
                PrefabView.Apply(go, path);
                o = go;
            }
            else if (type.IsAbstract) return null;
            else (o = (Object)Object.New(type)).name = name;
            return assets[key] = o;
        }

        // The MonoBehaviour type named like the asset, in any loaded assembly that uses the engine.
        static Type Script(string name)
        {
            if (scripts.TryGetValue(name, out var t)) return t;
            var engine = typeof(Object).Assembly;
            t = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == engine || a.GetReferencedAssemblies().Any(r => r.Name == engine.GetName().Name))
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .Where(x => typeof(MonoBehaviour).IsAssignableFrom(x) && !x.IsAbstract && !x.ContainsGenericParameters && x.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(x => x.Name != name).FirstOrDefault();
            return scripts[name] = t;
        }

        // Null serialized GameObject/Component fields of a game script get children named after the field, before Awake.
        internal static void Fill(Component c, int depth)
        {
            if (depth > MaxDepth || c.GetType().Assembly == typeof(Object).Assembly) return;
            FillFields(c, c.transform, depth);
        }

        // Serialized fields of a script or of a plain [Serializable] class it holds (Unity creates those too).
        static void FillFields(object owner, Transform at, int depth)
        {
            foreach (var f in Object.SerializedFields(owner.GetType()).Where(f => f.DeclaringType.Assembly != typeof(Object).Assembly))
            {
                var ft = f.FieldType;
                var value = f.GetValue(owner);
                if (ft.IsArray && (Fits(ft.GetElementType()) || Plain(ft.GetElementType())))
                {
                    var arr = value as Array;
                    if (arr == null || arr.Length == 0) f.SetValue(owner, arr = Array.CreateInstance(ft.GetElementType(), ListCount));
                    for (int i = 0; i < arr.Length; i++)
                        if (arr.GetValue(i) == null || arr.GetValue(i) is Object o && !o) arr.SetValue(Child(at, ft.GetElementType(), f.Name + i, depth), i);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && (Fits(ft.GetGenericArguments()[0]) || Plain(ft.GetGenericArguments()[0])))
                {
                    if (value != null) continue;
                    var list = (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < ListCount; i++) list.Add(Child(at, ft.GetGenericArguments()[0], f.Name + i, depth));
                    f.SetValue(owner, list);
                }
                else if (Fits(ft) && !(value as Object) || Plain(ft) && value == null) f.SetValue(owner, Child(at, ft, f.Name, depth));
            }
        }

        static bool Plain(Type t) => t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
            && t.Assembly != typeof(Object).Assembly && t.Namespace?.StartsWith("System") != true && !t.IsArray;

        static bool Fits(Type t) => t == typeof(GameObject) || t == typeof(Transform) || GameObject.CanAdd(t);

        static object Child(Transform at, Type t, string name, int depth)
        {
            var tr = at.Child(name) ?? at.Make(name);
            if (Plain(t))
            {
                var plain = Object.New(t);
                if (depth < MaxDepth) FillFields(plain, tr, depth + 1);
                return plain;
            }
            if (t == typeof(GameObject)) return tr.gameObject;
            if (t == typeof(Transform)) return tr;
            return tr.gameObject.components.Find(t.IsInstanceOfType) ?? tr.gameObject.Add(t, depth + 1);
        }
    }
}
