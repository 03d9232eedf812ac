// Stand-in for Unity's immediate-mode GUILayout (engine not rebuilt): a button reports a press named by StandIn.PressGUIButton once.
namespace UnityEngine
{
    public static class GUILayout
    {
        internal static string pressed;

        public static bool Button(string text)
        {
            if (pressed == null || (text != pressed && text.Trim() != pressed.Trim())) return false;
            pressed = null;
            return true;
        }

        public static void Label(string text) { }
    }
}
