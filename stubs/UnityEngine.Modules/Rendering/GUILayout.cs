// Stand-in for UnityEngine's GUILayout (Unity immediate-mode GUI), written for this project's scripts: labels are recorded, not drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUILayout
    {
        private static readonly List<string> _labels = new List<string>();
        private static int _frame = -1;

        static GUILayout()
        {
            StandInEngine.Cleared += () => _labels.Clear();
        }

        public static void Label(string text)
        {
            if (_frame != Time.frameCount)
            {
                _frame = Time.frameCount;
                _labels.Clear();
            }
            _labels.Add(text);
        }

        // stand-in only: the labels drawn in the last frame that drew any.
        public static IReadOnlyList<string> DrawnLabels
        {
            get { return _labels; }
        }
    }
}
