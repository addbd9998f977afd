namespace Code.com.dravevik.general.animation
{
    /// <summary>
    /// How long an animation script waits between moves: not at all, a random time in the wait
    /// range, or the last move's duration times a factor.
    /// </summary>
    public enum AnimationWaitType
    {
        NONE,
        RANGE,
        FACTOR
    }
}
