/*
 * Serializable data for one save slot: global variable and screenshot bytes, the last save point's
 * scene and name, and the save time and number.
 */
using System;

namespace com.dravevik.playmaker
{
    [Serializable]
    public class CrowCountrySaveSlot
    {
        public byte[] globalVarsBytes;
        public byte[] screenshotBytes;
        public string lastSavePointScene;
        public string lastSavePointName;
        public long lastSaveTime;
        public int lastSaveNumber;
    }
}
