/*
 * Drives OnGUI for PlayMaker state actions. On each GUI event it walks every registered FSM and
 * calls OnGUI on the active GUI actions of that FSM's current state.
 */
using System.Collections.Generic;
using UnityEngine;
using com.dravevik.playmaker;

namespace com.dravevik.crowcountry
{
    // Internally calls OnGUI for FsmState Actions
    // Writen in a way to avoid GC (garbage collection)

    public class FullScreenColour : MonoBehaviour
    {
        private void OnGUI()
        {
            // Turning off GUILayout stops Unity from sending the Layout event to this OnGUI.
            useGUILayout = false;

            List<PlayMakerFSM> fsmList = PlayMakerFSM.FsmList;

            for (int i = 0; i < fsmList.Count; ++i)
            {
                PlayMakerFSM playMakerFSM = fsmList[i];
                if (!playMakerFSM)
                    continue;

                HutongGames.PlayMaker.Fsm fsm = playMakerFSM.Fsm;
                HutongGames.PlayMaker.FsmState state = fsm.ActiveState;
                // FSMs that have finished, have no active state, or handle OnGUI themselves are
                // skipped here.
                if (fsm.Finished || state == null || playMakerFSM.Fsm.HandleOnGUI)
                    continue;

                List<HutongGames.PlayMaker.FsmStateAction> actions = state.Actions;
                foreach (HutongGames.PlayMaker.FsmStateAction fsmAction in actions)
                {
                    if (!(fsmAction is IFsmStateActionGUI) || !fsmAction.Active)
                        continue;

                    MonoBehaviour reference = fsm.Owner;
                    // If the owner has been destroyed, break skips the rest of this FSM's actions
                    // and moves on to the next FSM.
                    if (!reference || !reference.gameObject)
                        break;

                    fsmAction.OnGUI();
                }
            }
        }
    }
}
