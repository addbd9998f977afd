/*
 * Writes value into the named float global on every enable, looking the global up afresh each
 * time; an empty name or no such global does nothing. The helpers list float global names and flag
 * a missing name or a non-float global.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace com.dravevik.playmaker
{
	public class SetPMGlobalFloat : AbstractPMReplacement
	{
		public string pmGlobalFloat;
		public float value;
        
		private System.Collections.Generic.List<string> GetGlobalNames()
		{
			return PMGlobalTools.GetGlobalNameList(PMGloablType.FLOAT);
		}

		private bool NoGlobalVar()
		{
			if(string.IsNullOrEmpty(pmGlobalFloat)) return true;
			return FsmVariables.GlobalVariables.FindVariable(pmGlobalFloat) == null;
		}

		private bool GlobalNotFloat()
		{
			if (string.IsNullOrEmpty(pmGlobalFloat)) return false;
			var variable = FsmVariables.GlobalVariables.FindVariable(pmGlobalFloat);
			if (variable == null) return false;
			return variable.VariableType != VariableType.Float;
		}
        
		
		private void OnEnable()
		{
			if(string.IsNullOrEmpty(pmGlobalFloat)) return;
			var fsmFloat = FsmVariables.GlobalVariables.FindFsmFloat(pmGlobalFloat);
			if (fsmFloat != null)
			{
				fsmFloat.Value = value;
			}
		}
	}
}
