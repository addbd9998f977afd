/*
 * Shows a named PlayMaker global int as text in a TextMeshPro label. Start finds the global and
 * forces the text. Update checks each frame when everyFrame is set, and OnEnable forces the text
 * when onEnable is set. SetText writes only when the value differs from the last one seen, so the
 * label is not rewritten every frame.
 */
using HutongGames.PlayMaker;
using TMPro;
using UnityEngine;

namespace com.dravevik.playmaker
{
    /// <summary>
    /// map a global int var to tmp text
    /// </summary>
    public class PMGlobalIntToTMP : AbstractPMReplacement
    {
        public string pmGlobalInt;
        public TMP_Text text;
        public bool everyFrame = true;
        public bool onEnable = true;

        private FsmInt _fsmInt;
        private bool _hasFSMInt;
        /// <summary>
        /// Starts at 0, so a global already at 0 would look unchanged; the forced calls write it
        /// anyway.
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
            // On the first enable, OnEnable runs before this lookup and does nothing, so this
            // forced call writes the first text.
            SetText(true);
        }

        void OnEnable()
        {
            if(onEnable)
            {
                SetText(true);
            }
        }

        void Update()
        {
            if(everyFrame)
            {
                SetText();
            }
        }

        //============================================================================================
        // Methods
        //============================================================================================

        /// <summary>
        /// Used to control the state of the game object
        /// </summary>
        /// <param name="force"></param>
        private void SetText(bool force = false)
        {
            if(_hasFSMInt)
            {
                int value = _fsmInt.Value;
                if(value != _lastValue || force)
                {
                    // The value is recorded even when no label is set. A label assigned later
                    // stays blank until the value changes or a forced call runs.
                    _lastValue = value;
                    if(text != null)
                    {
                        // The number is written with int.ToString, with no padding or digit
                        // grouping.
                        text.text = value.ToString();
                    }
                }
            }
        }
    }
}
