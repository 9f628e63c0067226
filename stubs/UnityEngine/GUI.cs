// Stand-in for Unity's immediate-mode UnityEngine.GUI and GUILayout: nothing is drawn, each control returns the value it was given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUI
    {
        public delegate void WindowFunction(int id);

        // Runs the window's contents once.
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            GUILayout.shown.Clear();
            func(id);
            return clientRect;
        }
    }

    public sealed class GUILayoutOption { }

    public class GUILayout
    {
        // Host read-out: the texts of the labels and toggles in the last window.
        public static readonly List<string> shown = new List<string>();

        public static void Space(float pixels) { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(string style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void Label(string text, params GUILayoutOption[] options) => shown.Add(text);
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) => value;

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            shown.Add(text);
            return value;
        }

        public static bool Toggle(bool value, string text, string style, params GUILayoutOption[] options) => Toggle(value, text);

        public static GUILayoutOption MaxWidth(float maxWidth) => new GUILayoutOption();
    }
}
