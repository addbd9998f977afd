// Stand-in for UnityEngine's Graphics (Unity rendering), written for this project's scripts: Blit is a plain pass that is remembered, not drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Graphics
    {
        // The key null stands for the screen.
        private static readonly Dictionary<object, (Texture source, Material material)> _lastBlits = new Dictionary<object, (Texture, Material)>(ReferenceEqualityComparer.Instance);
        private static readonly object ScreenKey = new object();

        static Graphics()
        {
            StandInEngine.Cleared += () => _lastBlits.Clear();
        }

        public static void Blit(Texture source, RenderTexture dest)
        {
            Blit(source, dest, null);
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            if (mat != null)
            {
                mat.SetTexture("_MainTex", source);
            }
            _lastBlits[(object)dest ?? ScreenKey] = (source, mat);
            RenderTexture.active = dest;
        }

        internal static void Forget(RenderTexture dest)
        {
            _lastBlits.Remove(dest);
        }

        // stand-in only: what dest (null = the screen) was last drawn from; (null, null) if never.
        public static (Texture source, Material material) LastBlitTo(RenderTexture dest)
        {
            return _lastBlits.TryGetValue((object)dest ?? ScreenKey, out (Texture, Material) blit) ? blit : (null, null);
        }
    }
}
