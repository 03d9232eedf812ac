// Stand-in for Unity's GameObject (engine not rebuilt): active state, tag/layer, components, Find among active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool keep;
        internal readonly bool isAsset;
        Transform t;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false) { }
        internal GameObject(string name, bool rect, bool asset)
        {
            this.name = name;
            isAsset = asset;
            t = rect ? new RectTransform() : new Transform();
            t.go = this;
            comps.Add(t);
            if (!asset) StandIn.live.Add(this);
        }

        public Transform transform { get { return t; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted here; Unity throws for a tag not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (t.p == null || t.p.go.activeInHierarchy); } }
        internal bool inScene { get { return !isAsset && !destroyed && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            StandIn.Sync(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T r) return r;
            return default(T);
        }

        public T GetComponentInChildren<T>() { var a = GetComponentsInChildren<T>(false); return a.Length > 0 ? a[0] : default(T); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var objs = new List<GameObject>();
            Collect(objs, includeInactive);
            var r = new List<T>();
            foreach (var g in objs) foreach (var c in g.comps) if (c is T x) r.Add(x);
            return r.ToArray();
        }

        internal void Collect(List<GameObject> into, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            into.Add(this);
            foreach (var k in t.kids) k.go.Collect(into, includeInactive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform)) return t is RectTransform ? t : (t = t.ToRect());
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (!comps.Exists(rc.type.IsInstanceOfType)) AddComponent(rc.type);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            comps.Add(c);
            StandIn.Sync(this);
            return c;
        }

        // A name, or a path ("a/b", "/root/b"), among active objects.
        public static GameObject Find(string name)
        {
            string[] segs = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var g in StandIn.live.ToArray())
            {
                if (!g.inScene || g.name != segs[0] || (name.StartsWith("/") && g.t.p != null)) continue;
                if (segs.Length == 1) return g;
                var f = g.t.Find(segs[1]);
                if (f != null && f.go.activeInHierarchy) return f.go;
            }
            return null;
        }
    }
}
