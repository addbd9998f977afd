/*
 * Wraps one named PlayMaker global bool so that a list of them can be set up as serialized data
 * and read later. Init looks the name up once and caches the variable it finds and whether it
 * exists. IsValid and GetValue read that cache, so Init has to run before either. The three
 * private helpers query the globals afresh on every call and never touch the cache.
 */
using HutongGames.PlayMaker;
using System;
using System.Collections.Generic;

namespace com.dravevik.playmaker
{
    /// <summary>
    /// This is a global bool
    /// </summary>
    [Serializable]
    public class GlobalBool
    {
        /// <summary>
        /// Name of the global bool; a blank or unknown name leaves the wrapper invalid after Init.
        /// </summary>
        public string pmGlobalBool;

        private FsmBool _fsmBool;
        private bool _hasFSMBool;

        //============================================================================================
        // Editor Methods
        //============================================================================================        

        private List<string> GetGlobalNames()
        {
            return PMGlobalTools.GetGlobalNameList(PMGloablType.BOOL);
        }

        private bool NoGlobalVar()
        {
            // A blank name counts as having no global, so the lookup is skipped.
            if(string.IsNullOrEmpty(pmGlobalBool))
            {
                return true;
            }
            return FsmVariables.GlobalVariables.FindVariable(pmGlobalBool) == null;
        }

        private bool GlobalNotBool()
        {
            if(string.IsNullOrEmpty(pmGlobalBool))
            {
                return false;
            }
            NamedVariable namedVariable = FsmVariables.GlobalVariables.FindVariable(pmGlobalBool);
            if(namedVariable == null)
            {
                return false;
            }
            // A blank or unknown name gives false, so only an existing global of another type
            // gives true.
            return namedVariable.VariableType != VariableType.Bool;
        }

        //============================================================================================   
        // Methods
        //============================================================================================        

        /// <summary>
        /// Gets the global bool
        /// </summary>
        public void Init()
        {
            _fsmBool = FsmVariables.GlobalVariables.FindFsmBool(pmGlobalBool);
            // Storing the null check lets IsValid answer without another lookup; the cached
            // variable is reused until Init runs again.
            _hasFSMBool = _fsmBool != null;
        }

        /// <summary>
        /// Is this a valid thing to check?
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            return _hasFSMBool;
        }

        /// <summary>
        /// Get the value
        /// </summary>
        /// <returns></returns>
        public bool GetValue()
        {
            // Reads the cached variable, so it only works after Init found the global; callers
            // check IsValid first.
            return _fsmBool.Value;
        }
    }
}
