namespace com.dravevik.playmaker
{
    /// <summary>
    /// How PMGlobalBoolsToState combines its global bools.
    /// </summary>
    public enum GlobalBoolLogic
    {
        AND,
        OR
    }
}
