using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
    /// <summary>
    /// map a global float var to a rotation (based on the X, Y, or Z axis)
    /// </summary>
    public class PMGlobalFloatToRotation : AbstractPMReplacement
    {
        /// <summary>
        /// Name of the global float. The value is used directly as degrees on the chosen local
        /// axis.
        /// </summary>
        public string pmGlobalFloat;
        /// <summary>
        /// Only the selected axis is overwritten. The other two keep their current local Euler
        /// values.
        /// </summary>
        public RotationAxis axis = RotationAxis.Y;
        public Transform target;
        public bool everyFrame = true;
        public bool onEnable = true;

        private FsmFloat _fsmFloat;
        private bool _hasFSMFloat;
        private Vector3 _euler;
        
        //============================================================================================        
        // Editor Methods
        //============================================================================================

        private System.Collections.Generic.List<string> GetGlobalNames()
        {
            return PMGlobalTools.GetGlobalNameList(PMGloablType.FLOAT);
        }

        private bool NoGlobalVar()
        {
            if(string.IsNullOrEmpty(pmGlobalFloat))
            {
                return true;
            }
            return FsmVariables.GlobalVariables.FindVariable(pmGlobalFloat) == null;
        }

        private bool GlobalNotFloat()
        {
            if(string.IsNullOrEmpty(pmGlobalFloat))
            {
                return false;
            }
            NamedVariable namedVariable = FsmVariables.GlobalVariables.FindVariable(pmGlobalFloat);
            if(namedVariable == null)
            {
                return false;
            }
            return namedVariable.VariableType != VariableType.Float;
        }

        //============================================================================================        
        // Unity Methods
        //============================================================================================

        void Start()
        {
            // The lookup happens only here. Renaming the global at runtime has no effect.
            _fsmFloat = FsmVariables.GlobalVariables.FindFsmFloat(pmGlobalFloat);
            _hasFSMFloat = _fsmFloat != null;
            SetRotation();
        }

        void OnEnable()
        {
            if(onEnable)
            {
                SetRotation();
            }
        }

        void Update()
        {
            // The rotation is rewritten every frame without any change check, so other scripts
            // cannot keep a different angle on that axis.
            if(everyFrame)
            {
                SetRotation();
            }
        }

        //============================================================================================        
        // Methods
        //============================================================================================

        /// <summary>
        /// Used to control the state of the game object
        /// </summary>
        private void SetRotation()
        {
            if(_hasFSMFloat && target != null)
            {
                // Euler angles read back from a quaternion may be normalised to other equivalent
                // values, such as 0 to 360 or a flipped form, so while the rotation is still the
                // one last written, the angles written then are reused.
                Vector3 euler = Quaternion.Euler(_euler) == target.localRotation ? _euler : target.localRotation.eulerAngles;
                switch(axis)
                {
                    case RotationAxis.X:
                        euler.x = _fsmFloat.Value;
                        break;
                    case RotationAxis.Y:
                        euler.y = _fsmFloat.Value;
                        break;
                    case RotationAxis.Z:
                        euler.z = _fsmFloat.Value;
                        break;
                }
                _euler = euler;
                target.localRotation = Quaternion.Euler(euler);
            }
        }
    }
}
