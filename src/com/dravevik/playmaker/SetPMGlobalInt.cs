/*
 * Sets the named int global to value each time the component is enabled, skipping an empty name or
 * a global that is not found. The helpers list int global names and report a missing name or a
 * global of another type.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace com.dravevik.playmaker
{
	public class SetPMGlobalInt : AbstractPMReplacement
	{
		public string pmGlobalInt;
		public int value;
        
		private System.Collections.Generic.List<string> GetGlobalNames()
		{
			return PMGlobalTools.GetGlobalNameList(PMGloablType.INT);
		}

		private bool NoGlobalVar()
		{
			if(string.IsNullOrEmpty(pmGlobalInt)) return true;
			return FsmVariables.GlobalVariables.FindVariable(pmGlobalInt) == null;
		}

		private bool GlobalNotInt()
		{
			if (string.IsNullOrEmpty(pmGlobalInt)) return false;
			var variable = FsmVariables.GlobalVariables.FindVariable(pmGlobalInt);
			if (variable == null) return false;
			return variable.VariableType != VariableType.Int;
		}
        
		
		private void OnEnable()
		{
			if(string.IsNullOrEmpty(pmGlobalInt)) return;
			var fsmInt = FsmVariables.GlobalVariables.FindFsmInt(pmGlobalInt);
			if (fsmInt != null)
			{
				fsmInt.Value = value;
			}
		}
	}
}
