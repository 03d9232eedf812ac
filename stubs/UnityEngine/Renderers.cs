// Stand-in for Unity's renderers, Animator and ParticleSystem (engine not rebuilt): they keep what is read back and draw nothing.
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
            get { if (materials.Length == 0) materials = new[] { new Material() }; return materials[0]; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer { public Color color { get; set; } }
    public sealed class LineRenderer : Renderer { public void SetPosition(int index, Vector3 position) { } }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool GetBool(string name) { return bools.TryGetValue(name, out var b) && b; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetFloat(string name, float value) { }
        public void SetInteger(string name, int value) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
    }

    public sealed class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
        public void Clear() { }
        public void Simulate(float t, bool withChildren, bool restart = true) { }
    }
}
