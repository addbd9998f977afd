// Stand-in for Rewired's IntRect struct (Rewired.Utils.Classes.Data), written for this project's scripts.
namespace Rewired.Utils.Classes.Data
{
    /// <summary>
    /// A rectangle in whole pixels.
    /// </summary>
    [System.Serializable]
    public struct IntRect
    {
        public int xMin;
        public int yMin;
        public int width;
        public int height;

        public IntRect(int xMin, int yMin, int width, int height)
        {
            this.xMin = xMin;
            this.yMin = yMin;
            this.width = width;
            this.height = height;
        }
    }
}
