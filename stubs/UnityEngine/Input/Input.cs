// Stand-in for Unity's Input (engine is absent): keys, buttons, axes, mouse and touches, fed by the host one frame at a time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_held = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        internal static readonly List<Touch> s_touches = new List<Touch>();
        internal static Vector3 s_mouse;
        internal static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>(StringComparer.Ordinal);

        public static bool GetKey(KeyCode key) { InputFeedHook(); return s_held.Contains(key) || s_down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { InputFeedHook(); return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { InputFeedHook(); return s_up.Contains(key); }
        public static bool GetKey(string name) => GetKey(KeyFromName(name));
        public static bool GetKeyDown(string name) => GetKeyDown(KeyFromName(name));
        public static bool GetKeyUp(string name) => GetKeyUp(KeyFromName(name));

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        // Virtual buttons of Unity's default input settings.
        static KeyCode[] ButtonKeys(string name)
        {
            switch (name)
            {
                case "Jump": return new[] { KeyCode.Space };
                case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0 };
                case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1 };
                case "Fire3": return new[] { KeyCode.LeftShift, KeyCode.Mouse2 };
                case "Submit": return new[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.Space };
                case "Cancel": return new[] { KeyCode.Escape };
                default: return Array.Empty<KeyCode>();
            }
        }
        /// <summary>
        /// A name that is not one of these buttons gives false here, while Unity throws
        /// ArgumentException for a button that is not set up.
        /// </summary>
        public static bool GetButton(string name) { foreach (var k in ButtonKeys(name)) if (GetKey(k)) return true; return false; }

        // Keyboard axes come from the arrow/WASD keys; "Mouse X"/"Mouse Y" from the pointer's move this frame (InputFeed.Drag).
        public static float GetAxisRaw(string name)
        {
            InputFeedHook();
            switch (name)
            {
                case "Horizontal": return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
                case "Vertical": return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
                // An axis name with no value this frame gives 0 here, while Unity throws
                // ArgumentException for an axis that is not set up.
                default: return s_axes.TryGetValue(name, out float v) ? v : 0f;
            }
        }
        /// <summary>
        /// This returns the raw value, whereas Unity smooths keyboard axes with their sensitivity
        /// and gravity settings.
        /// </summary>
        public static float GetAxis(string name) => GetAxisRaw(name);

        public static Vector3 mousePosition { get { InputFeedHook(); return s_mouse; } }
        public static int touchCount { get { InputFeedHook(); return s_touches.Count; } }
        public static Touch GetTouch(int index) { InputFeedHook(); if (index < 0 || index >= s_touches.Count) throw new ArgumentException("Index out of bounds."); return s_touches[index]; }
        public static Touch[] touches { get { InputFeedHook(); return s_touches.ToArray(); } }
        /// <summary>
        /// This is a fixed vector here, while Unity reports the device accelerometer's reading.
        /// </summary>
        public static Vector3 acceleration => new Vector3(0f, 0f, -1f);

        static void InputFeedHook() => StandIn.InputFeed.Hook();

        static KeyCode KeyFromName(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Input Key named: " + name + " is unknown");
            string n = name.Trim().ToLowerInvariant();
            switch (n)
            {
                case "escape": return KeyCode.Escape;
                case "space": return KeyCode.Space;
                case "return": case "enter": return KeyCode.Return;
                case "backspace": return KeyCode.Backspace;
                case "tab": return KeyCode.Tab;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "left alt": return KeyCode.LeftAlt;
                case "right alt": return KeyCode.RightAlt;
                case "menu": return KeyCode.Menu;
            }
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return KeyCode.A + (n[0] - 'a');
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
            if (n.StartsWith("mouse ") && int.TryParse(n.Substring(6), out int b)) return KeyCode.Mouse0 + b;
            if (Enum.TryParse(name, true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}

namespace UnityEngine.StandIn
{
    /// The host's input commands. Each command shows in the next frame only: a key is down (and held)
    /// for one frame; Touch begins a touch (also mouse button 0 down) at a screen point, Drag moves it,
    /// Release ends it. Touch commands given before the previous one was seen by a frame wait their turn.
    public static class InputFeed
    {
        static readonly Queue<Action> s_pending = new Queue<Action>();
        static bool s_touchChangedThisFrame;

        // Idempotent, so it survives an Engine.Reset that drops subscribers.
        internal static void Hook()
        {
            Engine.FrameEnd -= OnFrameEnd; Engine.FrameEnd += OnFrameEnd;
            Engine.ResetState -= OnReset; Engine.ResetState += OnReset;
        }

        public static void PressKey(KeyCode k)
        {
            Hook();
            if (Input.s_down.Contains(k)) { s_pending.Enqueue(() => Input.s_down.Add(k)); return; }
            Input.s_down.Add(k);
        }

        public static void Touch(float x, float y) => TouchCommand(() =>
        {
            Input.s_touches.Clear();
            Input.s_touches.Add(new UnityEngine.Touch { fingerId = 0, position = new Vector2(x, y), rawPosition = new Vector2(x, y), phase = TouchPhase.Began, tapCount = 1, type = TouchType.Direct, pressure = 1f, maximumPossiblePressure = 1f });
            Input.s_mouse = new Vector3(x, y, 0f);
            Input.s_down.Add(KeyCode.Mouse0);
            Input.s_held.Add(KeyCode.Mouse0);
        });

        public static void Drag(float x, float y) => TouchCommand(() =>
        {
            Vector2 old = Input.s_touches.Count > 0 ? Input.s_touches[0].position : (Vector2)Input.s_mouse;
            var t = Input.s_touches.Count > 0 ? Input.s_touches[0] : new UnityEngine.Touch { fingerId = 0, tapCount = 1, pressure = 1f, maximumPossiblePressure = 1f };
            t.position = new Vector2(x, y);
            t.deltaPosition = t.position - old;
            t.deltaTime = Time.deltaTime;
            t.phase = TouchPhase.Moved;
            if (Input.s_touches.Count > 0) Input.s_touches[0] = t; else Input.s_touches.Add(t);
            Input.s_mouse = new Vector3(x, y, 0f);
            Input.s_held.Add(KeyCode.Mouse0);
            Input.s_axes["Mouse X"] = t.deltaPosition.x * 0.1f;
            Input.s_axes["Mouse Y"] = t.deltaPosition.y * 0.1f;
        });

        public static void Release() => TouchCommand(() =>
        {
            if (Input.s_touches.Count > 0)
            {
                var t = Input.s_touches[0];
                t.phase = TouchPhase.Ended;
                t.deltaPosition = Vector2.zero;
                Input.s_touches[0] = t;
            }
            Input.s_held.Remove(KeyCode.Mouse0);
            Input.s_up.Add(KeyCode.Mouse0);
        });

        static void TouchCommand(Action a)
        {
            Hook();
            if (s_touchChangedThisFrame) { s_pending.Enqueue(a); return; }
            s_touchChangedThisFrame = true;
            a();
        }

        static void OnFrameEnd()
        {
            // One-frame states end with the frame; a touch that ended is gone, a live one stands still.
            Input.s_down.Clear();
            Input.s_up.Clear();
            Input.s_axes.Clear();
            for (int i = Input.s_touches.Count - 1; i >= 0; i--)
            {
                var t = Input.s_touches[i];
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { Input.s_touches.RemoveAt(i); continue; }
                t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero;
                Input.s_touches[i] = t;
            }
            s_touchChangedThisFrame = false;
            if (s_pending.Count > 0)
            {
                var next = s_pending.Dequeue();
                // A waiting command is a touch command unless it re-presses a key.
                s_touchChangedThisFrame = true;
                next();
            }
        }

        static void OnReset()
        {
            s_pending.Clear();
            s_touchChangedThisFrame = false;
            Input.s_down.Clear(); Input.s_held.Clear(); Input.s_up.Clear(); Input.s_axes.Clear(); Input.s_touches.Clear();
            Input.s_mouse = Vector3.zero;
            Cursor.lockState = CursorLockMode.None; Cursor.visible = true; GUIUtility.hotControl = 0;
        }
    }
}
