/*
 * Copies PlayMaker global settings into the static CrowCountryKeyMap state: SETTINGSKeyboardBind
 * chooses currentMap, and Control Mode sets isKeyboard. Both globals are looked up once in Start.
 * DoCheck then runs every frame but switches maps only when the bind value changes.
 */
using Rewired;
using UnityEngine;
using HutongGames.PlayMaker;

namespace com.dravevik.crowcountry
{
    public class CrowCountryKeyMapCheck : MonoBehaviour
    { 
        // Keyboard 
        private FsmInt _fsmIntBind;
        private bool _hasFSMIntBind;
        private int _lastValueBind;

        private FsmInt _fsmIntMode;
        private bool _hasFSMIntMode;
        private int _lastValueMode;

        /// <summary>
        /// OnEnable fires before Start on the first enable, while the globals are not yet found, so
        /// the forced check here is the first one that can set the map.
        /// </summary>
        private void Start()
        {
            _fsmIntBind = HutongGames.PlayMaker.FsmVariables.GlobalVariables.FindFsmInt("SETTINGSKeyboardBind");
            _hasFSMIntBind = (_fsmIntBind != null);

            _fsmIntMode = HutongGames.PlayMaker.FsmVariables.GlobalVariables.FindFsmInt("Control Mode");
            _hasFSMIntMode = (_fsmIntMode != null);

            DoCheck(true);
        }

        private void OnEnable() { DoCheck(true); }
        private void Update() { DoCheck(); }

        private void DoCheck(bool force = false)
        {
            if (_hasFSMIntBind)
            {
                int val = _fsmIntBind.Value;
                // force is needed because _lastValueBind starts at 0, so a stored 0 would
                // otherwise never be applied. Values other than 0, 1 or 2 are stored and logged
                // but leave currentMap unchanged.
                if (force || val != _lastValueBind) 
                {
                    _lastValueBind = val;
                    Debug.Log("Map: " + _lastValueBind);
                    switch(_lastValueBind)
                    {
                        case 0: // Classic
                            CrowCountryKeyMap.currentMap = CrowCountryKeyMap.CLASSIC;
                            break;
                        case 1: // Mouse
                            CrowCountryKeyMap.currentMap = CrowCountryKeyMap.MOUSE;
                            break;
                        case 2: // Original
                            CrowCountryKeyMap.currentMap = CrowCountryKeyMap.ORIGINAL;
                            break;
                    }
                }
            }

            if (_hasFSMIntMode)
            {
                CrowCountryKeyMap.isKeyboard = (_fsmIntMode.Value == 3);
            }
        }
    }
}
