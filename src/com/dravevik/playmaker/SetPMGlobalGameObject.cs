/*
 * On every enable, stores the assigned GameObject, which may be null, in the named GameObject
 * global; an empty name or a missing global does nothing. The helpers list GameObject globals and
 * flag a missing name or the wrong type.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.Serialization;

namespace com.dravevik.playmaker
{
	public class SetPMGlobalGameObject : AbstractPMReplacement
	{
		/// <summary>
		/// FormerlySerializedAs makes Unity load data saved under the field name
		/// pmmGlobalGameObject into this field.
		/// </summary>
		[FormerlySerializedAs("pmmGlobalGameObject")] public string pmGlobalGameObject;
		public GameObject gameObject;
        
		private System.Collections.Generic.List<string> GetGlobalNames()
		{
			return PMGlobalTools.GetGlobalNameList(PMGloablType.GAMEOBJECT);
		}

		private bool NoGlobalVar()
		{
			if(string.IsNullOrEmpty(pmGlobalGameObject)) return true;
			return FsmVariables.GlobalVariables.FindVariable(pmGlobalGameObject) == null;
		}

		private bool GlobalNotGameObject()
		{
			if (string.IsNullOrEmpty(pmGlobalGameObject)) return false;
			var variable = FsmVariables.GlobalVariables.FindVariable(pmGlobalGameObject);
			if (variable == null) return false;
			return variable.VariableType != VariableType.GameObject;
		}
        
		
		private void OnEnable()
		{
			if(string.IsNullOrEmpty(pmGlobalGameObject)) return;
			var fsmGameObject = FsmVariables.GlobalVariables.FindFsmGameObject(pmGlobalGameObject);
			if (fsmGameObject != null)
			{
				fsmGameObject.Value = gameObject;
			}
		}
	}
}
