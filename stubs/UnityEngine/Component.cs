// Stand-in for Unity's Component, Behaviour, MonoBehaviour and Coroutine (engine not rebuilt).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, onEnabled;
        // Not destroyed, on an active scene object (and, for a Behaviour, enabled).
        internal virtual bool Live { get { return !destroyed && go.inScene; } }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set { if (m_enabled == value) return; m_enabled = value; if (go != null) StandIn.Sync(go); }
        }
        internal override bool Live { get { return m_enabled && base.Live; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            if (co.Advance()) StandIn.coroutines.Add(co);
            return co;
        }
    }

    // A running coroutine: one step a frame, whatever it yields (a yielded WWW is always done).
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        readonly System.Collections.Generic.Stack<IEnumerator> outer = new System.Collections.Generic.Stack<IEnumerator>();

        // One step a frame (a WWW is done at once, null waits a frame); a yielded enumerator runs to its end before
        // the routine goes on. False once the routine has ended or thrown.
        internal bool Advance()
        {
            try
            {
                while (!routine.MoveNext())
                {
                    if (outer.Count == 0) return false;
                    routine = outer.Pop();
                }
                if (!(routine.Current is IEnumerator inner)) return true;
                outer.Push(routine);
                routine = inner;
                return Advance();
            }
            catch (System.Exception e) { StandIn.LogException(e); return false; }
        }
    }
}
