/*
 * Stores a list of named integer rectangles for editing in the inspector; it has no behaviour of
 * its own.
 */
using System.Collections.Generic;
using Rewired.Utils.Classes.Data;
using UnityEngine;

namespace com.dravevik.general.utils {
	[System.Serializable]
	public class CropShot {
        public string name;
        public IntRect rect;
    }
    public class CropScreenshots : MonoBehaviour {
        public List<CropShot> shots;
    }
}
