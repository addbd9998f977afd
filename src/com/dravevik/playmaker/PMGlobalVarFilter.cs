using HutongGames.PlayMaker;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.playmaker
{
    /// <summary>
    /// Used to create a filter in some tools to know what global vars to include
    /// </summary>
    [Serializable]
    public class GlobalVarSetting
    {
        /// <summary>
        /// Together with type, this forms the identity used by Equals.
        /// </summary>
        public string name;
        public VariableType type;
        /// <summary>
        /// Not part of equality, so two settings differing only in include are treated as equal.
        /// </summary>
        public bool include;

        /// <summary>
        /// Check equal
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if(obj is GlobalVarSetting)
            {
                GlobalVarSetting other = obj as GlobalVarSetting;
                return this.name == other.name && this.type == other.type;
            }
            return base.Equals(obj);
        }
    }

    /// <summary>
    /// Used to create a filter in some tools to know what global vars to include
    /// </summary>
    [CreateAssetMenu(fileName = "PMGlobalVarFilter", menuName = "PMGlobalVarFilter")]
    public class PMGlobalVarFilter : ScriptableObject
    {
        public List<GlobalVarSetting> globalVars;

        //============================================================================================        
        // Methods
        //============================================================================================

        /// <summary>
        /// Checks if something is included (only for existing vars)
        /// </summary>
        /// <param name="varName"></param>
        /// <returns></returns>
        public bool IsIncluded(string varName)
        {
            for(int i = 0; i < globalVars.Count; i++)
            {
                if(globalVars[i].name == varName)
                {
                    return globalVars[i].include;
                }
            }
            return false;
        }

        /// <summary>
        /// Grabs the global vars from play maker
        /// </summary>
        public void GrabGlobalsTrue()
        {
            GrabGlobals(true);
        }

        /// <summary>
        /// Grabs the global vars from play maker
        /// </summary>
        public void GrabGlobalsFalse()
        {
            GrabGlobals(false);
        }

        /// <summary>
        /// Grabs the global vars from play maker
        /// </summary>
        /// <param name="value"></param>
        public void GrabGlobals(bool value)
        {
            if(globalVars == null || globalVars.Count == 0)
            {
                globalVars = new List<GlobalVarSetting>();
                NamedVariable[] namedVariables = PlayMakerGlobals.Instance.Variables.GetAllNamedVariables();
                foreach(NamedVariable namedVariable in namedVariables)
                {
                    GlobalVarSetting setting = new GlobalVarSetting();
                    setting.name = namedVariable.Name;
                    setting.type = namedVariable.VariableType;
                    // GameObject globals are never included by default, even when value is true.
                    setting.include = value && namedVariable.VariableType != VariableType.GameObject;
                    globalVars.Add(setting);
                }
                globalVars.Sort(CompareVars);
            }
            else
            {
                FsmVariables variables = PlayMakerGlobals.Instance.Variables;
                // Only the count is compared, so a rename that keeps the count the same is not
                // picked up.
                if(globalVars.Count != variables.Count)
                {
                    Debug.LogWarning("Global vars num doesn't equal this list num", this);
                    // Settings of globals that no longer exist are dropped.
                    globalVars.RemoveAll(setting => variables.FindVariable(setting.name) == null);
                    NamedVariable[] namedVariables = variables.GetAllNamedVariables();
                    foreach(NamedVariable namedVariable in namedVariables)
                    {
                        GlobalVarSetting setting = new GlobalVarSetting();
                        setting.name = namedVariable.Name;
                        setting.type = namedVariable.VariableType;
                        setting.include = value && namedVariable.VariableType != VariableType.GameObject;
                        // Duplicate check by name and type keeps earlier settings and their
                        // include flags.
                        if(!globalVars.Contains(setting))
                        {
                            globalVars.Add(setting);
                        }
                    }
                    globalVars.Sort(CompareVars);
                }
            }
        }

        /// <summary>
        /// Do a sort
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        private int CompareVars(GlobalVarSetting v1, GlobalVarSetting v2)
        {
            // Exact matches return 0 early. Other names are compared ignoring case, so names
            // differing only in case also return 0.
            if(v1.name == v2.name)
            {
                return 0;
            }            
            return string.Compare(v1.name, v2.name, System.StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
