/*
 * Copies values from named PlayMaker global variables onto a GameObject's transform. A Vector3
 * global becomes the position. For rotation, either a Vector3 global becomes the full Euler
 * rotation or a float global replaces only the Y angle. Start resolves the three names once,
 * caches the variables with found-flags, then applies them; OnEnable and Update reapply through
 * the same DoGetTransform when their switches are on. The private name-list and check helpers only
 * query the global variable table by the configured names and change nothing.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
    public class PMGlobalVectorsToTransform : AbstractPMReplacement
    {
        public GameObject gameObject;
        public string pmGlobalVectorPosition;
        public string pmGlobalVectorRotation;
        public string pmGlobalFloatRotationY;
        public bool isLocal;
        /// <summary>
        /// Chooses the rotation source: true uses only the float global for the Y angle and never
        /// reads the Vector3 rotation global; false uses the Vector3 global and ignores the float.
        /// </summary>
        public bool rotationYOnly = true;
        public bool everyFrame = true;

        public bool onEnable = true;

        private FsmVector3 _position;
        /// <summary>
        /// Set once in Start, together with the two flags below, so a missing global is skipped
        /// every frame instead of being looked up again.
        /// </summary>
        private bool _hasPosition = false;
        
        private FsmVector3 _rotation;
        private bool _hasRotation = false;
        
        private FsmFloat _rotationY;
        private bool _hasRotationY = false;

        
        
        #region Editor Stuff

        /// <summary>
        /// Returns the names of the Vector3 globals via PMGlobalTools; the next helper does the
        /// same for float globals.
        /// </summary>
        private System.Collections.Generic.List<string> GetGlobalNames()
        {
            return PMGlobalTools.GetGlobalNameList(PMGloablType.VECTOR3);
        }

        private System.Collections.Generic.List<string> GetGlobalNamesFloat()
        {
            return PMGlobalTools.GetGlobalNameList(PMGloablType.FLOAT);
        }

        /// <summary>
        /// True when the position name is empty or no global by that name exists; the next two
        /// helpers do the same for the rotation and Y-angle names.
        /// </summary>
        private bool NoGlobal1Var()
        {
            if(string.IsNullOrEmpty(pmGlobalVectorPosition)) return true;
            return FsmVariables.GlobalVariables.FindVariable(pmGlobalVectorPosition) == null;
        }

        private bool NoGlobal2Var()
        {
            if(string.IsNullOrEmpty(pmGlobalVectorRotation)) return true;
            return FsmVariables.GlobalVariables.FindVariable(pmGlobalVectorRotation) == null;
        }

        private bool NoGlobal3Var()
        {
            if(string.IsNullOrEmpty(pmGlobalFloatRotationY)) return true;
            return FsmVariables.GlobalVariables.FindVariable(pmGlobalFloatRotationY) == null;
        }

        /// <summary>
        /// True only when a global with the position name exists but is not a Vector3. An empty
        /// name or a missing global gives false, so this check and NoGlobal1Var are never both
        /// true.
        /// </summary>
        private bool Global1NotVector()
        {
            if (string.IsNullOrEmpty(pmGlobalVectorPosition)) return false;
            var variable = FsmVariables.GlobalVariables.FindVariable(pmGlobalVectorPosition);
            if (variable == null) return false;
            return variable.VariableType != VariableType.Vector3;
        }

        private bool Global2NotVector()
        {
            if (string.IsNullOrEmpty(pmGlobalVectorRotation)) return false;
            var variable = FsmVariables.GlobalVariables.FindVariable(pmGlobalVectorRotation);
            if (variable == null) return false;
            return variable.VariableType != VariableType.Vector3;
        }

        private bool Global3NotFloat()
        {
            if (string.IsNullOrEmpty(pmGlobalFloatRotationY)) return false;
            var variable = FsmVariables.GlobalVariables.FindVariable(pmGlobalFloatRotationY);
            if (variable == null) return false;
            return variable.VariableType != VariableType.Float;
        }

        #endregion

        #region Unity Updates

        private void Start()
        {
            // Names are resolved only here, so a global created after Start is never picked up,
            // and changing the name fields at runtime has no effect.
            _position = FsmVariables.GlobalVariables.FindFsmVector3(pmGlobalVectorPosition);
            _rotation = FsmVariables.GlobalVariables.FindFsmVector3(pmGlobalVectorRotation);
            _rotationY = FsmVariables.GlobalVariables.FindFsmFloat(pmGlobalFloatRotationY);
            _hasPosition = _position != null;
            _hasRotation = _rotation != null;
            _hasRotationY = _rotationY != null;
            DoGetTransform();
        }

        private void OnEnable()
        {
            // Unity runs OnEnable before Start on the first activation, so the found-flags are
            // still false then and nothing is applied; later re-enables do apply.
            if(onEnable) DoGetTransform();
        }

        private void Update()
        {
            if(everyFrame) DoGetTransform();
        }

        #endregion

        private void DoGetTransform()
        {
            if (gameObject != null)
            {
                var trans = gameObject.transform;
                // isLocal picks localPosition and localRotation, relative to the parent, instead
                // of world position and rotation.
                if (isLocal)
                {
                    if (_hasPosition)
                    {
                        trans.localPosition = _position.Value;
                    }
                    if (rotationYOnly)
                    {
                        if (_hasRotationY)
                        {
                            // Keeps the current X and Z angles and swaps in Y: local angles (10,
                            // 90, 0) with a global of 45 become (10, 45, 0).
                            var euler = trans.localRotation.eulerAngles;
                            euler.y = _rotationY.Value;
                            trans.localRotation = Quaternion.Euler(euler);
                        }
                    }
                    else
                    {
                        if (_hasRotation)
                        {
                            // The Vector3 global is read as Euler angles in degrees, not as a
                            // direction.
                            trans.localRotation = Quaternion.Euler(_rotation.Value);
                        }
                    }

                }
                else
                {
                    if (_hasPosition)
                    {
                        trans.position = _position.Value;
                    }
                    if (rotationYOnly)
                    {
                        if (_hasRotationY)
                        {
                            var euler = trans.rotation.eulerAngles;
                            euler.y = _rotationY.Value;
                            trans.rotation = Quaternion.Euler(euler);
                        }
                    }
                    else
                    {
                        if (_hasRotation)
                        {
                            trans.rotation = Quaternion.Euler(_rotation.Value);
                        }
                    }
                }
            }
        }
    }
}
