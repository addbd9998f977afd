/*
 * Activates one list of GameObjects and deactivates another according to the global int "Control
 * Mode". When it equals 3, the keyboard objects are active and the controller objects inactive;
 * otherwise the opposite. DoState only touches objects when that result changes or a forced call
 * asks, and it skips SetActive on objects already in the wanted state.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
	public class PMKeyOrCon : MonoBehaviour
	{
		public System.Collections.Generic.List<GameObject> keyboardObjects;
		public System.Collections.Generic.List<GameObject> controllerObjects;
		
		public bool everyFrame = true;

		public bool onEnable = true;

		private FsmInt _fsmInt;
		private bool _hasFSMInt;

		private bool _lastValue;

		private void Start()
		{
			_fsmInt = FsmVariables.GlobalVariables.FindFsmInt("Control Mode");
			_hasFSMInt = _fsmInt != null;
			DoState(true);
		}

		private void OnEnable()
		{
			if(onEnable) DoState(true);
		}

		private void Update()
		{
			if(everyFrame) DoState();
		}

		private void DoState(bool force = false)
		{
			if (_hasFSMInt)
			{
				var newValue = _fsmInt.Value == 3;
				// The non-short-circuit | is still true when forced, so Start and OnEnable reapply
				// even if _lastValue already matches.
				if (_lastValue != newValue | force)
				{
					_lastValue = newValue;

					for (var i = 0; i < keyboardObjects.Count; i++)
					{
						if (keyboardObjects[i].activeSelf != _lastValue)
						{
							keyboardObjects[i].SetActive(_lastValue);
						}
					}
					for (var i = 0; i < controllerObjects.Count; i++)
					{
						if (controllerObjects[i].activeSelf != !_lastValue)
						{
							controllerObjects[i].SetActive(!_lastValue);
						}
					}
				}
			}
		}
	}
}
