/*
 * Picks the sprite an on-screen button icon shows for a game action, from PlayMaker global
 * settings, on Awake, on every enable and on every frame. SetButton turns the action in function
 * into a sprite index, chooses a sprite list by control mode and keyboard binding, and assigns
 * image.sprite. The three _last fields hold what was last assigned, so the sprite is written again
 * only when mode, index or binding changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HutongGames.PlayMaker;

namespace com.dravevik.crowcountry {
    public class UIButtonIcon : MonoBehaviour {
    	public UIButtonFunction function;
    	public Image image;
    	public List<ControllerSprites> spriteLists;
    	public List<GameObject> oldFunctions;
    	public bool isInPrefab = false;
    	/// <summary>
    	/// Starting at -1 means the first SetButton call always assigns a sprite.
    	/// </summary>
    	int _lastControlMode = -1;
        int _lastKbBind = -1;
        int _lastButton = -1;
    	/// <summary>
    	/// Found by name in the PlayMaker globals the first time SetButton runs, then reused on
    	/// later calls.
    	/// </summary>
    	FsmInt _controlMode;
        FsmInt _kbBind;
        FsmBool _shootReload;
        FsmBool _combatControls;

        void Awake() {
            SetButton();
        }
        void OnEnable() {
            SetButton();
        }
        void Update() {
            SetButton();
        }
        void GetFunction() {
            // The loop does not stop at a match, so the last active entry wins, and its list index
            // is cast straight to the enum. The list order must therefore follow the enum order.
            for(int i = 0; i < oldFunctions.Count; i++) {
                if(oldFunctions[i] != null && oldFunctions[i].activeSelf) {
                    function = (UIButtonFunction)i;
                }
            }
        }
        void OnValidate() {
        }
        int GetShoot(bool combatControlsClassic, bool keyboard, bool swapped) {
            // Keyboard always gives 3. On a gamepad without the swap, classic controls give 8 and
            // others give 3. With the swap, classic gives 10 and others give 6.
            if(keyboard || !swapped) {if(combatControlsClassic && !keyboard) return 8; return 3; }
            if(combatControlsClassic && !keyboard) return 10; return 6;
        }
        int GetReload(bool combatControlsClassic, bool keyboard, bool swapped) {
            // Mirrors GetShoot, so shoot and reload trade sprites when swapped. For example, a
            // classic gamepad with the swap gets reload 8 and shoot 10.
            if(keyboard || !swapped) {if(combatControlsClassic && !keyboard) return 10; return 6; }
            if(combatControlsClassic && !keyboard) return 8; return 3;
        }
        int GetRaiseWeapon(bool combatControlsClassic, bool keyboard) {
            // Only a gamepad on classic controls gives 9; every other case gives 8.
            if(combatControlsClassic && !keyboard) return 9; return 8;
        }
        void SetButton() {
            if(_controlMode == null) _controlMode = FsmVariables.GlobalVariables.FindFsmInt("Control Mode");
            if(_combatControls == null) _combatControls = FsmVariables.GlobalVariables.FindFsmBool("SETTINGSCombatControls");
            if(_kbBind == null) _kbBind = FsmVariables.GlobalVariables.FindFsmInt("SETTINGSKeyboardBind");
            if(_shootReload == null) _shootReload = FsmVariables.GlobalVariables.FindFsmBool("SETTINGSShootReload");
            int cm = _controlMode.Value;
            // The setting is inverted: a false SETTINGSCombatControls means classic controls.
            bool combatControlsClassic = !_combatControls.Value;
            int kbb = _kbBind.Value;
    		int buttonSprite = -1;
    		// Control mode 3 is handled as keyboard here.
    		bool keyboard = cm == 3;
    		switch(function) {
    			case UIButtonFunction.FACE_CONFIRM: 		buttonSprite = 3; break;
    			case UIButtonFunction.FACE_CANCEL: 			buttonSprite = 6; break;
    			case UIButtonFunction.FACE_LEFT: 			buttonSprite = 5; break;
    			case UIButtonFunction.FACE_UP: 				buttonSprite = 4; break;
    			case UIButtonFunction.MOVE_DPAD: 			buttonSprite = 0; break;
    			case UIButtonFunction.MOVE_ANALOG: 			buttonSprite = 1; break;
    			case UIButtonFunction.ROTATE_CAM: 			buttonSprite = 2; break;
    			case UIButtonFunction.INVENTORY: 			buttonSprite = 7; break;
    			case UIButtonFunction.WEAPON: 				buttonSprite = 8; break;
    			case UIButtonFunction.PAUSE: 				buttonSprite = 11; break;
    			case UIButtonFunction.RUN_FACE: 			buttonSprite = 6; break;
    			case UIButtonFunction.RUN_SHOULDER: 		buttonSprite = 10; break;
    			// The shoot/reload swap setting is read only for the two combat cases.
    			case UIButtonFunction.COMBAT_RELOAD: 		buttonSprite = GetReload(combatControlsClassic, keyboard, _shootReload.Value); break;
    			case UIButtonFunction.COMBAT_SHOOT: 		buttonSprite = GetShoot(combatControlsClassic, keyboard, _shootReload.Value); break;
    			case UIButtonFunction.COMBAT_TOGGLE: 		buttonSprite = 7; break;
    			case UIButtonFunction.COMBAT_RAISE_WEAPON: 	buttonSprite = GetRaiseWeapon(combatControlsClassic, keyboard); break;
    			case UIButtonFunction.DPAD_UP: 				buttonSprite = 27; break;
    			case UIButtonFunction.DPAD_DOWN: 			buttonSprite = 28; break;
    			case UIButtonFunction.DPAD_LEFT: 			buttonSprite = 29; break;
    			case UIButtonFunction.DPAD_RIGHT: 			buttonSprite = 30; break;
                case UIButtonFunction.MAP:                  buttonSprite = keyboard ? 13 : 8; break;
    		}
    		// Functions with no case leave -1, and the image keeps its current sprite.
    		if(buttonSprite > -1) { 
                // A change to the combat or swap settings alters buttonSprite, so it is caught
                // here too.
                if(_lastControlMode != cm || _lastButton != buttonSprite || _lastKbBind != kbb) {
                    int cmi = cm;
                    if(keyboard) {
                        // In keyboard mode, bind 0 uses list 5 and bind 1 uses list 6. Any other
                        // bind keeps list 3, the control mode itself.
                        if(kbb == 0) cmi = 5;
                        else if(kbb == 1) cmi = 6;
                    }
    				// spriteLists needs an entry at index cmi, and that list needs a sprite at
    				// buttonSprite, which goes up to 30 for the d-pad cases.
    				image.sprite = spriteLists[cmi].sprites[buttonSprite];
                    _lastControlMode = cm;
                    _lastButton = buttonSprite;
                    _lastKbBind = kbb;
                }
    		}
        }
    }
}
