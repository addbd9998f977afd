/*
 * Shows one list of GameObjects and hides another based on several global bools combined with AND
 * or OR. Start calls Init on each GlobalBool and then forces an apply. Update and OnEnable call
 * DoState according to their flags. DoState folds the valid entries into one result and changes
 * objects only when that result changes or the call is forced.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.playmaker
{
    /// <summary>
    /// This is used to turn on and off states depending on the values of global bools
    /// </summary>
    public class PMGlobalBoolsToState : AbstractPMReplacement
    {
        public List<GlobalBool> pmGlobalBools;
        public GlobalBoolLogic type;
        public List<GameObject> statesTrue;
        public List<GameObject> statesFalse;
        public bool everyFrame = true;
        public bool onEnable = true;

        private bool _lastValue;

        //============================================================================================   
        // Unity Methods
        //============================================================================================        

        void Start()
        {
            for(int i = 0; i < pmGlobalBools.Count; i++)
            {
                pmGlobalBools[i].Init();
            }
            // The first OnEnable runs before this Init, when every entry is still invalid, so it
            // applies only the AND/OR starting value; this forced call corrects that.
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
            // AND starts true and OR starts false. Invalid entries are skipped, so an empty or
            // all-invalid list gives true for AND and false for OR.
            bool newState = type == GlobalBoolLogic.AND;
            for(int i = 0; i < pmGlobalBools.Count; i++)
            {
                GlobalBool pmGlobalBool = pmGlobalBools[i];
                if(pmGlobalBool.IsValid())
                {
                    bool value = pmGlobalBool.GetValue();
                    // Stops at the first deciding value. For example, OR over false, true stops at
                    // the second entry with true, and AND stops at the first false.
                    if(type == GlobalBoolLogic.OR && value)
                    {
                        newState = true;
                        break;
                    }
                    else if(type == GlobalBoolLogic.AND && !value)
                    {
                        newState = false;
                        break;
                    }
                }
            }

            if(newState != _lastValue || force)
            {
                _lastValue = newState;
                for(int i = 0; i < statesTrue.Count; i++)
                {
                    if(statesTrue[i] != null)
                    {
                        statesTrue[i].SetActive(newState);
                    }
                }
                for(int i = 0; i < statesFalse.Count; i++)
                {
                    if(statesFalse[i] != null)
                    {
                        // An object placed in both lists ends as !newState because this loop runs
                        // last.
                        statesFalse[i].SetActive(!newState);
                    }
                }
            }
        }
    }
}
