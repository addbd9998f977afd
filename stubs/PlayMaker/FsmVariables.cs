// Stand-in for PlayMaker's FsmVariables (a set of named variables; HutongGames.PlayMaker), written for this project's scripts.
using System;
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// The variables of one FSM, or the globals (GlobalVariables). Lookups are by exact name and
    /// give null when the set holds no such variable.
    /// </summary>
    public class FsmVariables
    {
        private FsmFloat[] _floats = new FsmFloat[0];
        private FsmInt[] _ints = new FsmInt[0];
        private FsmBool[] _bools = new FsmBool[0];
        private FsmString[] _strings = new FsmString[0];
        private FsmVector3[] _vector3s = new FsmVector3[0];
        private FsmGameObject[] _gameObjects = new FsmGameObject[0];
        private FsmArray[] _arrays = new FsmArray[0];

        public static FsmVariables GlobalVariables
        {
            get { return PlayMakerGlobals.Instance.Variables; }
        }

        public FsmFloat[] FloatVariables { get { return _floats; } set { _floats = value ?? new FsmFloat[0]; } }

        public FsmInt[] IntVariables { get { return _ints; } set { _ints = value ?? new FsmInt[0]; } }

        public FsmBool[] BoolVariables { get { return _bools; } set { _bools = value ?? new FsmBool[0]; } }

        public FsmString[] StringVariables { get { return _strings; } set { _strings = value ?? new FsmString[0]; } }

        public FsmVector3[] Vector3Variables { get { return _vector3s; } set { _vector3s = value ?? new FsmVector3[0]; } }

        public FsmGameObject[] GameObjectVariables { get { return _gameObjects; } set { _gameObjects = value ?? new FsmGameObject[0]; } }

        public FsmArray[] ArrayVariables { get { return _arrays; } set { _arrays = value ?? new FsmArray[0]; } }

        public int Count
        {
            get { return GetAllNamedVariables().Length; }
        }

        /// <summary>Readies the set: drops empty slots from the per-type arrays.</summary>
        public void Init()
        {
            _floats = Array.FindAll(_floats, v => v != null);
            _ints = Array.FindAll(_ints, v => v != null);
            _bools = Array.FindAll(_bools, v => v != null);
            _strings = Array.FindAll(_strings, v => v != null);
            _vector3s = Array.FindAll(_vector3s, v => v != null);
            _gameObjects = Array.FindAll(_gameObjects, v => v != null);
            _arrays = Array.FindAll(_arrays, v => v != null);
        }

        public NamedVariable[] GetAllNamedVariables()
        {
            List<NamedVariable> all = new List<NamedVariable>();
            all.AddRange(_floats);
            all.AddRange(_ints);
            all.AddRange(_bools);
            all.AddRange(_strings);
            all.AddRange(_vector3s);
            all.AddRange(_gameObjects);
            all.AddRange(_arrays);
            all.RemoveAll(v => v == null);
            return all.ToArray();
        }

        public NamedVariable FindVariable(string name)
        {
            return Array.Find(GetAllNamedVariables(), v => v.Name == name);
        }

        public FsmFloat FindFsmFloat(string name) { return Find(_floats, name); }

        public FsmInt FindFsmInt(string name) { return Find(_ints, name); }

        public FsmBool FindFsmBool(string name) { return Find(_bools, name); }

        public FsmString FindFsmString(string name) { return Find(_strings, name); }

        public FsmVector3 FindFsmVector3(string name) { return Find(_vector3s, name); }

        public FsmGameObject FindFsmGameObject(string name) { return Find(_gameObjects, name); }

        public FsmArray FindFsmArray(string name) { return Find(_arrays, name); }

        public FsmFloat GetFsmFloat(string name) { return Find(_floats, name); }

        public FsmInt GetFsmInt(string name) { return Find(_ints, name); }

        public FsmGameObject GetFsmGameObject(string name) { return Find(_gameObjects, name); }

        // stand-in only: PlayMaker fills variables in its editor. Adds the variable to the array of
        // its type, replacing one of the same name there, and returns it.
        public T Add<T>(T variable) where T : NamedVariable
        {
            switch ((NamedVariable)variable)
            {
                case FsmFloat v: _floats = With(_floats, v); break;
                case FsmInt v: _ints = With(_ints, v); break;
                case FsmBool v: _bools = With(_bools, v); break;
                case FsmString v: _strings = With(_strings, v); break;
                case FsmVector3 v: _vector3s = With(_vector3s, v); break;
                case FsmGameObject v: _gameObjects = With(_gameObjects, v); break;
                case FsmArray v: _arrays = With(_arrays, v); break;
                default: throw new ArgumentException("FsmVariables holds no " + (variable == null ? "null" : variable.GetType().Name));
            }
            return variable;
        }

        private static T Find<T>(T[] variables, string name) where T : NamedVariable
        {
            return Array.Find(variables, v => v != null && v.Name == name);
        }

        private static T[] With<T>(T[] variables, T variable) where T : NamedVariable
        {
            List<T> list = new List<T>(variables);
            int index = list.FindIndex(v => v != null && v.Name == variable.Name);
            if (index >= 0)
            {
                list[index] = variable;
            }
            else
            {
                list.Add(variable);
            }
            return list.ToArray();
        }
    }
}
