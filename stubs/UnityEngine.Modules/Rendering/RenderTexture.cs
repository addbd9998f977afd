// Stand-in for UnityEngine's RenderTexture, RenderTextureFormat and RenderTextureReadWrite (Unity rendering), written for this project's scripts.
namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Default = 7
    }

    public enum RenderTextureReadWrite
    {
        Default = 0,
        sRGB = 2
    }

    // What was drawn into it is kept by Graphics.Blit / GL.Clear (see Graphics.LastBlitTo).
    public class RenderTexture : Texture
    {
        private static RenderTexture _active;

        static RenderTexture()
        {
            StandInEngine.Cleared += () => _active = null;
        }

        public RenderTexture(int width, int height, int depth)
            : this(width, height, depth, RenderTextureFormat.Default, RenderTextureReadWrite.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
            : this(width, height, depth, format, RenderTextureReadWrite.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            this.width = width;
            this.height = height;
        }

        // What was drawn into it is forgotten.
        public void Release()
        {
            Graphics.Forget(this);
        }

        public static RenderTexture active
        {
            get { return _active; }
            set { _active = value; }
        }
    }
}
