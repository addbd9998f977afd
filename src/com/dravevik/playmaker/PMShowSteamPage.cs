/*
 * PlayMaker action that asks PlatformAPI to show the store page and finishes in the same frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Code.com.dravevik.general.apis;

namespace com.dravevik.playmaker
{
	[ActionCategory(HutongGames.PlayMaker.ActionCategory.File)]
	public class PMShowSteamPage : FsmStateAction
	{
		public override void OnEnter()
		{
			PlatformAPI.ShowStorePage();
			Finish();
		}
	}
}
