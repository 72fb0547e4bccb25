// Stand-in for Unity 4's immediate-mode GUI, not Unity itself: nothing is drawn; what OnGUI draws
// (window titles, labels, buttons, textures) is kept for the host to print, and a button returns
// true once when the host clicks it.
namespace UnityEngine
{
    public class GUISkin : Object { }

    public class GUIStyle
    {
        public static GUIStyle none { get; } = new GUIStyle();
    }

    public sealed class GUILayoutOption { }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin { get; set; }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Engine.drawing.Add("window " + text);
            func(id);
            return clientRect;
        }

        public static bool Button(Rect position, Texture image, GUIStyle style) { return Clicked(image.name); }

        public static void DrawTexture(Rect position, Texture image) { Engine.drawing.Add("texture " + image.name); }

        internal static bool Clicked(string label)
        {
            Engine.drawing.Add("button " + label);
            if (Engine.guiClick != label) return false;
            Engine.guiClick = null;
            return true;
        }
    }

    public static class GUILayout
    {
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void Space(float pixels) { }
        public static void Label(string text, params GUILayoutOption[] options) { Engine.drawing.Add("label " + text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Clicked(text); }
    }
}
