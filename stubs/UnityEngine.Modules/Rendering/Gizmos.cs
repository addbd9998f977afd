// Stand-in for UnityEngine's Gizmos (Unity editor drawing), written for this project's scripts: lines are recorded, not drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Gizmos
    {
        private static readonly List<(Vector3 from, Vector3 to)> _lines = new List<(Vector3, Vector3)>();
        private static int _frame = -1;

        static Gizmos()
        {
            StandInEngine.Cleared += () => _lines.Clear();
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            if (_frame != Time.frameCount)
            {
                _frame = Time.frameCount;
                _lines.Clear();
            }
            _lines.Add((from, to));
        }

        // stand-in only: the lines drawn in the last frame that drew any.
        public static IReadOnlyList<(Vector3 from, Vector3 to)> DrawnLines
        {
            get { return _lines; }
        }
    }
}
