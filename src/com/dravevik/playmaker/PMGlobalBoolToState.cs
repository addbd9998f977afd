/*
 * Shows one list of GameObjects and hides another according to a named PlayMaker global bool.
 * Start finds the global and forces a first apply. Update checks again each frame when everyFrame
 * is set, and OnEnable forces an apply when onEnable is set. DoState changes objects only when the
 * value differs from the last one applied, unless the call is forced.
 */
using HutongGames.PlayMaker;
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.playmaker
{
    /// <summary>
    /// This is used to turn on and off states depending on the value of a global bool
    /// </summary>
    public class PMGlobalBoolToState : AbstractPMReplacement
    {
        public string pmGlobalBool;
        public List<GameObject> statesTrue;
        public List<GameObject> statesFalse;
        /// <summary>
        /// With this off, changes to the global are picked up only when the component is enabled.
        /// </summary>
        public bool everyFrame = true;
        public bool onEnable = true;

        private FsmBool _fsmBool;
        private bool _hasFSMBool;
        /// <summary>
        /// Starts false, so a global that is already false would look unchanged; the forced calls
        /// apply it anyway.
        /// </summary>
        private bool _lastValue;

        //============================================================================================
        // Editor Methods
        //============================================================================================        

        private List<string> GetGlobalNames()
        {
            return PMGlobalTools.GetGlobalNameList(PMGloablType.BOOL);
        }

        private bool NoGlobalVar()
        {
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
            return namedVariable.VariableType != VariableType.Bool;
        }

        //============================================================================================   
        // Unity Methods
        //============================================================================================        

        void Start()
        {
            _fsmBool = FsmVariables.GlobalVariables.FindFsmBool(pmGlobalBool);
            _hasFSMBool = _fsmBool != null;
            // On the first enable, Unity calls OnEnable before Start, while no global has been
            // found yet, so that call does nothing and this forced call is the first apply.
            DoState(true);
        }

        void OnEnable()
        {
            if(onEnable)
            {
                DoState(true);
            }
        }

        void Update()
        {
            if(everyFrame)
            {
                DoState();
            }
        }

        //============================================================================================   
        // Methods
        //============================================================================================        

        /// <summary>
        /// Used to control the state of the game object
        /// </summary>
        /// <param name="force"></param>
        private void DoState(bool force = false)
        {
            if(_hasFSMBool)
            {
                bool value = _fsmBool.Value;
                // A forced call skips the change test, so enabling again reapplies the state even
                // when the value has not changed.
                if(value != _lastValue || force)
                {
                    _lastValue = value;
                    // Null entries are skipped, but both lists must be assigned.
                    for(int i = 0; i < statesTrue.Count; i++)
                    {
                        if(statesTrue[i] != null)
                        {
                            statesTrue[i].SetActive(value);
                        }
                    }
                    for(int i = 0; i < statesFalse.Count; i++)
                    {
                        if(statesFalse[i] != null)
                        {
                            // statesFalse gets the opposite value. An object placed in both lists
                            // ends as !value because this loop runs second.
                            statesFalse[i].SetActive(!value);
                        }
                    }
                }
            }
        }
    }
}
