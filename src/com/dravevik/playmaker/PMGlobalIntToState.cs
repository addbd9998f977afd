/*
 * Treats a named PlayMaker global int as an index into a list of GameObject groups: the group at
 * that index is switched on and every other group off. Start finds the global and forces a first
 * apply. Update checks again each frame when everyFrame is set, and OnEnable forces an apply when
 * onEnable is set. DoState acts only when the value changed or the call is forced. disableFirst
 * chooses between switching everything off and then turning on the chosen group, or setting each
 * object directly.
 */
using HutongGames.PlayMaker;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.playmaker
{
    /// <summary>
    /// This is a group of states
    /// </summary>
    [Serializable]
    public class StateGroup
    {
        public string name;
        public List<GameObject> gameObjects;
    }

    /// <summary>
    /// This is used to turn on and off states depending on the value of a global int
    /// </summary>
    public class PMGlobalIntToState : AbstractPMReplacement
    {
        public string pmGlobalInt;
        public List<StateGroup> states;
        /// <summary>
        /// When set, every object is switched off before the chosen group is switched on. An object
        /// shared by several groups then ends active if any of its groups is chosen.
        /// </summary>
        public bool disableFirst;
        public bool everyFrame = true;
        public bool onEnable = true;

        private FsmInt _fsmInt;
        private bool _hasFSMInt;
        /// <summary>
        /// Starts at 0, so a global already at 0 would not count as a change; the forced calls
        /// cover that case.
        /// </summary>
        private int _lastValue;

        //============================================================================================
        // Editor Methods
        //============================================================================================        

        private System.Collections.Generic.List<string> GetGlobalNames()
        {
            return PMGlobalTools.GetGlobalNameList(PMGloablType.INT);
        }

        private bool NoGlobalVar()
        {
            if(string.IsNullOrEmpty(pmGlobalInt))
            {
                return true;
            }
            return FsmVariables.GlobalVariables.FindVariable(pmGlobalInt) == null;
        }

        private bool GlobalNotInt()
        {
            if(string.IsNullOrEmpty(pmGlobalInt))
            {
                return false;
            }
            NamedVariable namedVariable = FsmVariables.GlobalVariables.FindVariable(pmGlobalInt);
            if(namedVariable == null)
            {
                return false;
            }
            return namedVariable.VariableType != VariableType.Int;
        }

        //============================================================================================        
        // Unity Methods
        //============================================================================================

        void Start()
        {
            _fsmInt = FsmVariables.GlobalVariables.FindFsmInt(pmGlobalInt);
            _hasFSMInt = _fsmInt != null;
            // OnEnable runs before Start on the first enable, before this lookup, so it does
            // nothing; this forced call is the first apply.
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
            if(_hasFSMInt)
            {
                int value = _fsmInt.Value;
                if(value != _lastValue || force)
                {
                    if(disableFirst)
                    {
                        // First pass: switch off every active object in every group.
                        for(int j = 0; j < states.Count; j++)
                        {
                            StateGroup group = states[j];
                            if(group != null)
                            {
                                for(int e = 0; e < group.gameObjects.Count; e++)
                                {
                                    GameObject go = group.gameObjects[e];
                                    if(go != null && go.activeSelf)
                                    {
                                        go.SetActive(false);
                                    }
                                }
                            }
                        }
                    }

                    _lastValue = value;
                    for(int i = 0; i < states.Count; i++)
                    {
                        StateGroup group = states[i];
                        if(group != null)
                        {
                            // An index outside the list, such as -1 or states.Count, leaves every
                            // group off. For example, value 1 with three groups turns on group 1
                            // and turns off groups 0 and 2.
                            bool active = value == i;
                            for(int j = 0; j < group.gameObjects.Count; j++)
                            {
                                GameObject go = group.gameObjects[j];
                                // Objects already in the wanted state are left alone.
                                if(go != null && go.activeSelf != active)
                                {
                                    // With disableFirst, everything was just switched off, so only
                                    // switching on is needed here.
                                    if(disableFirst && active)
                                    {
                                        go.SetActive(true);
                                    }
                                    else if(!disableFirst)
                                    {
                                        // Without disableFirst, an object listed in two groups
                                        // takes the setting of the later group.
                                        go.SetActive(active);
                                    }
                                }
                            }                            
                        }
                    }
                }
            }
        }
    }
}
