namespace com.dravevik.playmaker
{
    /// <summary>
    /// The type of PlayMaker global a list of names is wanted for.
    /// </summary>
    public enum PMGloablType
    {
        BOOL,
        INT,
        FLOAT,
        GAMEOBJECT,
        STRING,
        VECTOR3
    }
}
