namespace com.dravevik.playmaker
{
	/// <summary>
	/// A save slot; the value is the slot number CrowCountrySave reads and writes.
	/// </summary>
	public enum CrowCountrySaveSlotID
	{
		SLOT_1 = 1,
		SLOT_2 = 2,
		SLOT_3 = 3
	}
}
