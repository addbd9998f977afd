/*
 * PlayMaker action that builds a localization term from idNumber and stores its I2 translation in
 * result. For example, "12" gives "Prefab/examine notice set/code/Hints/12/set my string/1".
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
	public class PMNoticeLoc : FsmStateAction
	{
		public FsmString idNumber;
		public FsmString result;

		public override void OnEnter()
		{
			result.Value = I2.Loc.LocalizationManager.GetTranslation( "Prefab/examine notice set/code/Hints/" + idNumber.Value + "/set my string/1" );
			Finish();
		}
	}
}
