/*
 * Resets a set of PlayMaker FSMs for the shared reset system. Awake stores each FSM's current
 * variable values as its defaults. DoReset re-enables each FSM and restores those stored values.
 * In the editor, OnValidate fills an empty list with the enabled FSMs under this object.
 */
using com.dravevik.general.reset;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace com.dravevik.playmaker
{
	public class PlayMakerVarReset : AbstractResetter
	{
		public PlayMakerFSM[] fsms;

		void OnValidate()
        {
			if(this.fsms == null || this.fsms.Length == 0)
            {
				// The search includes inactive children, but only FSM components that are enabled
				// are kept.
				PlayMakerFSM[] fsms = this.GetComponentsInChildren<PlayMakerFSM>(true);
				List<PlayMakerFSM> fsmList = new List<PlayMakerFSM>();
				for (int i = 0; i < fsms.Length;i++) {
					PlayMakerFSM fsm = fsms[i];
					if (fsm.enabled)
					{
						fsmList.Add(fsm);
					}
				}
				// A non-empty list is never refilled, so FSMs added later must be assigned by
				// hand.
				this.fsms = fsmList.ToArray();
			}
        }

		
		public void Awake()
        {
			//Save state
			if(this.fsms != null){
				for (int i = 0; i < fsms.Length;i++)
                {
					PlayMakerFSM fsm = fsms[i];

					// FSMs without RestartOnEnable are logged.
					if (!fsm.Fsm.RestartOnEnable) {
						Debug.Log(fsm);
                    }

					// The values held at Awake become the values DoReset restores, so later
					// changes are discarded.
					fsm.Fsm.SaveDefaultVariableValues();
				}
            }
        }
		
		
		/// <summary>
		/// re-enable all FSMs and reset their variables
		/// </summary>
		public override void DoReset()
		{
			if (fsms != null)
			{
				for (int i = 0; i < fsms.Length; i++)
				{
					PlayMakerFSM playMakerFSM = fsms[i];
					playMakerFSM.enabled = true;
					playMakerFSM.Fsm.ResetVariableValues();
				}
			}
		}


		/// <summary>
		/// Logs each listed FSM that is disabled or lacks RestartOnEnable, with the FSM as the log
		/// context.
		/// </summary>
		private void FindDisabled()
        {
			if(fsms != null)
            {
				foreach(var fsm in fsms)
                {
					if (!fsm.enabled)
					{
						Debug.Log("!enabled" + fsm.name, fsm);
					}


					if (!fsm.Fsm.RestartOnEnable)
					{
						Debug.Log("!RestartOnEnable " + fsm.name, fsm);
					}
				}
            }
        }
	}
}
