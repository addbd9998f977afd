/*
 * Holds two GameObject lists and caches three PlayMaker globals: the ints "Control Mode" and
 * "SETTINGSKeyboardBind" and the bool "SETTINGSShootReload".
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Code.com.dravevik.general.apis;

namespace com.dravevik.playmaker
{
	public class PMShootReloadSwap : MonoBehaviour
	{
		public System.Collections.Generic.List<GameObject> defaultObjects;
		public System.Collections.Generic.List<GameObject> swapObjects;
		
		private FsmInt _controlMode;
		private FsmInt _kbBind;
		private FsmBool _swap;
		
		private void DoSwap()
		{
			// Each lookup is retried on every call until it succeeds; after that the cached
			// reference is reused.
			if (_controlMode == null)
			{
				_controlMode = FsmVariables.GlobalVariables.FindFsmInt("Control Mode");
			}

			if (_swap == null)
			{
				_swap = FsmVariables.GlobalVariables.FindFsmBool("SETTINGSShootReload");
			}
			
			if (_kbBind == null)
			{
				_kbBind = FsmVariables.GlobalVariables.FindFsmInt("SETTINGSKeyboardBind");
			}
			
		}
	}
}
