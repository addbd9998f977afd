/*
 * PlayMaker action that writes two log messages and finishes immediately.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
	public class PMStartPS5Activity : FsmStateAction
	{
		public override void OnEnter()
		{
			Debug.Log("Starting activity");
			Debug.Log("Activity started");
			Finish();
		}
	}
}
