// Stand-in for the Unity engine: immediate-mode GUI. Boxes drawn are recorded; a Button returns
// true once for each click the host queued on its label.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        private static GUISkin s_Skin;
        private static readonly List<string> s_QueuedClicks = new List<string>();
        private static readonly List<(Rect rect, string text)> s_Boxes = new List<(Rect rect, string text)>();
        private static readonly List<(Rect rect, string text)> s_Buttons = new List<(Rect rect, string text)>();

        public static GUISkin skin
        {
            get
            {
                if (s_Skin == null)
                    s_Skin = new GUISkin();
                return s_Skin;
            }
            set { s_Skin = value; }
        }

        public static Color backgroundColor { get; set; } = Color.white;

        // Stand-in only: every Box drawn, in order.
        public static IReadOnlyList<(Rect rect, string text)> Boxes
        {
            get { return s_Boxes; }
        }

        // Stand-in only: every Button drawn, in order.
        public static IReadOnlyList<(Rect rect, string text)> Buttons
        {
            get { return s_Buttons; }
        }

        public static void Box(Rect position, string text)
        {
            s_Boxes.Add((position, text));
        }

        public static bool Button(Rect position, string text)
        {
            s_Buttons.Add((position, text));
            int index = s_QueuedClicks.IndexOf(text);
            if (index < 0)
                return false;
            s_QueuedClicks.RemoveAt(index);
            return true;
        }

        // Stand-in only: the next Button drawn with this label reports one click.
        public static void QueueClick(string label)
        {
            s_QueuedClicks.Add(label);
        }

        // Stand-in only: forgets queued clicks, recorded boxes and buttons, the skin and the colour.
        public static void Reset()
        {
            s_QueuedClicks.Clear();
            s_Boxes.Clear();
            s_Buttons.Clear();
            s_Skin = null;
            backgroundColor = Color.white;
        }
    }

    public sealed class GUISkin : Object
    {
        private GUIStyle m_Box = new GUIStyle();
        private GUIStyle m_Button = new GUIStyle();

        public GUIStyle box
        {
            get { return m_Box; }
            set { m_Box = value; }
        }

        public GUIStyle button
        {
            get { return m_Button; }
            set { m_Button = value; }
        }
    }

    public class GUIStyle
    {
        private GUIStyleState m_Normal = new GUIStyleState();

        public GUIStyleState normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

        // 0 means the font's own size, as in Unity.
        public int fontSize { get; set; }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
    }
}
