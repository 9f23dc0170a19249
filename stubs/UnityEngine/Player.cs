// Stand-in for the Unity engine: the player. It builds a level through the host, runs the frame loop with
// Unity 4's message order, turns typed commands into touches, GUI events and keys, and prints the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due;
        }

        /// <summary>
        /// Time advances a fixed 1/30 s per frame, unlike Unity, where Time.deltaTime follows the
        /// real length of each frame.
        /// </summary>
        const float Step = 1f / 30;
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<Timer> timers = new List<Timer>();
        internal static bool building, quitting, mouseUp, escape;
        internal static int nextLevel = -1;
        internal static Touch[] touches = new Touch[0];
        internal static Vector3 mouse;
        internal static Vector2 press;
        internal static Rect focus;
        internal static string typed;
        static Action<int> buildLevel;
        static int level;
        static Event input;
        static List<string> gui = new List<string>(), lastGui = new List<string>();

        public static void Run(Action<int> build, TextReader commands)
        {
            buildLevel = build;
            Load(0);
            string line;
            while (!quitting && (line = commands.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length > 0 && !line.StartsWith("#") && !Command(line)) break;
            }
            foreach (MonoBehaviour b in behaviours.ToList()) b.Call("OnApplicationQuit");
        }

        internal static void Print(string text) { Console.WriteLine(text); }

        internal static string F(float v) { return Math.Round(v == 0 ? 0 : v, 2).ToString(CultureInfo.InvariantCulture); }

        static bool Command(string line)
        {
            string[] w = line.Split(' ');
            Func<int, float> n = i => float.Parse(w[i], CultureInfo.InvariantCulture);
            switch (w[0])
            {
                case "wait":
                    for (float t = 0; t < n(1) - 1e-4f; t += Step) Frame();
                    break;
                case "tap":
                    Finger(TouchPhase.Began, n(1), n(2));
                    Finger(TouchPhase.Ended, n(1), n(2));
                    break;
                case "press":
                    Finger(TouchPhase.Began, n(1), n(2));
                    break;
                case "move":
                    Vector2 from = touches.Length > 0 ? touches[0].position : (Vector2)mouse;
                    int frames = Math.Max(1, (int)Math.Round((w.Length > 3 ? n(3) : 1) * 30));
                    for (int i = 1; i <= frames; i++)
                        Finger(TouchPhase.Moved, from.x + (n(1) - from.x) * i / frames, Screen.height - from.y + (n(2) - Screen.height + from.y) * i / frames);
                    break;
                case "release":
                    Finger(TouchPhase.Ended, mouse.x, Screen.height - mouse.y);
                    break;
                case "pinch":
                    int steps = Math.Max(1, (int)Math.Round((w.Length > 5 ? n(5) : 1) * 30));
                    for (int i = 0; i <= steps + 1; i++)
                    {
                        float d = (n(3) + (n(4) - n(3)) * Math.Min(i, steps) / steps) / 2;
                        TouchPhase phase = i == 0 ? TouchPhase.Began : i > steps ? TouchPhase.Ended : TouchPhase.Moved;
                        Finger(phase, n(1) - d, n(2), new Touch { phase = phase, position = new Vector2(n(1) + d, Screen.height - n(2)) });
                    }
                    break;
                case "key":
                    escape = true;
                    Frame();
                    break;
                case "type":
                    typed = line.Length > 5 ? line.Substring(5) : "";
                    Frame();
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    return false;
                default:
                    Print("error unknown command " + line);
                    break;
            }
            return true;
        }

        // One frame with the first finger at x, y (screen pixels from the top left) in the given phase.
        static void Finger(TouchPhase phase, float x, float y, params Touch[] more)
        {
            mouse = new Vector3(x, Screen.height - y, 0);
            touches = new[] { new Touch { position = mouse, phase = phase } }.Concat(more).ToArray();
            EventType type = phase == TouchPhase.Began ? EventType.MouseDown : phase == TouchPhase.Moved ? EventType.MouseDrag : EventType.MouseUp;
            input = new Event { type = type, mousePosition = new Vector2(x, y) };
            if (phase == TouchPhase.Began) press = input.mousePosition;
            mouseUp = phase == TouchPhase.Ended;
            Frame();
            touches = phase == TouchPhase.Ended ? new Touch[0] : touches.Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToArray();
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.started; }

        static void Frame()
        {
            Time.time += Step;
            Time.deltaTime = Step;
            GL.vertices.Clear();
            List<MonoBehaviour> waiting;
            while ((waiting = behaviours.Where(b => !b.started && b.enabled && !b.destroyed).ToList()).Count > 0)
                foreach (MonoBehaviour b in waiting)
                {
                    b.started = true;
                    b.Call("Start");
                }
            // No LateUpdate or FixedUpdate is ever sent, although Unity calls both each frame.
            foreach (MonoBehaviour b in behaviours.ToList()) if (Live(b)) b.Call("Update");
            foreach (Timer t in timers.Where(t => t.due <= Time.time + 1e-4f).ToList())
            {
                timers.Remove(t);
                if (t.owner.destroyed) continue;
                if (t.routine == null) t.owner.Call(t.method);
                else Resume(t.owner, t.method, t.routine);
            }
            // Unity sends OnGUI a Layout event before each input and Repaint event. Here no Layout
            // event is sent, so OnGUI sees only the input event and the Repaint.
            if (input != null) OnGUI(input);
            gui = new List<string>();
            OnGUI(new Event { type = EventType.Repaint, mousePosition = input == null ? Vector2FromMouse() : input.mousePosition });
            lastGui = gui;
            Camera cam = Camera.main;
            if (cam != null)
                foreach (MonoBehaviour b in cam.GetComponents<MonoBehaviour>()) if (Live(b)) b.Call("OnPostRender");
            input = null;
            mouseUp = escape = false;
            typed = null;
            foreach (Object o in doomed.ToList()) Remove(o);
            doomed.Clear();
            if (nextLevel >= 0) Load(nextLevel);
        }

        static Vector2 Vector2FromMouse() { return new Vector2(mouse.x, Screen.height - mouse.y); }

        static void OnGUI(Event e)
        {
            Event.current = e;
            foreach (MonoBehaviour b in behaviours.ToList()) if (Live(b)) b.Call("OnGUI");
        }

        internal static void Draw(string kind, Rect r, string text, Object texture, string state)
        {
            gui.Add(string.Join(" ", new[] { "gui", kind, F(r.x), F(r.y), F(r.width), F(r.height), "\"" + text.Replace("\n", "\\n") + "\"", texture == null ? null : texture.name, state }.Where(s => s != null)));
        }

        internal static void Schedule(MonoBehaviour owner, string method, IEnumerator routine, float delay)
        {
            timers.Add(new Timer { owner = owner, method = method, routine = routine, due = Time.time + delay });
        }

        /// <summary>
        /// Only WaitForSeconds delays the routine. Any other yielded value, a nested Coroutine or
        /// WaitForEndOfFrame included, resumes it on the next frame. Unity instead waits for a
        /// yielded Coroutine to finish and resumes WaitForEndOfFrame within the same frame.
        /// </summary>
        internal static void Resume(MonoBehaviour owner, string method, IEnumerator routine)
        {
            if (routine != null && routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Schedule(owner, method, routine, wait == null ? 0 : wait.seconds);
            }
        }

        /// <summary>
        /// Marks objects destroyed without sending OnDisable or OnDestroy, which Unity sends to a
        /// destroyed active behaviour.
        /// </summary>
        static void Remove(Object o)
        {
            GameObject g = o as GameObject;
            Component c = o as Component;
            if (g != null)
            {
                foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                scene.Remove(g);
                foreach (Component part in g.components.ToList()) Remove(part);
            }
            else if (c != null)
            {
                c.gameObject.components.Remove(c);
                behaviours.Remove(c as MonoBehaviour);
            }
            o.destroyed = true;
        }

        static void Load(int index)
        {
            nextLevel = -1;
            foreach (GameObject g in scene.ToList()) Remove(g);
            timers.Clear();
            RenderSettings.skybox = null;
            level = index;
            building = true;
            buildLevel(index);
            building = false;
            Print("level " + index);
            foreach (MonoBehaviour b in behaviours.ToList()) b.Call("Awake");
        }

        // Copies the whole hierarchy of the original as Unity does: serializable public fields of scripts,
        // every field of engine components, references inside the copy pointed into the copy.
        internal static Object Clone(Object original)
        {
            Component part = original as Component;
            GameObject root = part != null ? part.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CloneTree(root, map);
            building = wasBuilding;
            copy.name = root.name + "(Clone)";
            copy.transform.position = root.transform.position;
            copy.transform.rotation = root.transform.rotation;
            copy.transform.localScale = root.transform.lossyScale;
            foreach (Component c in map.Values.OfType<Component>())
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    Object target = f.GetValue(c) as Object;
                    if (target != null && map.ContainsKey(target)) f.SetValue(c, map[target]);
                }
            if (!building)
                foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>().ToList()) b.Call("Awake");
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyFrom(source.transform);
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = copy.AddComponent(c.GetType());
                map[c] = clone;
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    bool engine = f.DeclaringType.Assembly == typeof(Object).Assembly;
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.DeclaringType == typeof(Object) || f.Name.Contains("gameObject")) continue;
                    if (c is MonoBehaviour ? engine ? f.Name != "enabled" : !f.IsPublic || !Serializable(f.FieldType) : !engine) continue;
                    object v = f.GetValue(c);
                    f.SetValue(clone, v is Array ? ((Array)v).Clone() : v);
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.CopyFrom(child);
            }
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void Show()
        {
            Camera cam = Camera.main;
            Print("screen " + Screen.width + " " + Screen.height + " level " + level + " time " + F(Time.time));
            if (cam != null)
                Print("camera " + F(cam.transform.position.x) + " " + F(cam.transform.position.y) + " " + F(cam.transform.position.z) + " yaw " + F(cam.transform.eulerAngles.y) + (cam.orthographic ? " ortho" : " persp"));
            if (RenderSettings.skybox != null) Print("skybox " + RenderSettings.skybox.name);
            foreach (string g in lastGui) Print(g);
            foreach (GameObject g in scene)
            {
                SphereCollider c = g.GetComponent<SphereCollider>();
                if (cam == null || c == null || !c.enabled) continue;
                Vector3 p = g.transform.position, s = cam.WorldToScreenPoint(p);
                if (s.z <= 0 || s.x < 0 || s.x > Screen.width || s.y < 0 || s.y > Screen.height) continue;
                Renderer r = g.GetComponentInChildren<Renderer>();
                string texture = r != null && r.material != null && r.material.mainTexture != null ? " texture " + r.material.mainTexture.name : "";
                Print("object " + g.name + " " + (int)Math.Round(s.x) + " " + (int)Math.Round(Screen.height - s.y) + " at " + F(p.x) + " " + F(p.y) + " " + F(p.z) + texture);
            }
            foreach (AudioSource a in scene.SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a.isPlaying))
                Print("playing " + a.clip.name + " volume " + F(a.volume) + " pitch " + F(a.pitch) + (a.loop ? " loop" : ""));
            foreach (GUITexture t in scene.SelectMany(g => g.GetComponents<GUITexture>()).Where(t => t.enabled))
                Print("guitexture " + t.name + " color " + F(t.color.r) + " " + F(t.color.g) + " " + F(t.color.b));
            if (GL.vertices.Count > 0)
                Print("gl quads " + GL.vertices.Count / 4 + " y " + F(GL.vertices.Min(v => v.y)) + " " + F(GL.vertices.Max(v => v.y)));
            Print("end");
        }
    }
}
