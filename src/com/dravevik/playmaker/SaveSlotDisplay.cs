/*
 * Each time the component is enabled, loads the configured save slot and shows either the empty
 * container or the data container. The data container is filled with the save number, date and
 * save-point name.
 */
using UnityEngine;
using TMPro;
using HutongGames.PlayMaker;
using Code.com.dravevik.general.apis;

namespace com.dravevik.playmaker
{
	public class SaveSlotDisplay : MonoBehaviour
	{
		public CrowCountrySaveSlotID slotID;
		public GameObject emptyContainer;
		public GameObject hasDataContainer;
		public TMP_Text saveNumber;
		public TMP_Text saveDate;
		public TMP_Text saveLocation;

		private void OnEnable()
		{
			var saveInfo = CrowCountrySave.LoadFromSlot((int)slotID, false);
			SetSlot(saveInfo);
		}

		private void SetSlot(CrowCountrySaveSlot slot)
		{
			if (slot == null)
			{
				emptyContainer.SetActive(true);
				hasDataContainer.SetActive(false);
			}
			else
			{
				emptyContainer.SetActive(false);
				hasDataContainer.SetActive(true);
				
				saveNumber.text = slot.lastSaveNumber.ToString();
				// lastSaveTime is read as a Windows file time in UTC, and the date is formatted
				// with the current culture's short date pattern.
				saveDate.text = System.DateTime.FromFileTimeUtc(slot.lastSaveTime).ToShortDateString();
				saveLocation.text = slot.lastSavePointName;
			}
		}
	}
}
