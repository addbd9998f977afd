// Stand-in for PlayMaker's FsmArray variable (HutongGames.PlayMaker), written for this project's scripts.
using System;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// An array variable: Values is the live content; SaveChanges writes it into the typed store
    /// (boolValues for a Bool array), which is what readers of boolValues see.
    /// </summary>
    public class FsmArray : NamedVariable
    {
        private object[] _values = new object[0];

        public FsmArray(string name) : base(name) { }

        public VariableType ElementType { get; set; } = VariableType.Unknown;

        public object[] Values
        {
            get { return _values; }
            set { _values = value ?? new object[0]; }
        }

        public bool[] boolValues { get; private set; } = new bool[0];

        public void SaveChanges()
        {
            bool[] saved = new bool[ElementType == VariableType.Bool ? _values.Length : 0];
            for (int i = 0; i < saved.Length; i++)
            {
                saved[i] = _values[i] is bool b && b;
            }
            boolValues = saved;
        }

        public override VariableType VariableType
        {
            get { return VariableType.Array; }
        }

        public override object RawValue
        {
            get { return _values; }
            set
            {
                Array source = value as Array;
                object[] copy = new object[source == null ? 0 : source.Length];
                if (source != null)
                {
                    Array.Copy(source, copy, copy.Length);
                }
                _values = copy;
            }
        }
    }
}
