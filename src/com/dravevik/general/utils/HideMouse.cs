/*
 * Hides the cursor on every LateUpdate. It locks the cursor only while key mapping is on and the
 * current map uses mouse look, and unlocks it otherwise. Running every frame overrides any change
 * made earlier in the frame.
 */
using com.dravevik.crowcountry;
using UnityEngine;

namespace com.dravevik.general.utils {
    public class HideMouse : MonoBehaviour {
        void LateUpdate() {
            Cursor.lockState = CrowCountryKeyMap.useMapping && CrowCountryKeyMap.currentMap.useMouseLook ? CursorLockMode.Locked : CursorLockMode.None;
            Cursor.visible = false;
        }
    }
}
