/*
 * PlayMaker action that fires isKeyboard when KeyboardOrControllerCheck.isKeyboard is true and
 * isController otherwise. It fires on entering the state and, if everyFrame is set, on every
 * update.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
	public class PMKeyboardOrController : FsmStateAction
	{
		public FsmEvent isKeyboard;
		public FsmEvent isController;

		public bool everyFrame;

		public override void OnEnter()
		{
			Fsm.Event(KeyboardOrControllerCheck.isKeyboard ? isKeyboard : isController);
		}

		public override void OnUpdate()
		{
			if(everyFrame) Fsm.Event(KeyboardOrControllerCheck.isKeyboard ? isKeyboard : isController);
		}
	}
}
