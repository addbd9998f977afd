// Stand-in for UnityEngine's Input (Unity engine core), written for this project's scripts: keys are pressed by the engine's part.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
        private static readonly List<KeyValuePair<KeyCode, bool>> _queued = new List<KeyValuePair<KeyCode, bool>>();

        public static bool GetKey(KeyCode key)
        {
            return _held.Contains(key);
        }

        // True only in the frame the press took effect.
        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }

        // True only in the frame the release took effect.
        public static bool GetKeyUp(KeyCode key)
        {
            return _up.Contains(key);
        }

        public static bool anyKeyDown
        {
            get { return _down.Count > 0; }
        }

        // stand-in only: the key reads as down from the next frame.
        public static void PressKey(KeyCode key)
        {
            _queued.Add(new KeyValuePair<KeyCode, bool>(key, true));
        }

        // stand-in only: the key reads as up from the next frame.
        public static void ReleaseKey(KeyCode key)
        {
            _queued.Add(new KeyValuePair<KeyCode, bool>(key, false));
        }

        internal static void BeginFrame()
        {
            _down.Clear();
            _up.Clear();
            foreach (KeyValuePair<KeyCode, bool> change in _queued)
            {
                if (change.Value)
                {
                    if (_held.Add(change.Key))
                    {
                        _down.Add(change.Key);
                    }
                }
                else if (_held.Remove(change.Key))
                {
                    _up.Add(change.Key);
                }
            }
            _queued.Clear();
        }

        internal static void Reset()
        {
            _held.Clear();
            _down.Clear();
            _up.Clear();
            _queued.Clear();
        }
    }
}
