/*
 * PlayMaker action that loads slots 1 to 3 and picks the one with the largest lastSaveTime. It
 * restores that slot's globals, scene name and save count and sends loadedData, or sends noData
 * when all three slots come back null.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
	public class PMLoadLatestSlot : FsmStateAction
	{
		public FsmString sceneToLoad;
		public PMGlobalVarFilter filter;

		public FsmEvent loadedData;
		public FsmEvent noData;
	
		public override void OnEnter()
		{
			Debug.Log("Loading Latest Slot");
			var slot1 = CrowCountrySave.LoadFromSlot(1, false);
			var slot2 = CrowCountrySave.LoadFromSlot(2, false);
			var slot3 = CrowCountrySave.LoadFromSlot(3, false);
			
			Debug.Log("Slot 1 " + slot1);
			Debug.Log("Slot 2 " + slot2);
			Debug.Log("Slot 3 " + slot3);

			var latestSave = slot1;
			// Strict > keeps the earlier slot on a tie: times 100, 100, 200 for slots 1, 2, 3 pick
			// slot 3, while 100, 100 and null pick slot 1.
			if (slot2 != null)
			{
				if (latestSave == null)
				{
					latestSave = slot2;
					Debug.Log("Making Slot 2 latest");
				}
				else if (slot2.lastSaveTime > latestSave.lastSaveTime)
				{
					latestSave = slot2;
					Debug.Log("Making Slot 2 latest");
				}
			}
			
			if (slot3 != null)
			{
				if (latestSave == null)
				{
					latestSave = slot3;
					Debug.Log("Making Slot 3 latest");
				}
				else if (slot3.lastSaveTime > latestSave.lastSaveTime)
				{
					latestSave = slot3;
					Debug.Log("Making Slot 3 latest");
				}
			}

			if (latestSave != null)
			{
				Debug.Log("We have a slot!");
				CrowCountrySave.BytesToGlobals(latestSave.globalVarsBytes, true, filter);
				if (sceneToLoad != null)
				{
					sceneToLoad.Value = latestSave.lastSavePointScene;
					Debug.Log("Load scene " + sceneToLoad.Value);
				}
				// Later saves continue counting from the chosen slot's last save number.
				CrowCountrySave.currentSaveCount = latestSave.lastSaveNumber;

				Fsm.Event(loadedData);
			}
			else
			{
				Debug.Log("No slot data");
				Fsm.Event(noData);
			}
		}
	}
}
