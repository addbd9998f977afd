/*
 * Writes a fixed bool into the named PlayMaker global each time the component is enabled; an empty
 * name or an unknown global changes nothing. The private helpers list bool global names and report
 * a missing name or a global of another type.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace com.dravevik.playmaker
{
	public class SetPMGlobalBool : AbstractPMReplacement
	{
		public string pmGlobalBool;
		public bool value;
        
		private System.Collections.Generic.List<string> GetGlobalNames()
		{
			return PMGlobalTools.GetGlobalNameList(PMGloablType.BOOL);
		}

		private bool NoGlobalVar()
		{
			if(string.IsNullOrEmpty(pmGlobalBool)) return true;
			return FsmVariables.GlobalVariables.FindVariable(pmGlobalBool) == null;
		}

		private bool GlobalNotBool()
		{
			if (string.IsNullOrEmpty(pmGlobalBool)) return false;
			var variable = FsmVariables.GlobalVariables.FindVariable(pmGlobalBool);
			if (variable == null) return false;
			return variable.VariableType != VariableType.Bool;
		}
        
        
		private void OnEnable()
		{
			if(string.IsNullOrEmpty(pmGlobalBool)) return;
			var fsmBool = FsmVariables.GlobalVariables.FindFsmBool(pmGlobalBool);
			if (fsmBool != null)
			{
				fsmBool.Value = value;
			}
		}
	}
}
