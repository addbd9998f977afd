/*
 * PlayMaker action that finishes as soon as its state is entered; its OnUpdate is empty.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Code.com.dravevik.general.apis;

namespace com.dravevik.playmaker
{
	public class PMWaitForSaveAPI : FsmStateAction
	{
		public override void OnEnter()
		{
			Finish();
		}

		public override void OnUpdate()
		{
		}
	}
}
