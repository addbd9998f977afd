/*
 * Deletes the save in slotID through CrowCountrySave.DeleteSlot and sends isSuccess or isFailure
 * according to the bool it returns.
 */
namespace Code.com.dravevik.crowcountry
{
    using HutongGames.PlayMaker;
    using UnityEngine;

    [ActionCategory(ActionCategory.Controller)]
    public class PMDeleteSave : FsmStateAction
    {
        public FsmInt slotID;

        [HutongGames.PlayMaker.Tooltip("Event to send if the save is successful")]
        public FsmEvent isSuccess;

        [HutongGames.PlayMaker.Tooltip("Event to send if the save is failed")]
        public FsmEvent isFailure;


        public override void OnEnter()
        {
            bool isDeleted = CrowCountrySave.DeleteSlot(slotID.Value);
            // No Finish call follows, so the sent event must carry the state onward.
            this.Fsm.Event(isDeleted ? isSuccess : isFailure);
        }

    }
}
