/*
 * Sets a global bool to true when any of save slots 1, 2 or 3 records 42 or more crystal crows.
 * Slots are checked in order and the search stops at the first match. FindCrows loads a slot,
 * decodes its stored global variables and reads the "CrystalCrows" int from them.
 */
using com.dravevik.playmaker;
namespace Code.com.dravevik.crowcountry
{
    using HutongGames.PlayMaker;
    using UnityEngine;

    public class PMCheckForCrystalCrows : FsmStateAction
    {
        public FsmBool zapgirlEverGlobal;


        public override void OnEnter()
        {

            // Once the flag is true, no save slot is loaded at all.
            if (zapgirlEverGlobal.Value == false)
            {
                bool isFound = this.FindCrows(1);
                if (isFound == false)
                {
                    isFound = this.FindCrows(2);
                }
                if (isFound == false)
                {
                    isFound = this.FindCrows(3);
                }
            }


            this.Finish();
        }

        protected bool FindCrows(int slotID)
        {
            CrowCountrySaveSlot slot = CrowCountrySave.LoadFromSlot(slotID, false);

            // A missing slot, undecodable globals or an absent CrystalCrows variable all count as
            // not found.
            if (slot != null)
            {
                FsmVariables vars = CrowCountrySave.BytesToGlobals(slot.globalVarsBytes, false, null);

                if (vars != null)
                {
                    FsmInt crystalCrows = vars.GetFsmInt("CrystalCrows");

                    if (crystalCrows != null)
                    {
                        // For example, 41 crows returns false and 42 returns true.
                        if (crystalCrows.Value >= 42)
                        {
                            Debug.Log("Found CC slot " + slotID);
                            this.zapgirlEverGlobal.Value = true;
                            return true;

                        }
                    }
                }
            }

            return false;
        }
    }
}
