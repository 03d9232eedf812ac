// Stand-in for Unity's Transform and RectTransform (engine not rebuilt): hierarchy, local and world position/rotation/scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// Scales are multiplied axis by axis here, ignoring every rotation in the chain, whereas
        /// Unity derives lossyScale from the world matrix, so the two differ under a rotated parent
        /// with non-uniform scale.
        /// </summary>
        internal Vector3 lossyScale { get { return p == null ? localScale : Vector3.Scale(p.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return p == null ? localPosition : p.ToWorld(localPosition); }
            set { localPosition = p == null ? value : p.ToLocal(value); }
        }
        public Quaternion rotation
        {
            get { return p == null ? localRotation : Quaternion.Mul(p.rotation, localRotation); }
            set { localRotation = p == null ? value : Quaternion.Mul(Quaternion.Inverse(p.rotation), value); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 forward { get { return Quaternion.Rotate(rotation, new Vector3(0, 0, 1)); } }

        public Vector3 TransformPoint(Vector3 v) { return ToWorld(v); }
        Vector3 ToWorld(Vector3 v)
        {
            Vector3 w = localPosition + Quaternion.Rotate(localRotation, Vector3.Scale(localScale, v));
            return p == null ? w : p.ToWorld(w);
        }
        Vector3 ToLocal(Vector3 w)
        {
            if (p != null) w = p.ToLocal(w);
            return Vector3.Div(Quaternion.Rotate(Quaternion.Inverse(localRotation), w - localPosition), localScale);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 f = worldPosition - position;
            if (f.magnitude < 1e-6f) return;
            // World up kept up (no roll): the pitch, then the yaw, of the direction.
            double deg = 180 / Math.PI;
            rotation = Quaternion.Euler(new Vector3((float)(Math.Asin(Math.Clamp(-f.y / f.magnitude, -1, 1)) * deg), (float)(Math.Atan2(f.x, f.z) * deg), 0));
        }

        public Transform parent { get { return p; } set { SetParent(value); } }
        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == p) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            if (p != null) p.kids.Remove(this);
            p = parent;
            if (parent != null) parent.kids.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                localScale = p == null ? ws : Vector3.Div(ws, p.lossyScale);
            }
            StandIn.Sync(go);
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (var seg in name.Split('/'))
            {
                t = t.kids.Find(k => k.go.name == seg);
                if (t == null) return null;
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            // A root object is left where it is in this stub, while Unity reorders it among the
            // scene's root objects.
            if (p == null) return;
            p.kids.Remove(this);
            p.kids.Insert(Math.Clamp(index, 0, p.kids.Count), this);
        }

        public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

        internal virtual void CopyFrom(Transform s) { localPosition = s.localPosition; localRotation = s.localRotation; localScale = s.localScale; }

        // AddComponent<RectTransform> on a plain object: the RectTransform takes the Transform's place.
        internal RectTransform ToRect()
        {
            var r = new RectTransform { go = go, p = p, awoken = awoken };
            r.CopyFrom(this);
            r.kids.AddRange(kids);
            foreach (var k in kids) k.p = r;
            if (p != null) p.kids[p.kids.IndexOf(this)] = r;
            go.comps[go.comps.IndexOf(this)] = r;
            destroyed = true;
            return r;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            if (s is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }
}
