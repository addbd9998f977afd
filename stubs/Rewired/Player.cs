// Stand-in for Rewired's Player class (Rewired input system), written for this project's scripts.
using System.Collections.Generic;

namespace Rewired
{
    /// <summary>
    /// One player: its controllers, the maps loaded on them and the buttons pressed on them.
    /// </summary>
    public class Player
    {
        private int _buttonDownFrame = -1;
        private int _negativeButtonDownFrame = -1;

        internal Player()
        {
            controllers = new PlayerControllerHelper();
        }

        public PlayerControllerHelper controllers { get; }

        /// <summary>
        /// True on the frame a button press on this player's controllers takes effect.
        /// </summary>
        public bool GetAnyButtonDown()
        {
            return UnityEngine.Time.frameCount == _buttonDownFrame;
        }

        /// <summary>
        /// True on the frame a negative-axis press on this player's controllers takes effect.
        /// </summary>
        public bool GetAnyNegativeButtonDown()
        {
            return UnityEngine.Time.frameCount == _negativeButtonDownFrame;
        }

        // stand-in only: presses a button on this player; GetAnyButtonDown reads it on the next frame, for that frame.
        public void PressButton()
        {
            _buttonDownFrame = UnityEngine.Time.frameCount + 1;
        }

        // stand-in only: pushes an axis the negative way; GetAnyNegativeButtonDown reads it on the next frame, for that frame.
        public void PressNegativeButton()
        {
            _negativeButtonDownFrame = UnityEngine.Time.frameCount + 1;
        }

        /// <summary>
        /// The controllers given to the player.
        /// </summary>
        public sealed class PlayerControllerHelper
        {
            private readonly List<Controller> _controllers = new List<Controller>();

            internal PlayerControllerHelper()
            {
                maps = new MapHelper(this);
            }

            public MapHelper maps { get; }

            public bool ContainsController(Controller controller)
            {
                return controller != null && _controllers.Contains(controller);
            }

            internal void Add(Controller controller)
            {
                if (!_controllers.Contains(controller))
                {
                    _controllers.Add(controller);
                }
            }

            internal Controller Find(ControllerType controllerType, int controllerId)
            {
                return _controllers.Find(c => c.type == controllerType && c.id == controllerId);
            }

            /// <summary>
            /// The maps loaded on each of the player's controllers, as category and layout names.
            /// </summary>
            public sealed class MapHelper
            {
                private readonly PlayerControllerHelper _owner;
                private readonly Dictionary<(ControllerType, int), List<string>> _loaded =
                    new Dictionary<(ControllerType, int), List<string>>();

                internal MapHelper(PlayerControllerHelper owner)
                {
                    _owner = owner;
                }

                /// <summary>
                /// Loads the map of this category and layout on the player's controller. Nothing
                /// happens when the player has no such controller; a map already loaded stays one.
                /// </summary>
                public void LoadMap(ControllerType controllerType, int controllerId, string categoryName, string layoutName, bool startEnabled = true)
                {
                    if (_owner.Find(controllerType, controllerId) == null)
                    {
                        return;
                    }
                    var key = (controllerType, controllerId);
                    if (!_loaded.TryGetValue(key, out List<string> maps))
                    {
                        maps = new List<string>();
                        _loaded[key] = maps;
                    }
                    string map = categoryName + "/" + layoutName;
                    if (!maps.Contains(map))
                    {
                        maps.Add(map);
                    }
                }

                /// <summary>
                /// Removes the map of this category and layout from the controller, if loaded.
                /// </summary>
                public void RemoveMap(ControllerType controllerType, int controllerId, string categoryName, string layoutName)
                {
                    if (_loaded.TryGetValue((controllerType, controllerId), out List<string> maps))
                    {
                        maps.Remove(categoryName + "/" + layoutName);
                    }
                }

                // stand-in only: the maps loaded on the controller, as "category/layout", in load order.
                public IList<string> LoadedMaps(ControllerType controllerType, int controllerId)
                {
                    if (_loaded.TryGetValue((controllerType, controllerId), out List<string> maps))
                    {
                        return maps.ToArray();
                    }
                    return new string[0];
                }
            }
        }
    }
}
