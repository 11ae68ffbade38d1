// Stands in for UnityEngine.GameObject: components, activation down the hierarchy, and the lenient placeholder mode.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal static GameObject creating;
        internal readonly List<Component> components = new List<Component>();
        // placeholder: part of a blank prefab standing for missing layout; asset: a prefab root, never active in the scene.
        internal bool placeholder, asset, keepOnLoad, dying, selfActive = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Create(typeof(Transform));
            EngineHost.objects.Add(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is stored as the layer here; Unity only accepts 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
        /// Tag Manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && !dying && (transform.parentT is null ? !asset : transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            Refresh();
        }

        internal void Refresh()
        {
            foreach (var c in components.ToArray()) (c as MonoBehaviour)?.RefreshState();
            foreach (var t in transform.children.ToArray()) t.gameObject.Refresh();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Add(componentType, 0);

        internal Component Add(Type t, int depth)
        {
            var c = Create(t);
            if (placeholder) Placeholders.Fill(c, depth);
            (c as MonoBehaviour)?.RefreshState();
            return c;
        }

        internal Component Create(Type t)
        {
            var prev = creating;
            creating = this;
            Component c;
            try { c = (Component)Activator.CreateInstance(t, true); }
            finally { creating = prev; }
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m) EngineHost.behaviours.Add(m);
            return c;
        }

        internal static bool CanAdd(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && t != typeof(Transform);
        /// <summary>
        /// On a placeholder object, GetComponent and GetComponentInChildren add and return a
        /// missing component instead of returning null as Unity does; types that CanAdd rejects
        /// still give null.
        /// </summary>
        Component Lenient(Type t) => placeholder && CanAdd(t) ? Add(t, 0) : null;

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType) ?? Lenient(type);
        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => InChildren(type, includeInactive).FirstOrDefault() ?? Lenient(type);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => InChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => InChildren(type, includeInactive).ToArray();

        IEnumerable<Component> InChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !selfActive) yield break;
            foreach (var c in components.Where(type.IsInstanceOfType).ToArray()) yield return c;
            foreach (var t in transform.children.ToArray())
                foreach (var c in t.gameObject.InChildren(type, includeInactive)) yield return c;
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is not null; t = t.parentT)
                if (t.gameObject.components.Find(c => c is T) is Component c) return (T)(object)c;
            return default;
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed && EngineHost.Method(m.GetType(), methodName) != null) { received = true; EngineHost.Call(m, methodName, value); }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            foreach (var t in transform.children.ToArray()) t.gameObject.BroadcastMessage(methodName, value);
        }

        public static GameObject Find(string name)
        {
            var go = name.Contains('/') ? EngineHost.FindPath(name.TrimStart('/')) : EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
            return go && go.activeInHierarchy ? go : null;
        }
    }
}
