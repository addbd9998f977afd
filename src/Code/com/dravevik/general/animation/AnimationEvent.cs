namespace Code.com.dravevik.general.animation
{
    /// <summary>
    /// Raised by an animation script each time one of its phases ends.
    /// </summary>
    public delegate void AnimationEvent();
}
