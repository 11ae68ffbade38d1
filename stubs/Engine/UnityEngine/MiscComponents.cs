// Stand-in for Unity's built-in components: renderers, particles, Animator, Camera, colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        // A renderer stands for missing art, so it starts with one blank material.
        Material[] slots;
        Material[] Slots => slots ??= new[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } };

        public bool enabled { get; set; } = true;
        public Material sharedMaterial
        {
            get => Slots.Length > 0 ? Slots[0] : null;
            set { if (Slots.Length == 0) slots = new[] { value }; else slots[0] = value; }
        }
        public Material[] sharedMaterials { get => (Material[])Slots.Clone(); set => slots = (Material[])value.Clone(); }

        // As in Unity, reading material(s) gives this renderer its own copies of the shared materials.
        public Material material { get => Slots.Length > 0 ? Own(0) : null; set => sharedMaterial = value; }
        public Material[] materials
        {
            get { for (int i = 0; i < Slots.Length; i++) Own(i); return (Material[])slots.Clone(); }
            set => sharedMaterials = value;
        }

        Material Own(int i)
        {
            Material m = slots[i];
            if (m == null || m.owner == this) return m;
            return slots[i] = new Material(m) { name = m.name + " (Instance)", owner = this };
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }
    public class ParticleSystem : Component { }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        public void SetFloat(int id, float value) => parameters[id] = value;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        /// <summary>
        /// Any id is stored as given, and reading an id never set, or set through the other
        /// getter's type, gives 0 without a message, whereas Unity checks ids against the
        /// controller's parameters and warns about one that does not exist.
        /// </summary>
        public float GetFloat(int id) => parameters.TryGetValue(id, out object v) && v is float f ? f : 0;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public void SetInteger(int id, int value) => parameters[id] = value;
        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public int GetInteger(int id) => parameters.TryGetValue(id, out object v) && v is int i ? i : 0;
        public int GetInteger(string name) => GetInteger(StringToHash(name));

        // No animation clips or state machine: one empty state, never in a transition.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => default;
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) => default;
        public bool IsInTransition(int layerIndex) => false;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The aspect is computed once from Screen when the camera is built and keeps that value if
        /// the screen size changes later, whereas Unity's camera follows the screen's aspect unless
        /// aspect is set.
        /// </summary>
        public float fieldOfView = 60, orthographicSize = 5, aspect = (float)Screen.width / Screen.height;
        public bool orthographic;

        float HalfHeight(float depth) => orthographic ? orthographicSize : depth * MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(p.z);
            return new Vector3(p.x / (2 * h * aspect) + 0.5f, p.y / (2 * h) + 0.5f, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            Vector3 p = new Vector3((position.x - 0.5f) * 2 * h * aspect, (position.y - 0.5f) * 2 * h, position.z);
            return transform.position + transform.rotation * p;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
}
