// Stand-in for PlayMaker's NamedVariable and VariableType (HutongGames.PlayMaker), written for this project's scripts.
namespace HutongGames.PlayMaker
{
    public enum VariableType
    {
        Unknown = -1,
        Float,
        Int,
        Bool,
        GameObject,
        String,
        Vector3,
        Quaternion,
        Array
    }

    /// <summary>
    /// A variable an action field or an FSM holds. A named variable (UseVariable) that names no
    /// variable is "None".
    /// </summary>
    public abstract class NamedVariable
    {
        protected NamedVariable()
            : this(string.Empty)
        {
        }

        protected NamedVariable(string name)
        {
            Name = name ?? string.Empty;
            UseVariable = Name.Length > 0;
        }

        public string Name { get; set; }

        public bool UseVariable { get; set; }

        public bool IsNone
        {
            get { return UseVariable && string.IsNullOrEmpty(Name); }
        }

        public abstract VariableType VariableType { get; }

        public abstract object RawValue { get; set; }
    }
}
