// Stand-in for PlayMaker's variable types FsmBool, FsmInt, FsmFloat, FsmString, FsmGameObject, FsmVector3 (HutongGames.PlayMaker), written for this project's scripts.
using System;
using System.Globalization;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class FsmBool : NamedVariable
    {
        public FsmBool() { }

        public FsmBool(string name) : base(name) { }

        public bool Value { get; set; }

        public override VariableType VariableType
        {
            get { return VariableType.Bool; }
        }

        public override object RawValue
        {
            get { return Value; }
            set { Value = value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture); }
        }

        public static implicit operator FsmBool(bool value)
        {
            return new FsmBool { Value = value };
        }
    }

    public class FsmInt : NamedVariable
    {
        public FsmInt() { }

        public FsmInt(string name) : base(name) { }

        public int Value { get; set; }

        public override VariableType VariableType
        {
            get { return VariableType.Int; }
        }

        public override object RawValue
        {
            get { return Value; }
            set { Value = value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture); }
        }

        public static implicit operator FsmInt(int value)
        {
            return new FsmInt { Value = value };
        }
    }

    public class FsmFloat : NamedVariable
    {
        public FsmFloat() { }

        public FsmFloat(string name) : base(name) { }

        public float Value { get; set; }

        public override VariableType VariableType
        {
            get { return VariableType.Float; }
        }

        public override object RawValue
        {
            get { return Value; }
            set { Value = value == null ? 0f : Convert.ToSingle(value, CultureInfo.InvariantCulture); }
        }

        public static implicit operator FsmFloat(float value)
        {
            return new FsmFloat { Value = value };
        }
    }

    public class FsmString : NamedVariable
    {
        private string _value = string.Empty;

        public FsmString() { }

        public FsmString(string name) : base(name) { }

        public string Value
        {
            get { return _value; }
            set { _value = value ?? string.Empty; }
        }

        public override VariableType VariableType
        {
            get { return VariableType.String; }
        }

        public override object RawValue
        {
            get { return Value; }
            set { Value = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture); }
        }

        public static implicit operator FsmString(string value)
        {
            return new FsmString { Value = value };
        }
    }

    public class FsmGameObject : NamedVariable
    {
        public FsmGameObject() { }

        public FsmGameObject(string name) : base(name) { }

        public GameObject Value { get; set; }

        public override VariableType VariableType
        {
            get { return VariableType.GameObject; }
        }

        public override object RawValue
        {
            get { return Value; }
            set { Value = value as GameObject; }
        }

        public static implicit operator FsmGameObject(GameObject value)
        {
            return new FsmGameObject { Value = value };
        }
    }

    public class FsmVector3 : NamedVariable
    {
        public FsmVector3() { }

        public FsmVector3(string name) : base(name) { }

        public FsmVector3(Vector3 value)
        {
            Value = value;
        }

        public Vector3 Value { get; set; }

        public override VariableType VariableType
        {
            get { return VariableType.Vector3; }
        }

        public override object RawValue
        {
            get { return Value; }
            set { Value = value == null ? Vector3.zero : (Vector3)value; }
        }

        public static implicit operator FsmVector3(Vector3 value)
        {
            return new FsmVector3(value);
        }
    }
}
