/*
 * PlayMaker action that copies the static current save count from CrowCountrySave into an int
 * variable and finishes in the same call.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
    public class PMGetSaveCount : FsmStateAction
    {
        public FsmInt saveCount;

        //============================================================================================        
        // Public Methods
        //============================================================================================

        public override void OnEnter()
        {
            saveCount.Value = CrowCountrySave.currentSaveCount;
            Finish();
        }
    }
}
