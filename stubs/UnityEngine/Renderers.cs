// Stand-in for Unity's renderers, Animator and ParticleSystem (engine not rebuilt): they keep what is set and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
        public Material[] materials { get; set; } = new Material[0];
        // As in Unity, reading the material of a renderer without one gives it one.
        public Material material
        {
            get { if (materials.Length == 0) materials = new[] { new Material { name = "Default-Material" } }; return materials[0]; }
            set { if (materials.Length == 0) materials = new[] { value }; else materials[0] = value; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer { public Color color { get; set; } = Color.white; }

    public sealed class LineRenderer : Renderer
    {
        internal Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < positions.Length) positions[index] = position; }
    }

    public sealed class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal string state;
        internal int layer;
        internal float normalizedTime;
        public bool GetBool(string name) { return values.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetBool(string name, bool value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetInteger(string name, int value) { values[name] = value; }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; this.layer = layer; this.normalizedTime = normalizedTime; }
    }

    public sealed class ParticleSystem : Component
    {
        internal bool playing;
        internal float time;
        public void Play() { Each(true, p => p.playing = true); }
        public void Stop() { Each(true, p => p.playing = false); }
        public void Clear() { }
        // Advances (or, with restart, restarts at) t seconds and leaves the system paused, as Unity does.
        public void Simulate(float t, bool withChildren, bool restart = true) { Each(withChildren, p => { p.time = restart ? t : p.time + t; p.playing = false; }); }
        void Each(bool withChildren, Action<ParticleSystem> a) { foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) a(p); }
    }
}
