/*
 * PlayMaker action that serializes the filtered global variables with
 * CrowCountrySave.GlobalsToBytes. It writes them to slot slotID along with the save-point scene
 * and name, then sends isSuccess or isFailure according to the boolean SaveToSlot returns.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
    [ActionCategory(HutongGames.PlayMaker.ActionCategory.File)]
    public class PMSaveGame : FsmStateAction
    {
	    public FsmInt slotID;
	    public FsmString savePointName;
	    public FsmString savePointScene;
	    
	    [HutongGames.PlayMaker.Tooltip("Event to send if the save is successful")]
	    public FsmEvent isSuccess;
	    
	    [HutongGames.PlayMaker.Tooltip("Event to send if the save is failed")]
	    public FsmEvent isFailure;
	    public PMGlobalVarFilter filter;

	    /// <summary>
	    /// Passed straight to SaveToSlot; it defaults to false here, while PMLoadGame defaults to
	    /// true.
	    /// </summary>
	    public bool isGameplay = false;
	    
        public override void OnEnter()
        {
	        var bytes = CrowCountrySave.GlobalsToBytes(filter);
	        var result = CrowCountrySave.SaveToSlot(slotID.Value, 
		        bytes, savePointScene.Value, savePointName.Value, isGameplay);
            Debug.Log("Saved slot " + slotID.Value + " - " + result);
            Fsm.Event(result ? isSuccess : isFailure);
        }
    }
}
