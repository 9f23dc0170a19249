// Stand-in for the Unity engine: immediate-mode GUI controls that react to the frame's event and record what they draw.
using System;

namespace UnityEngine
{
    public class Event
    {
        public static Event current;
        public EventType type;
        public Vector2 mousePosition;
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    [Serializable]
    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
    }

    public class GUISkin : Object
    {
        public GUIStyle box = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static Color color = Color.white;

        static bool Is(EventType type, Rect r) { return Event.current.type == type && r.Contains(Event.current.mousePosition); }

        // A release reacts only where the press began too, and the control that reacts uses the event.
        static bool Clicked(Rect r)
        {
            if (!Is(EventType.MouseUp, r) || !r.Contains(Player.press)) return false;
            Event.current.type = EventType.Used;
            return true;
        }

        static void Draw(string kind, Rect r, string text, Object texture, string state)
        {
            if (Event.current.type == EventType.Repaint) Player.Draw(kind, r, text, texture, state);
        }

        static Texture Image(GUIStyle style) { return style == null ? null : style.normal.background; }

        public static bool Button(Rect r, Texture image) { Draw("button", r, "", image, null); return Clicked(r); }
        public static bool Button(Rect r, string text) { return Button(r, text, null); }
        public static bool Button(Rect r, string text, GUIStyle style) { Draw("button", r, text, Image(style), null); return Clicked(r); }
        public static bool Toggle(Rect r, bool value, string text) { return Toggle(r, value, text, null); }

        public static bool Toggle(Rect r, bool value, string text, GUIStyle style)
        {
            if (Clicked(r)) value = !value;
            Draw("toggle", r, text, Image(style), value ? "on" : "off");
            return value;
        }

        /// <summary>
        /// Unity edits the text key by key while the field has keyboard focus; this stub replaces
        /// it wholesale with Player.typed whenever the focused rect equals this one.
        /// </summary>
        public static string TextField(Rect r, string text)
        {
            if (Is(EventType.MouseDown, r)) Player.focus = r;
            if (Player.typed != null && Player.focus.Equals(r)) text = Player.typed;
            Draw("field", r, text, null, null);
            return text;
        }

        public static void Label(Rect r, string text) { Draw("label", r, text, null, null); }
        public static void Box(Rect r, string text) { Draw("box", r, text, null, null); }
        public static void DrawTexture(Rect r, Texture image) { Draw("texture", r, "", image, null); }

        public static float VerticalSlider(Rect r, float value, float top, float bottom)
        {
            if (Is(EventType.MouseDown, r) || Is(EventType.MouseDrag, r))
                value = top + (Event.current.mousePosition.y - r.y) / r.height * (bottom - top);
            Draw("slider", r, "", null, Player.F(value));
            return value;
        }
    }
}
