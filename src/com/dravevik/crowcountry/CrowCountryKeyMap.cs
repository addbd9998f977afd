/*
 * Holds keyboard and mouse layouts that map each game action to a key binding, and answers input
 * queries through one layout at a time. Three static layouts, CLASSIC, MOUSE and ORIGINAL, are
 * built once from the Get...Bindings factories. currentMap starts as CLASSIC and is replaced by
 * CrowCountryKeyMapCheck when the PlayMaker binding setting changes. The query methods forward
 * per-action or any-key state to each CrowCountryKeyBinding. The two GuessAction methods are
 * separate fixed tables that turn one raw KeyCode into an action for menus or gameplay, and they
 * do not look at currentMap.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;

namespace com.dravevik.crowcountry
{
    /// <summary>
    /// An instance is one layout: its bindings table plus a mouse-look flag. The static fields hold
    /// the shared layouts and global input flags.
    /// </summary>
    public class CrowCountryKeyMap
    {
        // All the overall keymaps
        public static bool useMapping = true;

        /// <summary>
        /// Each action appears at most once because the factories fill the table with
        /// Dictionary.Add, which throws on a repeated key. An action missing from the table reads
        /// as never pressed through the query methods below.
        /// </summary>
        public Dictionary<CrowCountryAction, CrowCountryKeyBinding> bindings;
        /// <summary>
        /// Among the built-in layouts this is true only for MOUSE. This class stores the flag but
        /// does not act on it itself.
        /// </summary>
        public bool useMouseLook;

        /// <summary>
        /// CrowCountryKeyMapCheck writes this every frame, setting it true only while the global
        /// Control Mode value is 3. Being static, it is shared by all layouts.
        /// </summary>
        public static bool isKeyboard = false;
        /// <summary>
        /// The built-in layouts are created once, when the class is first used. Each factory call
        /// returns a fresh dictionary, so changing one layout's table leaves the others alone.
        /// </summary>
        public static CrowCountryKeyMap CLASSIC = new CrowCountryKeyMap
        {
            bindings = GetClassicBindings(),
            useMouseLook = false
        };
        public static CrowCountryKeyMap MOUSE = new CrowCountryKeyMap
        {
            bindings = GetMouseBindings(),
            useMouseLook = true
        };
        public static CrowCountryKeyMap ORIGINAL = new CrowCountryKeyMap
        {
            bindings = GetOriginalBindings(),
            useMouseLook = false
        };
        /// <summary>
        /// Static initializers run in the order they are written, so this must stay below CLASSIC;
        /// placed above it, it would capture null.
        /// </summary>
        public static CrowCountryKeyMap currentMap = CLASSIC;

        /// <summary>
        /// Returns true at the first binding that reports a press, and false for an empty table.
        /// The order of the scan changes only how many bindings are queried, not the result.
        /// </summary>
        public bool GetAnyKeyDown()
        {
            foreach (KeyValuePair<CrowCountryAction, CrowCountryKeyBinding> b in bindings)
            {
                if (b.Value.GetKeyDown()) return true;
            }
            return false;
        }
        /// <summary>
        /// Same scan as GetAnyKeyDown, but for releases: one released key in any action is enough.
        /// </summary>
        public bool GetAnyKeyUp()
        {
            foreach (KeyValuePair<CrowCountryAction, CrowCountryKeyBinding> b in bindings)
            {
                if (b.Value.GetKeyUp()) return true;
            }
            return false;
        }
        /// <summary>
        /// Same scan for held keys, so a key shared by several actions, such as S in CLASSIC, still
        /// gives a single true.
        /// </summary>
        public bool GetAnyKey()
        {
            foreach (KeyValuePair<CrowCountryAction, CrowCountryKeyBinding> b in bindings)
            {
                if (b.Value.GetKey()) return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up the action and forwards to its binding. An action not in the table, for example
        /// NONE, which no built-in layout adds, returns false instead of throwing.
        /// </summary>
        public bool GetKeyDown(CrowCountryAction action)
        {
            if (bindings.ContainsKey(action)) return bindings[action].GetKeyDown();
            return false;
        }
        /// <summary>
        /// Release counterpart of GetKeyDown, with the same false result for an unmapped action.
        /// </summary>
        public bool GetKeyUp(CrowCountryAction action)
        {
            if (bindings.ContainsKey(action)) return bindings[action].GetKeyUp();
            return false;
        }
        /// <summary>
        /// Held-key counterpart, with the same false result for an unmapped action.
        /// </summary>
        public bool GetKey(CrowCountryAction action)
        {
            if (bindings.ContainsKey(action)) return bindings[action].GetKey();
            return false;
        }

        /// <summary>
        /// Builds the keyboard-only default layout. Several actions share one key, so a single
        /// press counts for all of them: D serves CONFIRM and COMBAT_SHOOT; S serves CANCEL, RUN,
        /// QUICK_TURN and COMBAT_RELOAD; A serves MENU_4, TORCH and COMBAT_GRENADE; W serves MENU_3
        /// and COMBAT_MELEE. Which role takes effect depends on which action the caller asks about.
        /// </summary>
        public static Dictionary<CrowCountryAction, CrowCountryKeyBinding> GetClassicBindings()
        {
            Dictionary<CrowCountryAction, CrowCountryKeyBinding> m = new Dictionary<CrowCountryAction, CrowCountryKeyBinding>();
            // Each binding is given three KeyCode slots, and the slots a layout leaves empty hold
            // KeyCode.None.
            m.Add(CrowCountryAction.CONFIRM, new CrowCountryKeyBinding(KeyCode.D, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.CANCEL, new CrowCountryKeyBinding(KeyCode.S, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MENU_3, new CrowCountryKeyBinding(KeyCode.W, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MENU_4, new CrowCountryKeyBinding(KeyCode.A, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MOVE_UP, new CrowCountryKeyBinding(KeyCode.UpArrow, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MOVE_DOWN, new CrowCountryKeyBinding(KeyCode.DownArrow, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MOVE_LEFT, new CrowCountryKeyBinding(KeyCode.LeftArrow, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MOVE_RIGHT, new CrowCountryKeyBinding(KeyCode.RightArrow, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.CAM_LEFT, new CrowCountryKeyBinding(KeyCode.Q, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.CAM_RIGHT, new CrowCountryKeyBinding(KeyCode.E, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.AIM, new CrowCountryKeyBinding(KeyCode.Space, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.TORCH, new CrowCountryKeyBinding(KeyCode.A, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.INVENTORY, new CrowCountryKeyBinding(KeyCode.X, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MAP, new CrowCountryKeyBinding(KeyCode.M, KeyCode.None, KeyCode.None));
            // In this layout only RUN and PAUSE fill a second slot: RUN adds LeftShift here, and
            // PAUSE adds P below.
            m.Add(CrowCountryAction.RUN, new CrowCountryKeyBinding(KeyCode.S, KeyCode.LeftShift, KeyCode.None));
            m.Add(CrowCountryAction.QUICK_TURN, new CrowCountryKeyBinding(KeyCode.S, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_SHOOT, new CrowCountryKeyBinding(KeyCode.D, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_RELOAD, new CrowCountryKeyBinding(KeyCode.S, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_GRENADE, new CrowCountryKeyBinding(KeyCode.A, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_MELEE, new CrowCountryKeyBinding(KeyCode.W, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_WEAPON, new CrowCountryKeyBinding(KeyCode.X, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.PAUSE, new CrowCountryKeyBinding(KeyCode.Return, KeyCode.P, KeyCode.None));
            m.Add(CrowCountryAction.FULLSCREEN, new CrowCountryKeyBinding(KeyCode.Escape, KeyCode.None, KeyCode.None));
            return m;
        }
        
        /// <summary>
        /// Builds the mouse layout. Mouse0 serves CONFIRM and COMBAT_SHOOT, and Mouse1 alone serves
        /// CANCEL, RUN, QUICK_TURN and COMBAT_RELOAD. Mouse2 with E serves MENU_4, TORCH and
        /// COMBAT_GRENADE, and movement takes WASD or the arrows.
        /// </summary>
        public static Dictionary<CrowCountryAction, CrowCountryKeyBinding> GetMouseBindings()
        {
            Dictionary<CrowCountryAction, CrowCountryKeyBinding> m = new Dictionary<CrowCountryAction, CrowCountryKeyBinding>();
            m.Add(CrowCountryAction.CONFIRM, new CrowCountryKeyBinding(KeyCode.Mouse0, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.CANCEL, new CrowCountryKeyBinding(KeyCode.Mouse1, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MENU_3, new CrowCountryKeyBinding(KeyCode.Q, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MENU_4, new CrowCountryKeyBinding(KeyCode.Mouse2, KeyCode.E, KeyCode.None));
            m.Add(CrowCountryAction.MOVE_UP, new CrowCountryKeyBinding(KeyCode.W, KeyCode.UpArrow, KeyCode.None));
            m.Add(CrowCountryAction.MOVE_DOWN, new CrowCountryKeyBinding(KeyCode.S, KeyCode.DownArrow, KeyCode.None));
            m.Add(CrowCountryAction.MOVE_LEFT, new CrowCountryKeyBinding(KeyCode.A, KeyCode.LeftArrow, KeyCode.None));
            m.Add(CrowCountryAction.MOVE_RIGHT, new CrowCountryKeyBinding(KeyCode.D, KeyCode.RightArrow, KeyCode.None));
            // The camera actions use the parameterless binding constructor and get no key here.
            // This is the layout whose useMouseLook is true.
            m.Add(CrowCountryAction.CAM_LEFT, new CrowCountryKeyBinding());
            m.Add(CrowCountryAction.CAM_RIGHT, new CrowCountryKeyBinding());
            m.Add(CrowCountryAction.AIM, new CrowCountryKeyBinding(KeyCode.Space, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.TORCH, new CrowCountryKeyBinding(KeyCode.Mouse2, KeyCode.E, KeyCode.None));
            m.Add(CrowCountryAction.INVENTORY, new CrowCountryKeyBinding(KeyCode.X, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MAP, new CrowCountryKeyBinding(KeyCode.M, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.RUN, new CrowCountryKeyBinding(KeyCode.Mouse1, KeyCode.LeftShift, KeyCode.None));
            m.Add(CrowCountryAction.QUICK_TURN, new CrowCountryKeyBinding(KeyCode.Mouse1, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_SHOOT, new CrowCountryKeyBinding(KeyCode.Mouse0, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_RELOAD, new CrowCountryKeyBinding(KeyCode.Mouse1, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_GRENADE, new CrowCountryKeyBinding(KeyCode.Mouse2, KeyCode.E, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_MELEE, new CrowCountryKeyBinding(KeyCode.Q, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_WEAPON, new CrowCountryKeyBinding(KeyCode.X, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.PAUSE, new CrowCountryKeyBinding(KeyCode.Return, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.FULLSCREEN, new CrowCountryKeyBinding(KeyCode.Escape, KeyCode.None, KeyCode.None));
            return m;
        }

        public static Dictionary<CrowCountryAction, CrowCountryKeyBinding> GetOriginalBindings()
        {
            Dictionary<CrowCountryAction, CrowCountryKeyBinding> m = new Dictionary<CrowCountryAction, CrowCountryKeyBinding>();
            m.Add(CrowCountryAction.CONFIRM, new CrowCountryKeyBinding(KeyCode.L, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.CANCEL, new CrowCountryKeyBinding(KeyCode.K, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MENU_3, new CrowCountryKeyBinding(KeyCode.I, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MENU_4, new CrowCountryKeyBinding(KeyCode.J, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MOVE_UP, new CrowCountryKeyBinding(KeyCode.W, KeyCode.UpArrow, KeyCode.None));
            m.Add(CrowCountryAction.MOVE_DOWN, new CrowCountryKeyBinding(KeyCode.S, KeyCode.DownArrow, KeyCode.None));
            m.Add(CrowCountryAction.MOVE_LEFT, new CrowCountryKeyBinding(KeyCode.A, KeyCode.LeftArrow, KeyCode.None));
            m.Add(CrowCountryAction.MOVE_RIGHT, new CrowCountryKeyBinding(KeyCode.D, KeyCode.RightArrow, KeyCode.None));
            m.Add(CrowCountryAction.CAM_LEFT, new CrowCountryKeyBinding(KeyCode.O, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.CAM_RIGHT, new CrowCountryKeyBinding(KeyCode.P, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.AIM, new CrowCountryKeyBinding(KeyCode.Space, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.TORCH, new CrowCountryKeyBinding(KeyCode.J, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.INVENTORY, new CrowCountryKeyBinding(KeyCode.X, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.MAP, new CrowCountryKeyBinding(KeyCode.M, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.RUN, new CrowCountryKeyBinding(KeyCode.K, KeyCode.LeftShift, KeyCode.None));
            m.Add(CrowCountryAction.QUICK_TURN, new CrowCountryKeyBinding(KeyCode.K, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_SHOOT, new CrowCountryKeyBinding(KeyCode.L, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_RELOAD, new CrowCountryKeyBinding(KeyCode.K, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_GRENADE, new CrowCountryKeyBinding(KeyCode.J, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_MELEE, new CrowCountryKeyBinding(KeyCode.I, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.COMBAT_WEAPON, new CrowCountryKeyBinding(KeyCode.X, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.PAUSE, new CrowCountryKeyBinding(KeyCode.Return, KeyCode.None, KeyCode.None));
            m.Add(CrowCountryAction.FULLSCREEN, new CrowCountryKeyBinding(KeyCode.Escape, KeyCode.None, KeyCode.None));
            return m;
        }

        /// <summary>
        /// Turns one raw key into a menu action using a fixed table that ignores currentMap. Any
        /// unlisted key, including Escape, Return, X and the mouse buttons, yields NONE. Example:
        /// KeyCode.K returns CANCEL, while KeyCode.X returns NONE.
        /// </summary>
        public static CrowCountryAction GuessActionMenu(KeyCode key)
        {
            CrowCountryAction action = CrowCountryAction.NONE;

            switch (key)
            {
                case KeyCode.L:
                    action = CrowCountryAction.CONFIRM;
                    break;
                case KeyCode.K:
                    action = CrowCountryAction.CANCEL;
                    break;
                // Letters and arrows both map to the four move directions, so W and UpArrow give
                // the same result.
                case KeyCode.W:
                    action = CrowCountryAction.MOVE_UP;
                    break;
                case KeyCode.A:
                    action = CrowCountryAction.MOVE_LEFT;
                    break;
                case KeyCode.S:
                    action = CrowCountryAction.MOVE_DOWN;
                    break;
                case KeyCode.D:
                    action = CrowCountryAction.MOVE_RIGHT;
                    break;
                case KeyCode.UpArrow:
                    action = CrowCountryAction.MOVE_UP;
                    break;
                case KeyCode.LeftArrow:
                    action = CrowCountryAction.MOVE_LEFT;
                    break;
                case KeyCode.DownArrow:
                    action = CrowCountryAction.MOVE_DOWN;
                    break;
                case KeyCode.RightArrow:
                    action = CrowCountryAction.MOVE_RIGHT;
                    break;
                case KeyCode.I:
                    action = CrowCountryAction.MENU_3;
                    break;
                case KeyCode.J:
                    action = CrowCountryAction.MENU_4;
                    break;
                case KeyCode.F:
                    action = CrowCountryAction.FULLSCREEN;
                    break;
            }

            return action;
        }

        /// <summary>
        /// Gameplay counterpart with the same rule that unlisted keys return NONE. A key can mean
        /// something different than it does in menus: L gives COMBAT_SHOOT here but CONFIRM in
        /// GuessActionMenu, and J gives TORCH instead of MENU_4. Only one action comes back per
        /// key, so K, which the ORIGINAL layout shares among four actions, resolves to
        /// COMBAT_RELOAD.
        /// </summary>
        public static CrowCountryAction GuessActionGameplay(KeyCode key)
        {
            CrowCountryAction action = CrowCountryAction.NONE;

            switch (key)
            {
                case KeyCode.W:
                    action = CrowCountryAction.MOVE_UP;
                    break;
                case KeyCode.A:
                    action = CrowCountryAction.MOVE_LEFT;
                    break;
                case KeyCode.S:
                    action = CrowCountryAction.MOVE_DOWN;
                    break;
                case KeyCode.D:
                    action = CrowCountryAction.MOVE_RIGHT;
                    break;
                case KeyCode.UpArrow:
                    action = CrowCountryAction.MOVE_UP;
                    break;
                case KeyCode.LeftArrow:
                    action = CrowCountryAction.MOVE_LEFT;
                    break;
                case KeyCode.DownArrow:
                    action = CrowCountryAction.MOVE_DOWN;
                    break;
                case KeyCode.RightArrow:
                    action = CrowCountryAction.MOVE_RIGHT;
                    break;
                case KeyCode.O:
                    action = CrowCountryAction.CAM_LEFT;
                    break;
                case KeyCode.P:
                    action = CrowCountryAction.CAM_RIGHT;
                    break;
                case KeyCode.Space:
                    action = CrowCountryAction.AIM;
                    break;
                case KeyCode.L:
                    action = CrowCountryAction.COMBAT_SHOOT;
                    break;
                case KeyCode.K:
                    action = CrowCountryAction.COMBAT_RELOAD;
                    break;
                case KeyCode.I:
                    action = CrowCountryAction.COMBAT_MELEE;
                    break;
                case KeyCode.J:
                    action = CrowCountryAction.TORCH;
                    break;
                case KeyCode.X:
                    action = CrowCountryAction.INVENTORY;
                    break;
                case KeyCode.F:
                    action = CrowCountryAction.FULLSCREEN;
                    break;
                // Both Shift keys map to RUN, although the layouts bind only LeftShift.
                case KeyCode.LeftShift:
                    action = CrowCountryAction.RUN;
                    break;
                case KeyCode.RightShift:
                    action = CrowCountryAction.RUN;
                    break;
            }

            return action;
        }
    }
}
