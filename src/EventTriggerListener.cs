/*
 * Gives a GameObject one reusable UI event hook: Get finds or adds the component, and each
 * EventTrigger override forwards to its delegate if one is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Added on demand by Get; each pointer or select event calls its delegate with this gameObject.
/// </summary>
public class EventTriggerListener : EventTrigger {
    /// <summary>
    /// Delegates are public fields, so assigning with = replaces an earlier handler while += chains
    /// them.
    /// </summary>
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onUp;
    public VoidDelegate onUpdateSelect;

    /// <summary>
    /// Reusing the existing component keeps repeated Get calls from stacking listeners that would
    /// each fire.
    /// </summary>
    public static EventTriggerListener Get(GameObject go) {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null) {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    /// <summary>
    /// Unset delegates are skipped, so an event with no handler does nothing.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData) {
        if (onClick != null) onClick(gameObject);
    }
    public override void OnPointerDown(PointerEventData eventData) {
        if (onDown != null) onDown(gameObject);
    }
    public override void OnPointerEnter(PointerEventData eventData) {
        if (onEnter != null) onEnter(gameObject);
    }
    public override void OnPointerExit(PointerEventData eventData) {
        if (onExit != null) onExit(gameObject);
    }
    public override void OnPointerUp(PointerEventData eventData) {
        if (onUp != null) onUp(gameObject);
    }
    public override void OnUpdateSelected(BaseEventData eventData) {
        if (onUpdateSelect != null) onUpdateSelect(gameObject);
    }
}
