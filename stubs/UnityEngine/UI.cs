// Stand-in for Unity's UnityEngine.UI (engine not rebuilt): UI components keep their values; events fire as in Unity.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour { public Color color { get; set; } = Color.white; }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; }
    }

    public class Text : Graphic
    {
        string m_text = "";
        public string text { get { return m_text; } set { m_text = value ?? ""; } }
        public int fontSize { get; set; } = 14;
        // Widest line, at half the font size per narrow character and the full size per wide (CJK) one.
        public float preferredWidth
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

    public class Shadow : UIBehaviour { public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f); }
    public class Outline : Shadow { }
    public class ScrollRect : UIBehaviour { }

    public class Selectable : UIBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable { public bool isOn { get; set; } }

    public class Slider : Selectable
    {
        float min, max = 1, v;
        public float minValue { get { return min; } set { min = value; this.value = v; } }
        public float maxValue { get { return max; } set { max = value; this.value = v; } }
        // Clamped to the range, as Unity's Mathf.Clamp does (min first).
        public float value { get { return v; } set { v = value < min ? min : value > max ? max : value; } }
    }

    public class InputField : Selectable
    {
        public bool isFocused { get; internal set; }
        string m_text = "";
        public string text
        {
            get { return m_text; }
            set
            {
                m_text = value ?? "";
                // the child Text stands for the field's textComponent, which shows the text
                var shown = GetComponentInChildren<Text>(); if (shown != null) shown.text = m_text;
            }
        }
        // Focus given by StandIn.TypeText lasts until the end of the next frame, then the field is no longer selected.
        void LateUpdate() { OnDisable(); }
        void OnDisable() { if (isFocused && StandIn.uiSelected == gameObject) StandIn.uiSelected = null; isFocused = false; }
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
