/*
 * PlayMaker action that sends the noIntent event as soon as its state is entered.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
	public class PMPS5Intent : FsmStateAction
	{
		public FsmEvent isIntent;
		public FsmEvent noIntent;


		public override void OnEnter()
		{
			Fsm.Event( noIntent );
		}
	}
}
