namespace com.dravevik.general.resolution
{
    /// <summary>
    /// A screen size in pixels, without a refresh rate.
    /// </summary>
    public class Resolution
    {
        public int w;
        public int h;

        public Resolution(int w, int h)
        {
            this.w = w;
            this.h = h;
        }
    }
}
