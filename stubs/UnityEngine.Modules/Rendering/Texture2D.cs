// Stand-in for UnityEngine's Texture2D and TextureFormat (Unity rendering), written for this project's scripts.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32 = 4,
        ARGB32 = 5
    }

    // Holds real pixels (row by row from the bottom left); a new texture is blank (clear).
    public class Texture2D : Texture
    {
        private Color[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public Color[] GetPixels()
        {
            return (Color[])_pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length < _pixels.Length)
            {
                throw new ArgumentException("Texture2D.SetPixels: array size must be at least width*height.");
            }
            Array.Copy(colors, _pixels, _pixels.Length);
        }

        public Color GetPixel(int x, int y)
        {
            if (width == 0 || height == 0)
            {
                return default(Color);
            }
            return _pixels[Wrap(y, height) * width + Wrap(x, width)];
        }

        // The pixels are already held here, so there is nothing to upload.
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
        }

        // Coordinates outside the texture repeat it (Unity's default wrap mode).
        private int Wrap(int v, int size)
        {
            return ((v % size) + size) % size;
        }
    }
}
