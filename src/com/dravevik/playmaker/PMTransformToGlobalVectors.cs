/*
 * Reads a GameObject's position and rotation and writes them into named PlayMaker globals.
 * Position goes into a Vector3; rotation goes into either a Vector3 of Euler angles or a float
 * holding only the Y angle. Names are resolved once in Start, with found-flags so missing globals
 * are skipped. DoGetTransform runs then, and again on enable and each frame when those switches
 * are on.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
	
	public class PMTransformToGlobalVectors : AbstractPMReplacement
	{
		public GameObject gameObject;
		public string pmGlobalVectorPosition;
		public string pmGlobalVectorRotation;
		public string pmGlobalFloatRotationY;
		public bool isLocal;
		/// <summary>
		/// True writes only the Y angle into the float global; false writes the full Euler angles
		/// into the Vector3 rotation global.
		/// </summary>
		public bool rotationYOnly = true;
		public bool everyFrame = true;

		public bool onEnable = true;

		private FsmVector3 _position;
		private bool _hasPosition = false;
        
		private FsmVector3 _rotation;
		private bool _hasRotation = false;
        
		private FsmFloat _rotationY;
		private bool _hasRotationY = false;

        
        
		#region Editor Stuff

		private System.Collections.Generic.List<string> GetGlobalNames()
		{
			return PMGlobalTools.GetGlobalNameList(PMGloablType.VECTOR3);
		}

		private System.Collections.Generic.List<string> GetGlobalNamesFloat()
		{
			return PMGlobalTools.GetGlobalNameList(PMGloablType.FLOAT);
		}

		/// <summary>
		/// The NoGlobal checks are true for an empty name or an unknown global. The NotVector and
		/// NotFloat checks below are true only when the global exists with the wrong type.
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
			// Resolved only once, so later changes to the name fields or newly created globals are
			// not seen.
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
			// On the first activation Unity calls this before Start, so the flags are still false
			// and nothing is written.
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
				// isLocal reads localPosition and localRotation relative to the parent instead of
				// world values.
				if (isLocal)
				{
					if (_hasPosition)
					{
						_position.Value = trans.localPosition;
					}
					if (rotationYOnly)
					{
						if (_hasRotationY)
						{
							// Unity reports Euler angles in the range 0 to 360, so a Y rotation of
							// -30 is written as 330.
							_rotationY.Value = trans.localRotation.eulerAngles.y;
						}
					}
					else
					{
						if (_hasRotation)
						{
							_rotation.Value = trans.localRotation.eulerAngles;
						}
					}

				}
				else
				{
					if (_hasPosition)
					{
						_position.Value = trans.position;
					}
					if (rotationYOnly)
					{
						if (_hasRotationY)
						{
							_rotationY.Value = trans.rotation.eulerAngles.y;
						}
					}
					else
					{
						if (_hasRotation)
						{
							_rotation.Value = trans.rotation.eulerAngles;
						}
					}
				}
			}
		}
	}
}
