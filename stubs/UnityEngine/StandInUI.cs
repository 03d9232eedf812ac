// Control surface of the engine stand-in (UI part): pointer events, typing and dropdown choices sent to UI objects as a finger would.
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class StandIn
    {
        internal static GameObject uiSelected, uiPressed;

        // A press and a release on the object: enter, down, up, click (EventTrigger, Button.onClick, Toggle flip), exit.
        public static void Click(GameObject go) { PointerDown(go); PointerUp(go); }

        // Enter to the object and its parents, then down to the nearest handler (EventTrigger or Selectable) from it up,
        // which a Selectable makes the selected object.
        public static void PointerDown(GameObject go)
        {
            if (!go || !go.inScene) return;
            var data = new PointerEventData();
            for (var t = go.transform; t != null; t = t.parent) Trigger(t.gameObject, e => e.OnPointerEnter(data));
            var h = uiPressed = Handler(go);
            if (h != uiSelected) uiSelected = null;
            if (h == null) return;
            Trigger(h, e => e.OnPointerDown(data));
            foreach (var c in h.comps) if (c is Selectable s && s.Live) { uiSelected = h; break; }
        }

        // Up to the pressed object (or the handler under the release when nothing is pressed); a release on the pressed
        // object clicks it; then exit to the object and its parents.
        public static void PointerUp(GameObject go)
        {
            GameObject p = uiPressed, h = go && go.inScene ? Handler(go) : null;
            bool click = p && p == h;
            uiPressed = null;
            if (!go) return;
            var data = new PointerEventData();
            if (!p) p = h;
            if (p && p.inScene)
            {
                Trigger(p, e => e.OnPointerUp(data));
                if (click)
                    foreach (var c in p.comps.ToArray())
                        if (c is EventTrigger e && e.Live) Guard(() => e.OnPointerClick(data));
                        else if (c is Button b && b.Live) Guard(b.onClick.Invoke);
                        else if (c is Toggle tg && tg.Live) tg.isOn = !tg.isOn;
            }
            for (var t = go.transform; t != null; t = t.parent) Trigger(t.gameObject, e => e.OnPointerExit(data));
        }

        // Focuses an active, enabled InputField and sets its text; the focus ends at the end of the next frame, so code
        // that polls isFocused sees it.
        public static void TypeText(GameObject go, string text)
        {
            var f = go ? go.GetComponent<InputField>() : null;
            if (f == null || !f.Live) return;
            uiSelected = go;
            f.isFocused = true;
            f.text = text;
        }

        // Sets the value of an active, enabled Dropdown (onValueChanged fires when it changes).
        public static void Choose(GameObject go, int index)
        {
            var d = go ? go.GetComponent<Dropdown>() : null;
            if (d != null && d.Live) Guard(() => d.value = index);
        }

        static GameObject Handler(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.comps) if ((c is EventTrigger || c is Selectable) && ((Behaviour)c).enabled) return t.gameObject;
            return null;
        }

        internal static void Trigger(GameObject g, Action<EventTrigger> send)
        {
            foreach (var c in g.comps.ToArray()) if (c is EventTrigger e && e.Live) Guard(() => send(e));
        }

        // As Unity's event system, an exception in a handler is logged and the others still run.
        internal static void Guard(Action a) { try { a(); } catch (Exception e) { LogException(e); } }
    }
}
