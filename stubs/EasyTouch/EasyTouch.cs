// Stand-in for the EasyTouch 3 joystick (plug-in not rebuilt): a floating stick read from the mouse,
// in virtual-screen units (top-left origin), raising its move events with the axis (-1..1, y up).
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public enum JoystickAnchor { None, LowerLeft }
    public static event System.Action<MovingJoystick> On_JoystickMove, On_JoystickMoveEnd;

    const float zoneRadius = 100;
    public JoystickAnchor JoyAnchor { get; set; } = JoystickAnchor.LowerLeft;
    // With no anchor the stick's centre; at LowerLeft the shift of the centre from (radius, height - radius).
    public Vector2 JoystickPositionOffset { get; set; }
    // A press starts the stick only inside its zone.
    public bool RestrictArea { get; set; }
    public bool visible { get; set; } = true;
    bool held, moved;

    Vector2 Center
    {
        get
        {
            Vector2 o = JoystickPositionOffset;
            return JoyAnchor == JoystickAnchor.None ? o : new Vector2(zoneRadius + o.x, VirtualScreen.height - zoneRadius - o.y);
        }
    }

    // After the frame's Update, so a centre moved to the finger this frame is used.
    void LateUpdate()
    {
        Vector2 axis = Vector2.zero;
        if (visible && Input.GetMouseButton(0))
        {
            Vector2 p = Input.mousePosition;
            Vector2 d = new Vector2(p.x / VirtualScreen.xRatio, VirtualScreen.height - p.y / VirtualScreen.yRatio) - Center;
            float m = Vector2.Distance(d, Vector2.zero);
            held = held || !RestrictArea || m <= zoneRadius;
            if (held && m > 0) axis = d * (System.Math.Min(m, zoneRadius) / m / zoneRadius);
            axis.y = -axis.y;
        }
        else held = false;
        bool moving = axis.x != 0 || axis.y != 0;
        if (moving) On_JoystickMove?.Invoke(new MovingJoystick { joystickName = name, joystickAxis = axis });
        else if (moved) On_JoystickMoveEnd?.Invoke(new MovingJoystick { joystickName = name });
        moved = moving;
    }
}

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
}

// A 1024 x 768 virtual screen stretched over the real one.
public static class VirtualScreen
{
    public const float width = 1024, height = 768;
    public static float xRatio { get { return Screen.width / width; } }
    public static float yRatio { get { return Screen.height / height; } }
}
