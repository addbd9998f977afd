namespace com.dravevik.general.resolution
{
    /// <summary>
    /// A screen shape ResolutionManager can filter for.
    /// </summary>
    public enum AspectRatio
    {
        _16X9
    }
}
