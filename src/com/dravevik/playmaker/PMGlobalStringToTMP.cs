/*
 * Shows a named PlayMaker global string in a TextMeshPro label. Start finds the global and forces
 * the text. Update checks each frame when everyFrame is set, and OnEnable forces the text when
 * onEnable is set. SetText writes only when the string differs from the last one seen, so
 * unchanged text is not rewritten every frame.
 */
using HutongGames.PlayMaker;
using TMPro;
using UnityEngine;

namespace com.dravevik.playmaker
{
    /// <summary>
    /// map a global Sting var to tmp text
    /// </summary>
    public class PMGlobalStringToTMP : AbstractPMReplacement
    {
        public string pmGlobalString;
        public TMP_Text text;
        public bool everyFrame = true;
        public bool onEnable = true;

        private FsmString _fsmString;
        private bool _hasFSMString;
        /// <summary>
        /// Forced calls write the text even when the global still equals this starting value.
        /// </summary>
        private string _lastValue = "";
        
        //============================================================================================        
        // Editor Methods
        //============================================================================================

        private System.Collections.Generic.List<string> GetGlobalNames()
        {
            return PMGlobalTools.GetGlobalNameList(PMGloablType.STRING);
        }

        private bool NoGlobalVar()
        {
            if(string.IsNullOrEmpty(pmGlobalString))
            {
                return true;
            }
            return FsmVariables.GlobalVariables.FindVariable(pmGlobalString) == null;
        }

        private bool GlobalNotString()
        {
            if(string.IsNullOrEmpty(pmGlobalString))
            {
                return false;
            }
            NamedVariable namedVariable = FsmVariables.GlobalVariables.FindVariable(pmGlobalString);
            if(namedVariable == null)
            {
                return false;
            }
            return namedVariable.VariableType != VariableType.String;
        }

        //============================================================================================        
        // Unity Methods
        //============================================================================================

        void Start()
        {            
            _fsmString = FsmVariables.GlobalVariables.FindFsmString(pmGlobalString);
            _hasFSMString = _fsmString != null;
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
            if(_hasFSMString)
            {
                string value = _fsmString.Value;
                // In C#, != on strings compares their contents, so a different string object with
                // the same characters is not a change.
                if(value != _lastValue || force)
                {
                    // The value is recorded even when no label is set, so a label assigned later
                    // waits for a change or a forced call.
                    _lastValue = value;
                    if(text != null)
                    {
                        text.text = value;
                    }
                }
            }
        }
    }
}
