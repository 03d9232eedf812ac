// Stand-in for Unity's UnityEngine.UI (engine not rebuilt): UI components keep their values; events fire as in Unity.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour { public virtual Color color { get; set; } = Color.white; }
    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0f, 1f); } }
        float fill = 1;
    }

    public class Text : MaskableGraphic
    {
        string m_text = "";
        public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }
        public int fontSize { get; set; } = 14;
        // Widest line, at half the font size per narrow character and the full size per wide (CJK) one.
        public virtual float preferredWidth
        {
            get
            {
                float best = 0;
                foreach (var line in m_text.Split('\n'))
                {
                    float w = 0;
                    foreach (char c in line) w += c < 0x2E80 ? fontSize * 0.5f : fontSize;
                    if (w > best) best = w;
                }
                return best;
            }
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour { }
    public class Shadow : BaseMeshEffect { public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f); }
    public class Outline : Shadow { }
    public class ScrollRect : UIBehaviour { }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        internal bool Usable { get { return gameObject.inScene && enabled && interactable; } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable { public bool isOn { get; set; } }

    public class Slider : Selectable
    {
        float min, max = 1, v;
        public float minValue { get { return min; } set { min = value; this.value = v; } }
        public float maxValue { get { return max; } set { max = value; this.value = v; } }
        // Clamped to the range, as Unity's Mathf.Clamp does (min first).
        public virtual float value { get { return v; } set { v = value < min ? min : value > max ? max : value; } }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public bool isFocused { get; internal set; }
        string m_text = "";
        public string text
        {
            get { return m_text; }
            set
            {
                value = value ?? ""; if (m_text == value) return; m_text = value;
                // the child Text stands for the field's textComponent, which shows the text
                var shown = GetComponentInChildren<Text>(); if (shown != null) shown.text = value;
                onValueChanged.Invoke(value);
            }
        }
        // Focus given by StandIn.TypeText lasts until the end of the next frame; losing it ends the edit.
        void LateUpdate() { if (isFocused) EndEdit(); }
        void OnDisable() { if (isFocused) EndEdit(); }
        void EndEdit()
        {
            isFocused = false;
            if (StandIn.uiSelected == gameObject) StandIn.Select(null);
            onEndEdit.Invoke(m_text);
        }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<string> options { get; set; } = new List<string>();
        int m_value;
        // As in Unity: no change and no event without options or when the value is the same.
        public int value
        {
            get { return m_value; }
            set
            {
                if (value == m_value || options.Count == 0) return;
                m_value = System.Math.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(m_value);
            }
        }
        public void AddOptions(List<string> options) { this.options.AddRange(options); }
        public void ClearOptions() { options.Clear(); m_value = 0; }
    }
}
