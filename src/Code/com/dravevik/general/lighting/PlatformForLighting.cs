namespace Code.com.dravevik.general.lighting
{
    /// <summary>
    /// The platform a light setting is meant for; NONE applies everywhere.
    /// </summary>
    public enum PlatformForLighting
    {
        NONE,
        PC
    }
}
