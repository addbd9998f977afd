// Stand-in for UnityEngine's GL (Unity rendering), written for this project's scripts: Clear is remembered per target.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GL
    {
        private static readonly Dictionary<object, Color> _clears = new Dictionary<object, Color>(ReferenceEqualityComparer.Instance);
        private static readonly object ScreenKey = new object();

        static GL()
        {
            StandInEngine.Cleared += () => _clears.Clear();
        }

        // Clears RenderTexture.active (null = the screen).
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
            if (clearColor)
            {
                _clears[(object)RenderTexture.active ?? ScreenKey] = backgroundColor;
            }
        }

        // stand-in only: the colour target (null = the screen) was last cleared to, or null if never.
        public static Color? LastClear(RenderTexture target)
        {
            return _clears.TryGetValue((object)target ?? ScreenKey, out Color color) ? color : (Color?)null;
        }
    }
}
