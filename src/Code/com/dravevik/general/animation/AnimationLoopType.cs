namespace Code.com.dravevik.general.animation
{
    /// <summary>
    /// What an animation script does when a move ends: replay it, reverse it, stop, or pick a
    /// new random move (PINGPONG).
    /// </summary>
    public enum AnimationLoopType
    {
        LOOP,
        YOYO,
        ONESHOT,
        PINGPONG
    }
}
