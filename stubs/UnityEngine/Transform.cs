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
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        internal Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }

        public Vector3 position
        {
            get { return p == null ? lp : p.ToWorld(lp); }
            set { lp = p == null ? value : p.ToLocal(value); }
        }
        public Quaternion rotation
        {
            get { return p == null ? lr : Quaternion.Mul(p.rotation, lr); }
            set { lr = p == null ? value : Quaternion.Mul(Quaternion.Inverse(p.rotation), value); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return Quaternion.Rotate(rotation, new Vector3(0, 0, 1)); } }

        Vector3 ToWorld(Vector3 v)
        {
            Vector3 w = lp + Quaternion.Rotate(lr, Vector3.Scale(ls, v));
            return p == null ? w : p.ToWorld(w);
        }
        Vector3 ToLocal(Vector3 w)
        {
            if (p != null) w = p.ToLocal(w);
            return Vector3.Div(Quaternion.Rotate(Quaternion.Inverse(lr), w - lp), ls);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 f = worldPosition - position;
            if (f.magnitude < 1e-6f) return;
            f = f / f.magnitude;
            Vector3 r = new Vector3(f.z, 0, -f.x);                       // up x forward, up = (0,1,0)
            r = r.magnitude < 1e-6f ? new Vector3(1, 0, 0) : r / r.magnitude;
            Vector3 u = new Vector3(f.y * r.z - f.z * r.y, f.z * r.x - f.x * r.z, f.x * r.y - f.y * r.x);
            float m00 = r.x, m11 = u.y, m22 = f.z, tr = m00 + m11 + m22;
            Quaternion q;
            if (tr > 0) { float s = (float)Math.Sqrt(tr + 1) * 2; q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4); }
            else if (m00 > m11 && m00 > m22) { float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2; q = new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s); }
            else if (m11 > m22) { float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2; q = new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s); }
            else { float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2; q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s); }
            rotation = q;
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
                ls = p == null ? ws : Vector3.Div(ws, p.lossyScale);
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
            if (p == null) return;
            p.kids.Remove(this);
            p.kids.Insert(Math.Clamp(index, 0, p.kids.Count), this);
        }

        public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

        internal virtual void CopyFrom(Transform s) { lp = s.lp; lr = s.lr; ls = s.ls; }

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
