/*
 * Turns lookingObject so its forward axis points at lookingAtObject's position, in LateUpdate by
 * default or in Update when lateUpdate is false. If no target is assigned, OnEnable takes it from
 * the named GameObject global.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace com.dravevik.playmaker
{
	public class PMLookAt : AbstractPMReplacement
	{
		public GameObject lookingObject;
		public GameObject lookingAtObject;
		public string lookingAtObjectGlobal;
		public bool lateUpdate = true;

		#region Editor
		private List<string> GetGlobalNames()
		{
			return PMGlobalTools.GetGlobalNameList(PMGloablType.GAMEOBJECT);
		}

		/// <summary>
		/// Returns false for an empty name, and true only when a name is set but no global by that
		/// name exists.
		/// </summary>
		private bool NoGlobalVar()
		{
			if (string.IsNullOrEmpty(lookingAtObjectGlobal)) return false;
			return FsmVariables.GlobalVariables.FindVariable(lookingAtObjectGlobal) == null;
		}

		private bool GlobalNotString()
		{
			if (string.IsNullOrEmpty(lookingAtObjectGlobal)) return false;
			var variable = FsmVariables.GlobalVariables.FindVariable(lookingAtObjectGlobal);
			if (variable == null) return false;
			return variable.VariableType != VariableType.GameObject;
		}

		#endregion

		private void OnEnable()
		{
			// The global is read only while no target is assigned, so an Inspector reference takes
			// precedence, and a copied target stays fixed until the field is cleared.
			if (lookingAtObject == null && !string.IsNullOrEmpty(lookingAtObjectGlobal))
			{
				var fsmGameObject = FsmVariables.GlobalVariables.FindFsmGameObject(lookingAtObjectGlobal);
				if (fsmGameObject != null)
				{
					lookingAtObject = fsmGameObject.Value;
				}
			}
		}

		private void Update()
		{
			if(!lateUpdate)DoLookAt();
		}

		private void LateUpdate()
		{
			if(lateUpdate)DoLookAt();
		}

		private void DoLookAt()
		{
			var lookPos = lookingAtObject.transform.position;
			lookingObject.transform.LookAt(lookPos);
		}
	}
}
