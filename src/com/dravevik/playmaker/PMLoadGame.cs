/*
 * PlayMaker action that loads a save slot. The slot is either decoded from the bytes of an
 * assigned TextAsset or read from slot slotID. The action then writes the slot's stored globals
 * back through CrowCountrySave.BytesToGlobals with the filter and copies its last save-point scene
 * into sceneToLoad.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
    [ActionCategory(HutongGames.PlayMaker.ActionCategory.File)]
    public class PMLoadGame : FsmStateAction
    {
	    public FsmInt slotID;
	    public FsmString sceneToLoad;
	    public PMGlobalVarFilter filter;
	    public bool isGameplay = true;
	    public TextAsset bytesToLoad;

        public override void OnEnter()
        {
	        CrowCountrySaveSlot slot = null;
	        if (bytesToLoad != null)
	        {
		        slot = CrowCountrySave.BytesToSaveSlot(bytesToLoad.bytes);
		        // Only the TextAsset path resets the save counter to 0; a load from a slot leaves
		        // the counter as it was.
		        CrowCountrySave.currentSaveCount = 0;
	        }
	        else
	        {
		        slot = CrowCountrySave.LoadFromSlot(slotID.Value, isGameplay);
	        }
	        
            if (slot != null)
            {
	            CrowCountrySave.BytesToGlobals(slot.globalVarsBytes, true, filter);
	            if (sceneToLoad != null)
	            {
		            sceneToLoad.Value = slot.lastSavePointScene;
	            }
            }
            
            Debug.Log("Load slot " + slotID.Value + " - " + slot);
            Finish();
        }
    }
}
