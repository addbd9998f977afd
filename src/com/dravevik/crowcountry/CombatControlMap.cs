/*
 * Keeps player 0's joystick maps in step with the global PlayMaker bool SETTINGSCombatControls,
 * always in the "Default" layout. When the bool is true the "Default" category is loaded and
 * "Modern" removed; when false the reverse. The setting is polled every frame and reread whenever
 * a controller connects. It is first applied once WaitForEndOfFrameAsPromise(2) resolves rather
 * than directly in Awake.
 */
using HutongGames.PlayMaker;
using Rewired;
using UnityEngine;
using Joystick = Rewired.Joystick;

namespace com.dravevik.crowcountry {
    public class CombatControlMap : MonoBehaviour {
        private bool _classicMode;
        private FsmBool _settingCombatControls;

        private void Awake() {
            _settingCombatControls = PlayMakerGlobals.Instance.Variables.FindFsmBool("SETTINGSCombatControls");
            _classicMode = _settingCombatControls.Value;
            ReInput.ControllerConnectedEvent += ReInputOnControllerConnectedEvent;

            com.dravevik.general.promises.StaticCoroutinableObject.WaitForEndOfFrameAsPromise(2).ThenDo((_) => {
                SetMap();
            });
        }

        /// <summary>
        /// The connect event is static on ReInput, so without this it would keep calling into a
        /// destroyed component.
        /// </summary>
        private void OnDestroy() {
            ReInput.ControllerConnectedEvent -= ReInputOnControllerConnectedEvent;
        }

        private void ReInputOnControllerConnectedEvent(ControllerStatusChangedEventArgs obj) {
            _classicMode = _settingCombatControls.Value;
            SetMap();
        }

        private void Update() {
            if (_settingCombatControls.Value != _classicMode) {
                _classicMode = _settingCombatControls.Value;
                SetMap();
            }
        }

        private void SetMap() {
            var layoutName = "Default";
            
            var categoryName = "Default";
            var minusCategoryName = "Modern";
            
            var player = ReInput.players.GetPlayer(0);
            // Only joysticks already assigned to player 0 are remapped; keyboard and mouse maps
            // are left as they are. Removing the opposite category before loading keeps just one
            // of the two active per joystick.
            for (int index = 0; index < ReInput.controllers.joystickCount; index++) {
                var ctrl = ReInput.controllers.Joysticks[index];
                if (player.controllers.ContainsController(ctrl)) {
                    player.controllers.maps.RemoveMap(ctrl.type, ctrl.id, layoutName, _classicMode ? minusCategoryName : categoryName);
                    player.controllers.maps.LoadMap(ctrl.type, ctrl.id, layoutName, _classicMode ? categoryName : minusCategoryName, true);
                }
            }
        }
    }
}
