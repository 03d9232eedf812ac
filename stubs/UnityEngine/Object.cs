// Stand-in for Unity's Object (engine not rebuilt): name, fake null, Destroy at frame end, Instantiate (deep hierarchy copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.go?.name : m_name; }
            set { if (this is Component c) c.go.name = value; else m_name = value; }
        }

        public static implicit operator bool(Object exists) { return !ReferenceEquals(exists, null) && !exists.destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = !x, yn = !y;
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { if (obj && !StandIn.destroyQueue.Contains(obj)) StandIn.destroyQueue.Add(obj); }
        public static void DestroyImmediate(Object obj) { if (obj) DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            // A component passed in makes this cast throw InvalidCastException in this stub,
            // unlike Unity, which applies the call to the component's GameObject.
            var g = (GameObject)target;
            if (g.transform.p == null) g.keep = true;
            else StandIn.AddLog("Warning: DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
        }

        // OnDisable, then OnDestroy, on the component or on every component of the object and its children.
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Transform) throw new InvalidOperationException("Destroying the transform component is not allowed.");
            var all = new List<GameObject>();
            if (o is GameObject g) g.Collect(all, true);
            var comps = o is Component one ? new List<Component> { one } : all.SelectMany(x => x.comps).ToList();
            foreach (var c in comps) if (c.onEnabled) { c.onEnabled = false; StandIn.Send(c, "OnDisable"); }
            foreach (var c in comps) { if (c.awoken) StandIn.Send(c, "OnDestroy"); c.destroyed = true; }
            o.destroyed = true;
            if (o is Component k) RemoveRef(k.go.comps, k);
            else if (o is GameObject r)
            {
                if (r.transform.p != null) RemoveRef(r.transform.p.kids, r.transform);
                foreach (var x in all) { x.destroyed = true; RemoveRef(StandIn.live, x); }
            }
        }

        // List.Remove would match by Equals, and every destroyed object equals null.
        internal static void RemoveRef<T>(List<T> list, T x) where T : Object
        {
            int i = list.FindIndex(e => ReferenceEquals(e, x));
            if (i >= 0) list.RemoveAt(i);
        }

        public static Object Instantiate(Object original) { return Clone(original, Vector3.zero, Quaternion.identity, false); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, Vector3.zero, Quaternion.identity, false); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation, true); }

        // Copies the whole hierarchy of a GameObject (the code copies no other kind); references into it are remapped to
        // the copies; Awake runs on the active copy.
        static Object Clone(Object original, Vector3 position, Quaternion rotation, bool place)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here, and anything else makes this cast throw,
            // whereas Unity, given a component, copies that component's whole GameObject and
            // returns the matching component of the copy.
            GameObject root = CloneObject((GameObject)original, null, map);
            root.name += "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            if (place) { root.transform.position = position; root.transform.rotation = rotation; }
            StandIn.Sync(root);
            return root;
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.transform is RectTransform, false) { activeSelf = src.activeSelf, tag = src.tag, layer = src.layer };
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.CopyFrom(src.transform);
            if (parent != null) { g.transform.p = parent; parent.kids.Add(g.transform); }
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = g;
                g.comps.Add(copy);
                map[c] = copy;
            }
            foreach (var k in src.transform.kids) CloneObject(k.go, g.transform, map);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (Keeps(f.FieldType, v)) continue;
                    f.SetValue(to, Remap(v, map));
                }
        }

        // Like Unity's serializer: delegates, dictionaries and engine helper objects (events) are not copied; the copy keeps its own.
        static bool Keeps(Type t, object v)
        {
            return v is Delegate || v is IDictionary || (v != null && !(v is Object) && !(v is IList) && !t.IsValueType && v.GetType().Assembly == typeof(Object).Assembly);
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) n.Add(Remap(e, map));
                return n;
            }
            return v;
        }
    }
}
