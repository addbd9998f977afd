/*
 * Finds PlayMaker FSMs under this object that contain a localisable SetStringValue action. It
 * restarts them whenever I2 Localization raises its localize event, so their states run again
 * after the language changes. The list must be filled, either by GrabFSMs or by serialized data,
 * before a localize event arrives; HandleLocalize reads fsms.Count outside its try block.
 */
namespace com.dravevik.playmaker
{
    using System.Collections.Generic;
    using Code.com.dravevik.crowcountry;
    using I2.Loc;
    using UnityEngine;
    using HutongGames.PlayMaker;
    using HutongGames.PlayMaker.Actions;

    //Play Fsm that use a Locale Action in state but the refresh isn't completed
    public class LocalisePlayMakerFSM : MonoBehaviour
    {
        public List<PlayMakerFSM> fsms;

        public void GrabFSMs()
        {
            fsms = new List<PlayMakerFSM>();
            PlayMakerFSM[] comps = this.GetComponentsInChildren<PlayMakerFSM>(true);
            foreach (PlayMakerFSM fsm in comps)
            {
                // FSMs anywhere under a MaraLoader are left out of the list.
                if (fsm.GetComponentInParent<MaraLoader>() != null)
                {
                    continue;
                }

                bool foundALocaleAction = false;
                fsm.Fsm.Reinitialize();//Reinitialize and Reset to prod start
                foreach (FsmState state in fsm.Fsm.States)
                {
                    // After the first qualifying action, the remaining states and actions are
                    // skipped, so each FSM is added at most once.
                    if (foundALocaleAction)
                    {
                        continue;
                    }

                    foreach (FsmStateAction action in state.Actions)
                    {
                        if (foundALocaleAction)
                        {
                            continue;
                        }

                        // Only SetStringValue actions not marked notForLoc count as localisable.
                        if (action is SetStringValue && !((SetStringValue)action).notForLoc)
                        {
                            fsms.Add(fsm);
                            foundALocaleAction = true;
                        }
                    }
                }
            }
        }

        public void Awake()
        {
            // Subscribed here and removed in OnDestroy, so a destroyed component is no longer
            // called by the static event.
            LocalizationManager.OnLocalizeEvent += HandleLocalize;
        }

        public void OnDestroy()
        {
            LocalizationManager.OnLocalizeEvent -= HandleLocalize;
        }

        void HandleLocalize()
        {
            // Localize events raised outside play mode are ignored.
            if (!Application.isPlaying) return;

            for (int i = 0; i < fsms.Count; i++)
            {
                try
                {
                    if (fsms[i] != null && fsms[i].gameObject.activeInHierarchy)
                    {
                        // An FSM that is already enabled is disabled and re-enabled, then stopped
                        // and started.
                        if (!fsms[i].enabled)
                        {
                            fsms[i].enabled = true;
                        }
                        else
                        {
                            //Disable/Enabled and Stop/Start is to refresh the state (we need to see it change in Editor)
                            fsms[i].enabled = false;
                            fsms[i].enabled = true;
                            fsms[i].Fsm.Stop();
                            fsms[i].Fsm.Start();
                        }
                    }
                }
                catch(System.Exception ex)
                {
                    // A failure is logged against this object, and the loop goes on to the next
                    // FSM.
                    Debug.Log(ex.Message,this.gameObject);
                }
            }
        }
    }
}
