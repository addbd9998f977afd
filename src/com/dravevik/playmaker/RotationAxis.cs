namespace com.dravevik.playmaker
{
    /// <summary>
    /// A local rotation axis.
    /// </summary>
    public enum RotationAxis
    {
        X,
        Y,
        Z
    }
}
