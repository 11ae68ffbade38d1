// Stands in for UnityEngine.Component, Behaviour and MonoBehaviour: lifecycle messages, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        protected Component() { gameObject = GameObject.creating; }

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject?.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, object value = null) => gameObject.BroadcastMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; (this as MonoBehaviour)?.RefreshState(); }
        }
        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled, dying;

        // Awake once when first active in the hierarchy, then OnEnable/OnDisable whenever "enabled and active" changes.
        internal void RefreshState()
        {
            if (destroyed) return;
            if (!awoken && !dying && gameObject.activeInHierarchy)
            {
                awoken = true;
                EngineHost.Call(this, "Awake");
                if (destroyed) return;
            }
            bool should = on && !dying && gameObject.activeInHierarchy;
            if (should != onEnabled)
            {
                onEnabled = should;
                EngineHost.Call(this, should ? "OnEnable" : "OnDisable");
            }
            if (!gameObject.activeInHierarchy) StopAllCoroutines();
        }

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null) =>
            EngineHost.CanStart(this) ? EngineHost.StartCoroutine(this, EngineHost.Call(this, methodName, value) as IEnumerator, methodName) : null;
        public void StopCoroutine(string methodName) => EngineHost.StopCoroutines(this, c => c.name == methodName);
        public void StopCoroutine(IEnumerator routine) => EngineHost.StopCoroutines(this, c => c.routine == routine);
        public void StopCoroutine(Coroutine routine) => EngineHost.StopCoroutines(this, c => c == routine);
        public void StopAllCoroutines() => EngineHost.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => EngineHost.Invoke(this, methodName, time, -1f);
        /// <summary>
        /// A repeatRate of zero or less makes this a single Invoke here, while Unity throws for a
        /// repeat rate that small.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.Invoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineHost.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => EngineHost.CancelInvoke(this, methodName);
        public bool IsInvoking() => EngineHost.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => EngineHost.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
